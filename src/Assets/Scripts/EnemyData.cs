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

    // 使う分だけ作ってみる
    public EnemyData
        (
        EnemyNo _enemyNo,
        GameObject _prefab,
        int _poolNum
        )
    {
        // 名前を紹介する
        m_EnemyNo = _enemyNo;
        // 敵のPrefabを格納
        m_EnemyPrefab = _prefab;
        // プール可能数にセット
        m_CanPoolNum = _poolNum;
        m_PoolObjs = new List<GameObject>();
        m_Count = 0;
    }
}
