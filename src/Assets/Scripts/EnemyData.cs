using System.Collections.Generic;
using UnityEngine;


// 敵の種類
[System.Serializable]
public struct EnemyData
{
    // 名前
    public EnemyNo m_EnemyNo;
    // 実体
    public GameObject m_EnemyPrefab;

    // プールしておくオブジェクト
    public List<GameObject> m_PoolObjs;

    // 敵のプール数
    public int m_CanPoolNum;
    // プールのカウント
    public int m_Count;
}
