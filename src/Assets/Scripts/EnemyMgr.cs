/*
 * Spawns enemies from prefab pools built at start and places each one by a stage-area rule, driven
 * by two timed spawn loops. Start fills each EnemyData pool with inactive instances under
 * m_EnemyParent. The SpawnCycle and SpawnCycleNoMainMode coroutines call SpawnEnemy, which turns
 * random enemy and area choices into a position. InstanceEnemy then reactivates the next pooled
 * instance of that type in round-robin order. A separate coroutine flips a 0/1 beat that is
 * exposed as MoveRhythm. Stage bounds come from StageMgr.I, and player positions come from
 * MainBinder.I and PlayerControler.I.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class EnemyMgr : MonoBehaviour
{
    /// <summary>
    /// Beat value that is only ever 0 or 1; RhythmCycle flips it and MoveRhythm returns it.
    /// </summary>
    int m_CurrentRhythm;
    /// <summary>
    /// Seconds per beat, read once when RhythmCycle starts, so changing it later has no effect.
    /// </summary>
    [SerializeField] float m_TimeRhythm = 1f;
    /// <summary>
    /// InstanceEnemy uses the integer value of an EnemyNo as the index into this array; each entry
    /// holds its own pool list, pool size and reuse cursor.
    /// </summary>
    [SerializeField] EnemyData[] m_EnemyData;
    [SerializeField] Transform m_EnemyParent;
    /// <summary>
    /// Candidates that replace EnemyNo.RandomEnemy in SpawnEnemy; the next array is the pick list
    /// for SpawnCycleNoMainMode.
    /// </summary>
    [SerializeField] EnemyNo[] m_RandomEnemyArray;
    [SerializeField] EnemyNo[] m_VoyageEnemyArray;

    /// <summary>
    /// Player position captured when a PlayerAround group starts, so every enemy in that group
    /// rings the same point even if the player moves.
    /// </summary>
    Vector2 m_LatePlayerPos = Vector2.zero;
    /// <summary>
    /// Next coordinates and alternation flag for LoopLine spawns; the flag starts false, so the
    /// first LoopLine spawn comes from the left edge.
    /// </summary>
    float m_LineLoopPosX;
    float m_LineLoopPosY;
    bool m_IsLoopLineX;

    /// <summary>
    /// Incremented before each boss instance is pooled, so the first boss gets sorting order -1,
    /// the next 0, and so on, giving every pooled boss its own draw order.
    /// </summary>
    int m_BossSpawnCount = -2;

    public static EnemyMgr I { get; private set; }

    void Awake()
    {
        // Singleton guard: a second EnemyMgr destroys its own GameObject and the first stays as I.
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    void Start()
    {
        StartCoroutine(RhythmCycle());

        // ライン座標初期化
        m_LineLoopPosX =  Mathf.Floor(Random.Range(StageMgr.I.StageMinPos.x, StageMgr.I.StageMaxPos.x));
        m_LineLoopPosY =  Mathf.Floor(Random.Range(StageMgr.I.StageMinPos.y, StageMgr.I.StageMaxPos.y));

        // 敵のインスタンスをエリアの外につくっておいて、プール化する。
        Vector2 pos = Vector2.zero;
        Quaternion rot = Quaternion.Euler(0f, 0f, 0f);
        // For each type, m_CanPoolNum instances are created at the origin. That count caps how
        // many of the type exist at once, because InstanceEnemy reuses the oldest instance once
        // its cursor wraps.
        for (int i = 0, max = m_EnemyData.Length; i < max; i++)
        {
            for (int j = 0, canPoolMax = m_EnemyData[i].m_CanPoolNum; j < canPoolMax; j++)
            {
                GameObject createObj = Instantiate(m_EnemyData[i].m_EnemyPrefab, pos, rot, m_EnemyParent);
                if (CommonDefine.IsBoss(m_EnemyData[i].m_EnemyNo))
                {
                    // ボーナスステージにはボスは出ないので、メインモード、GoldOrb中のステージ数にかかわらずここでいいよ
                    m_BossSpawnCount++;

                    // 見た目
                    var sorting = createObj.GetComponent<UnityEngine.Rendering.SortingGroup>();
                    if (sorting)
                    {
                        sorting.sortingOrder = m_BossSpawnCount;
                    }
                }
                // Instances start hidden and become visible only through InstanceEnemy.
                createObj.SetActive(false);
                m_EnemyData[i].m_PoolObjs.Add(createObj);
            }
        }

        // Runs once at load time, after the burst of allocations above.
        System.GC.Collect();
    }

    /// <summary>拍動処理</summary>
    IEnumerator RhythmCycle()
    {
        // The wait object is created once and reused on every beat.
        WaitForSeconds rhythmDelay = new WaitForSeconds(m_TimeRhythm);
        while (true)
        {
            yield return rhythmDelay;
            if(m_CurrentRhythm == 0)
            {
                m_CurrentRhythm = 1;
            }
            else
            {
                m_CurrentRhythm = 0;
            }
        }
    }


    /// <summary>個別の湧き処理</summary>
    public IEnumerator SpawnCycle(EnemyGroupData _data)
    {
        // 10以上
        if (_data.m_EnemyNum >= 10)
        {
            // 難易度による処理
            if(GameArchive.I.CurrentDifficulty == DIFFICULTY.SpaceTrucker)
            {
                // The cast truncates: 12 becomes 9 (from 9.6) and 10 becomes 8. The reduced count
                // is written back into _data.
                _data.m_EnemyNum = (int)(_data.m_EnemyNum * 0.8f);
            }
        }

        // プレイヤー座標取得しておいて
        if (_data.m_SpawnArea == ENEMY_SPAWN_AREA.PlayerAround)
        {
            // This is the only place the position is stored; a PlayerAround spawn made elsewhere
            // uses whatever value was stored last.
            m_LatePlayerPos = new Vector2(MainBinder.I.m_PlayerTransf.position.x, MainBinder.I.m_PlayerTransf.position.y);
        }

        // 完全一括生成
        if (_data.m_Interval <= 0)
        {
            // With no interval the whole group spawns in one frame. m_Count then reaches
            // m_EnemyNum, so the loop below does not run. The index passed is m_Count+1, so the
            // first enemy gets 1.
            for (int i = 0; i < _data.m_EnemyNum; i++)
            {
                SpawnEnemy(_data.m_EnemyNo, _data.m_SpawnArea, _data.m_Count + 1);
                _data.m_Count++;
            }
        }

        WaitForSeconds _delay = new WaitForSeconds(_data.m_Interval);
        // Otherwise one enemy spawns per interval, and the first one waits a full interval before
        // it appears.
        while (_data.m_Count < _data.m_EnemyNum)
        {
            yield return _delay;
            SpawnEnemy(_data.m_EnemyNo, _data.m_SpawnArea, _data.m_Count + 1);
            _data.m_Count++;
        }
    }

    /// <summary>個別の湧き処理</summary>
    public IEnumerator SpawnCycleNoMainMode()
    {
        while (true)
        {
            // A new wait is built on each pass, so a change to m_NoMainModeEnemySpawnTime takes
            // effect on the next tick.
            yield return new WaitForSeconds(StageMgr.I.m_NoMainModeEnemySpawnTime);
            EnemyNo no = m_VoyageEnemyArray[Random.Range(0, m_VoyageEnemyArray.Length)];

            // まわるやつとボスは出ないで～
            if(!CommonDefine.IsBoss(no) && no != EnemyNo.Rotater)
            {
                SpawnEnemy(no, ENEMY_SPAWN_AREA.PlayerAroundModeVoyage);
                StageMgr.I.CountUpVoyageEnemy();
            }
        }
    }

    /// <summary>
    /// _countIndex is the 1-based position within a group. It sets direction and distance for the
    /// ring areas and the quadrant for LoopBox4, and it defaults to 0.
    /// </summary>
    public void SpawnEnemy(EnemyNo _no, ENEMY_SPAWN_AREA _area, int _countIndex = 0)
    {
        // ランダムに差し替える
        if (_no == EnemyNo.RandomEnemy)
        {
            // The substitution happens first, so all code below works with a concrete type.
            _no = m_RandomEnemyArray[Random.Range(0, m_RandomEnemyArray.Length)];
        }

        // 座標を取得
        Vector2 pos = Vector2.zero;

        // エリアランダム指定
        if (_area == ENEMY_SPAWN_AREA.RandomCorner)
        {
            // Random.Range with ints excludes the upper bound, so the result is 0 to 3 and each
            // choice is equally likely.
            switch (Random.Range(0, 4))
            {
                default:
                case 0: _area = ENEMY_SPAWN_AREA.UpLeft; break;
                case 1: _area = ENEMY_SPAWN_AREA.UpRight; break;
                case 2: _area = ENEMY_SPAWN_AREA.BottomLeft; break;
                case 3: _area = ENEMY_SPAWN_AREA.BottomRight; break;
            }
        }
        else if (_area == ENEMY_SPAWN_AREA.RandomLine)
        {
            switch (Random.Range(0, 4))
            {
                default:
                case 0: _area = ENEMY_SPAWN_AREA.UpLine; break;
                case 1: _area = ENEMY_SPAWN_AREA.BottomLine; break;
                case 2: _area = ENEMY_SPAWN_AREA.LeftLine; break;
                case 3: _area = ENEMY_SPAWN_AREA.RightLine; break;
            }
        }

        switch (_area)
        {
            default:
            // Any area not listed falls to Free, a uniform point anywhere within the stage bounds.
            case ENEMY_SPAWN_AREA.Free: pos.x = Random.Range(StageMgr.I.StageMinPos.x, StageMgr.I.StageMaxPos.x); pos.y = Random.Range(StageMgr.I.StageMinPos.y, StageMgr.I.StageMaxPos.y); break;
            case ENEMY_SPAWN_AREA.UpLeft: pos.x = StageMgr.I.StageMinPos.x; pos.y = StageMgr.I.StageMaxPos.y; break;
            case ENEMY_SPAWN_AREA.UpRight: pos.x = StageMgr.I.StageMaxPos.x; pos.y = StageMgr.I.StageMaxPos.y; break;
            case ENEMY_SPAWN_AREA.BottomLeft: pos.x = StageMgr.I.StageMinPos.x; pos.y = StageMgr.I.StageMinPos.y; break;
            case ENEMY_SPAWN_AREA.BottomRight: pos.x = StageMgr.I.StageMaxPos.x; pos.y = StageMgr.I.StageMinPos.y; break;
            case ENEMY_SPAWN_AREA.UpLine: pos.x = Random.Range(StageMgr.I.StageMinPos.x, StageMgr.I.StageMaxPos.x); pos.y = StageMgr.I.StageMaxPos.y; break;
            case ENEMY_SPAWN_AREA.BottomLine: pos.x = Random.Range(StageMgr.I.StageMinPos.x, StageMgr.I.StageMaxPos.x); pos.y = StageMgr.I.StageMinPos.y; break;
            case ENEMY_SPAWN_AREA.LeftLine: pos.x = StageMgr.I.StageMinPos.x; pos.y = Random.Range(StageMgr.I.StageMinPos.y, StageMgr.I.StageMaxPos.y); break;
            case ENEMY_SPAWN_AREA.RightLine: pos.x = StageMgr.I.StageMaxPos.x; pos.y = Random.Range(StageMgr.I.StageMinPos.y, StageMgr.I.StageMaxPos.y); break;
            // The world origin, not a point computed from the stage bounds.
            case ENEMY_SPAWN_AREA.Center: pos.x = 0f; pos.y = 0f; break;
            // Within one unit on each axis of the player's current position.
            case ENEMY_SPAWN_AREA.PlayerPos: pos.x = MainBinder.I.m_PlayerTransf.position.x + Random.Range(-1f, 1f); pos.y = MainBinder.I.m_PlayerTransf.position.y + Random.Range(-1f, 1f); break;
            case ENEMY_SPAWN_AREA.LoopLine:
                // 縦横交互
                if (m_IsLoopLineX)
                {
                    m_IsLoopLineX = false;
                    pos.x = m_LineLoopPosX;
                    pos.y = StageMgr.I.StageMinPos.y - 0.1f;

                    // The coordinate steps by 2 each time it is used and wraps to min+2 when it
                    // reaches max. With x bounds -10..10 and a start of 7, spawns use 7, 9, then
                    // -8, -6 and so on.
                    m_LineLoopPosX += 2;
                    if (m_LineLoopPosX >= StageMgr.I.StageMaxPos.x)
                    {
                        m_LineLoopPosX = StageMgr.I.StageMinPos.x + 2;
                    }
                }
                else
                {
                    m_IsLoopLineX = true;
                    pos.x = StageMgr.I.StageMinPos.x - 0.1f;
                    pos.y = m_LineLoopPosY;

                    m_LineLoopPosY += 2;
                    if (m_LineLoopPosY >= StageMgr.I.StageMaxPos.y)
                    {
                        m_LineLoopPosY = StageMgr.I.StageMinPos.y + 2;
                    }
                }
                break;
            case ENEMY_SPAWN_AREA.LoopBox4:
                // Quadrants are split at the world origin. SpawnCycle passes 1, 2, 3, 4 and
                // onward, so a group goes bottom-right, top-left, top-right, bottom-left, then
                // repeats.
                switch (_countIndex % 4)
                {
                    // 左下
                    case 0:
                        pos.x = Random.Range(StageMgr.I.StageMinPos.x, 0f);
                        pos.y = Random.Range(StageMgr.I.StageMinPos.y, 0f);
                        break;

                    // 右下
                    case 1:
                        pos.x = Random.Range(0f, StageMgr.I.StageMaxPos.x);
                        pos.y = Random.Range(StageMgr.I.StageMinPos.y, 0f);
                        break;

                    // 左上
                    case 2:
                        pos.x = Random.Range(StageMgr.I.StageMinPos.x, 0f);
                        pos.y = Random.Range(0f, StageMgr.I.StageMaxPos.y);
                        break;

                    // 右上
                    case 3:
                        pos.x = Random.Range(0f, StageMgr.I.StageMaxPos.x);
                        pos.y = Random.Range(0f, StageMgr.I.StageMaxPos.y);
                        break;
                }
                break;
            case ENEMY_SPAWN_AREA.PlayerAround:
            case ENEMY_SPAWN_AREA.CenterAroundWide:
            case ENEMY_SPAWN_AREA.PlayerAroundModeVoyage:

                // 20 directions spaced 18 degrees apart.
                const int areaLimit = 20;

                // デフォルトは生成時プレイヤー周辺に20方向＋外側にランダム
                float dist = 20;

                // プレイヤー座標使うね～
                pos = m_LatePlayerPos;

                // 原点中心に湧く広い範囲のやつ
                if (_area == ENEMY_SPAWN_AREA.CenterAroundWide)
                {
                    dist = 30f;
                    pos = Vector2.zero;
                }
                // 旅モード時はプレイヤー周辺に広く
                else if (_area == ENEMY_SPAWN_AREA.PlayerAroundModeVoyage)
                {
                    // Voyage mode draws a random slot from 1 to 20 and a radius from 40 to 50
                    // around the player's current position, so the distance bonus below never
                    // applies to it.
                    _countIndex = Random.Range(1, (areaLimit + 1));
                    pos = PlayerControler.I.GetPlayerTransf.position;
                    dist = Random.Range(40f, 50f);
                }

                // 大所帯になっていったら遠くに出現する。
                if (_countIndex > areaLimit)
                {
                    dist += (_countIndex / areaLimit) * 5;
                }

                // 20方向ランダムな円にする
                float div = 360f / areaLimit;
                float radian = 0;

                // テラ向きモード
                bool isWayToTerra = false;
                if (_area == ENEMY_SPAWN_AREA.PlayerAroundModeVoyage)
                {
                    // テラ向きモードのとき50%で生成
                    if (GameArchive.I.IsModeTowardsTerra && Random.Range(0, 2) == 1)
                    {
                        isWayToTerra = true;
                        Vector2 playerPos = MainBinder.I.m_PlayerTransf.position;
                        Vector2 terraPos = MainBinder.I.m_TerraTranf.position;
                        Vector2 dir = (terraPos - playerPos);
                        Vector2 rand = new Vector2(Random.Range(-5f, 5f), Random.Range(-5f, 5f));
                        // The point lies dist units from the player in Terra's direction, then
                        // shifts by up to 5 on each axis. This pos is final, so the ring offset
                        // below is skipped.
                        dir = dir.normalized * dist + rand;
                        pos = playerPos + dir;
                     }

                    // テラ向きモードじゃなければ
                    if (!isWayToTerra)
                    {
                        Vector2 playerVel = PlayerControler.I.GetVelocity;
                        if (playerVel == Vector2.zero)
                        {
                            // プレイヤー上から順当に
                            radian = (90 - div * _countIndex) * Mathf.Deg2Rad;
                        }
                        else
                        {
                            // ランダム感を出すために乱数分も足す
                            Vector2 dir = playerVel.normalized;
                            Vector2 rand = new Vector2(Random.Range(-5f, 5f), Random.Range(-5f, 5f));
                            // A moving player gets the enemy ahead along its velocity at radius
                            // dist, shifted by up to 5 on each axis. The break leaves the switch,
                            // skipping the ring offset, and InstanceEnemy still runs.
                            pos = PlayerControler.I.GetPlayerTransf.position + (Vector3)dir * dist + (Vector3)rand;
                            break;
                        }
                    }
                }
                else
                {
                    // プレイヤー上から順当に
                    radian = (90 - div * _countIndex) * Mathf.Deg2Rad;
                }

                if (!isWayToTerra)
                {
                    // 角度とdist加味した移動先を生成先にする。
                    pos.x += dist * Mathf.Cos(radian);
                    pos.y += dist * Mathf.Sin(radian);
                }
                break;
        }

        // 指定エネミー、指定位置にインスタンシエイトして起動
        InstanceEnemy(_no, pos);
    }
    /// <summary>
    /// エネミー生成
    /// </summary>
    public GameObject InstanceEnemy(EnemyNo _enemyNo, Vector2 _pos)
    {
        int no = (int)_enemyNo;
        // The enemy number is clamped to 1..Length-1 before indexing, so slot 0 is never used and
        // an out-of-range number maps to the nearest end slot.
        no = Mathf.Clamp(no, 1, m_EnemyData.Length - 1);

        // スポーンエフェクト起動
        EffectMgr.I.PlayEffect(MAIN_EFFECT.EnemySpawn, _pos, 0f, default(Color));

        // Takes the instance at this type's cursor even if it is still active and moves it, so
        // with a pool of 3 the fourth spawn relocates the first.
        GameObject instance = m_EnemyData[no].m_PoolObjs[m_EnemyData[no].m_Count];
        // Turning an active instance off and back on runs its disable and enable handlers again at
        // the new position.
        instance.SetActive(false);
        instance.transform.position = _pos;
        instance.SetActive(true);
        m_EnemyData[no].m_Count++;
        // The cursor wraps, so pool instances are handed out round-robin.
        if (m_EnemyData[no].m_Count >= m_EnemyData[no].m_CanPoolNum)
        {
            m_EnemyData[no].m_Count = 0;
        }

        // ボス関係
        if (!GameArchive.I.IsModeVoyage && CommonDefine.IsBoss(_enemyNo))
        {
            EnemyCommonParam param = instance.GetComponent<EnemyCommonParam>();
            if (param)
            {
                MainManager.I.m_BossParams.Add(param);
            }
        }

        return instance;
    }

    /// <summary>
    /// Deactivates every active direct child of m_EnemyParent. The instances stay in their pools,
    /// and the per-type cursors are not reset.
    /// </summary>
    public void DisableAllEnemy()
    {
        foreach (Transform child in m_EnemyParent)
        {
            if (child.gameObject.activeSelf)
            {
                child.gameObject.SetActive(false);
            }
        }
    }

    public int MoveRhythm
    {
        get
        {
            return m_CurrentRhythm;
        }
    }

}
