/*
 * Serializable data holders for a bullet type's prefab and pool arrays, and for a drone type's
 * prefab.
 */
using UnityEngine;

[System.Serializable]
public class BulletData
{
    public PLAYER_BULLET m_BulletType;
    public GameObject m_Prefab;
    public GameObject[] m_BulletPool;
    public Transform[] m_BulletTransform;
    public int m_PoolNum;
    public int m_Count;
}

[System.Serializable]
public class DronePrefabData
{
    public DRONE_TYPE Type;
    public GameObject Prefab;
}
