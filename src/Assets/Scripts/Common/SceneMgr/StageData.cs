using UnityEngine;


// ステージのデータ
[System.Serializable]
public class StageData
{
	// ボスステージかどうか
	public bool IsBossStage;
	// ステージの制限時間
	public float Timer;
	// 湧く敵の編成
	public EnemyGroupData[] m_EnemyGroups;
	// 敵のHP倍率
	public float m_EnemyHpRate;
	// 星のカラー
	public Color m_EnemyColor;
	public Color m_GroundColor;
	public Color m_PlayerColor;
	// パレットの番号
	public int m_PaletteNo;
}

// 敵の編成(テンプレートを写して使うので構造体)
[System.Serializable]
public struct EnemyGroupData
{
	// 敵の種類
	public EnemyNo m_EnemyNo;
	// 湧く数
	public int m_EnemyNum;
	// 湧く間隔[秒]
	public float m_Interval;
	// 湧いた数
	public int m_Count;
	// 湧く場所
	public ENEMY_SPAWN_AREA m_SpawnArea;
	// 湧き始めたかどうか
	public bool m_WasStarted;
	// 湧き始める時間[秒]
	public float m_StartTime;
}
