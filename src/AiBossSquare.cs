/*
 * Drives a square boss through three random phases, each chained by its OnComplete calling
 * ChangeAct, as in the circle boss. In the first phase, wall children leave their FollowPos
 * control to move to wall positions while 30 enemies spawn around the boss. In the second, the
 * boss moves and turns, then fires a particle volley. In the third, laser children move to laser
 * positions while the boss turns. ChangeAct chooses the move target, a nonzero multiple-of-90 turn
 * and a child offset that rotates which position each child takes. m_IsFollow is switched off
 * before children are tweened and back on only after they return.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class AiBossSquare : MonoBehaviour 
{
    [SerializeField] private Transform m_Transf;
    [SerializeField] private float m_MoveSpeed;
    [SerializeField] private float m_SpawnInterval;
    float m_TempInterval;
    [SerializeField] private ParticleSystem m_BulletParticle;
    [SerializeField] [Header("壁になる子供達")] Transform[] m_WallChild;
    [SerializeField] [Header("そのFollowPos")] FollowPos[] m_WallChildFollow;
    [SerializeField] [Header("レーザーになる子供達")] Transform[] m_LaserChild;
    [SerializeField] [Header("そのFollowPos")] FollowPos[] m_LaserChildFollow;
    [SerializeField] [Header("壁時のローカル位置")] Vector3[] m_WallPos;
    [SerializeField] [Header("レーザー時のローカル位置")] Vector3[] m_LazerPos;
    [SerializeField] EnemyNo[] m_ChildEnemyArray;

    /// <summary>
    /// Cached count of m_ChildEnemyArray; each spawned enemy picks its type from this range.
    /// </summary>
    int m_SpawnEnemyNoNum;
    [SerializeField] private float m_TimeDeffense = 4f;
    [SerializeField] private float m_TimeBullet = 4f;
    [SerializeField] private float m_TimeLaser = 4f;

    List<Transform> m_ChildTransfList = new List<Transform>();
    Sequence m_MySequence;
    Vector3 m_NextPos = Vector2.zero;
    /// <summary>
    /// Turn for the next phase in degrees, always a nonzero multiple of 90 between -270 and 270.
    /// </summary>
    float m_NextRotate;
    string m_AnimSeq = string.Empty;

    GameObject m_WeaponSensor;

    void Awake()
    {
        m_AnimSeq = "BossSquareAnim" + gameObject.GetInstanceID();
        m_SpawnEnemyNoNum = m_ChildEnemyArray.Length;
    }

    void OnDisable()
    {
        if(m_WeaponSensor)
        {
            Destroy(m_WeaponSensor);
        }
    }

    void Update()
    {
        if(GameArchive.I.IsModeVoyage && m_WeaponSensor)
        {
            float wDist = Vector2.Distance(m_Transf.position, PlayerControler.I.GetPlayerTransf.position);
            if(wDist < 20f)
            {
                Destroy(m_WeaponSensor);
            }
        }
    }

    public void Init()
    {
        m_BulletParticle.startColor = StageMgr.I.GetCurrentStageData.m_EnemyColor;
        m_TempInterval = m_SpawnInterval;
        if(m_MySequence != null)
        {
            DG.Tweening.DOTween.Kill(m_AnimSeq);
        }
        ChangeAct();

        if(GameArchive.I.IsModeVoyage)
        {
            m_WeaponSensor = Instantiate(MainBinder.I.m_WeaponSensorPrefab, MainBinder.I.m_VoyageSensorTransf, false);
            WeaponSensorEffect wWS = m_WeaponSensor.GetComponent<WeaponSensorEffect>();
            wWS.SetSensor(transform, Color.Lerp(Color.white, Color.red, 0.7f));
        }
    }

    int m_RndChildIndex;
    void ChangeAct()
    {
        // Offset from 0 to 3 that shifts which target position each child gets in this phase.
        m_RndChildIndex = UnityEngine.Random.Range(0, 4);
        UpdateNextPos();
        m_TempInterval = Mathf.Clamp(m_TempInterval -= 0.2f, 3f, 10f);
        switch(UnityEngine.Random.Range(0, 3))
        {
            case 0:
                DeffenseMove();
                break;

            case 1:
                BulletMove();
                break;

            case 2:
                LaserMove();
                break;
        }
    }

    void UpdateNextPos()
    {
        m_NextPos.x = UnityEngine.Random.Range(StageMgr.I.StageMinPos.x + 10f, StageMgr.I.StageMaxPos.x - 10f);
        m_NextPos.y = UnityEngine.Random.Range(StageMgr.I.StageMinPos.y + 10f, StageMgr.I.StageMaxPos.y - 10f);
        Vector3 vec = m_NextPos - m_Transf.position;
        vec = Vector2.ClampMagnitude(vec, m_MoveSpeed);
        m_NextPos = m_Transf.position + vec;

        // The integer range gives -3..2; 0 is replaced by 3, so the six values -3,-2,-1,1,2,3 are
        // equally likely before being multiplied by 90.
        m_NextRotate = UnityEngine.Random.Range(-3, 3);
        if(m_NextRotate == 0)
        {
            m_NextRotate = 3;
        }
        m_NextRotate = m_NextRotate * 90;
    }

    void DeffenseMove()
    {
        if(!gameObject.activeSelf)
        {
            return;
        }
        // Takes m_TempInterval + m_TimeDeffense + 1 seconds in total.
        int wallChildNum = m_WallChild.Length;

        m_MySequence = DOTween.Sequence()
        .SetId(m_AnimSeq)
        .OnStart(()=>{
            // This turn runs outside the sequence for the whole move plus defense time.
            m_Transf.DOBlendableLocalRotateBy(new Vector3(0, 0, m_NextRotate), m_TempInterval + m_TimeDeffense, RotateMode.FastBeyond360).SetEase(Ease.InQuad);
        })
        .Append(m_Transf.DOMove(m_NextPos, m_TempInterval).SetEase(Ease.InQuad))
        .AppendCallback(()=>{
            if(!gameObject.activeSelf)
            {
                return;
            }
            for(int ii=0;ii<wallChildNum;ii++)
            {
                // Wraps by one subtraction: with 4 positions, child 2 and offset 3 give 5, which
                // becomes position 1.
                int yy = ii + m_RndChildIndex;
                if(yy >= m_WallPos.Length)
                {
                    yy -= m_WallPos.Length;
                }
                // Following is switched off first so that FollowPos does not fight the local-move
                // tween.
                m_WallChildFollow[ii].m_IsFollow = false;
                m_WallChild[ii].DOLocalMove(m_WallPos[yy], 2f).SetEase(Ease.InQuart);
            }
            // Spawns 15 enemies, each at a random type and a random offset up to 5 units on each
            // axis from the boss; a second wave follows halfway through.
            for(int ii=0;ii<15;ii++)
            {
                Vector3 rndVec = new Vector3(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(-5f, 5f), 0);
                rndVec += m_Transf.position;
                EnemyNo wNo = m_ChildEnemyArray[UnityEngine.Random.Range(0, m_SpawnEnemyNoNum)];
                EnemyMgr.I.InstanceEnemy(wNo, rndVec);
            }
        })
        .AppendInterval(m_TimeDeffense / 2)
        .AppendCallback(()=>{
            if(!gameObject.activeSelf)
            {
                return;
            }
            for(int ii=0;ii<15;ii++)
            {
                Vector3 rndVec = new Vector3(UnityEngine.Random.Range(-5f, 5f), UnityEngine.Random.Range(-5f, 5f), 0);
                rndVec += m_Transf.position;
                EnemyNo wNo = m_ChildEnemyArray[UnityEngine.Random.Range(0, m_SpawnEnemyNoNum)];
                EnemyMgr.I.InstanceEnemy(wNo, rndVec);
            }
        })
        .AppendInterval(m_TimeDeffense / 2)
        .AppendCallback(()=>{
            for(int ii=0;ii<wallChildNum;ii++)
            {
                // Children return to the boss's centre over 1 second, and the following 1-second
                // interval lets the return finish before following resumes.
                m_WallChild[ii].DOLocalMove(Vector3.zero, 1f).SetEase(Ease.InQuart);
            }
        })
        .AppendInterval(1f)
        .OnComplete(()=>{
            for(int ii=0;ii<wallChildNum;ii++)
            {
                m_WallChildFollow[ii].m_IsFollow = true;
            }
            ChangeAct();
        });
    }

    void BulletMove()
    {
        if(!gameObject.activeSelf)
        {
            return;
        }
        // Moves and turns together over m_TempInterval, then fires for m_TimeBullet.
        m_MySequence = DOTween.Sequence()
        .SetId(m_AnimSeq)
        .Append(m_Transf.DOMove(m_NextPos, m_TempInterval).SetEase(Ease.InQuad))
        .Join(m_Transf.DOBlendableLocalRotateBy(new Vector3(0, 0, m_NextRotate), m_TempInterval, RotateMode.FastBeyond360).SetEase(Ease.InQuad))
        .AppendCallback(()=>{
            if(!gameObject.activeSelf)
            {
                return;
            }
            SoundMgr.I.PlaySe(SeType.BossBullet);
            m_BulletParticle.Play();
        })
        .AppendInterval(m_TimeBullet)
        .OnComplete(()=>{
            m_BulletParticle.Stop();
            ChangeAct();
        });
    }

    void LaserMove()
    {
        if(!gameObject.activeSelf)
        {
            return;
        }
        int laserChildNum = m_LaserChild.Length;

        m_MySequence = DOTween.Sequence()
        .SetId(m_AnimSeq)
        .Append(m_Transf.DOMove(m_NextPos, m_TempInterval).SetEase(Ease.InQuad))
        .AppendCallback(()=>{
            if(gameObject.activeSelf)
            {
                // The turn lasts through the laser hold, and the children extend over 3 seconds,
                // offset and wrapped as in DeffenseMove.
                m_Transf.DOBlendableLocalRotateBy(new Vector3(0, 0, m_NextRotate), m_TempInterval + m_TimeLaser, RotateMode.FastBeyond360).SetEase(Ease.InQuad);
                SoundMgr.I.PlaySe(SeType.BossLaser);
                for(int ii=0;ii<laserChildNum;ii++)
                {
                    int yy = ii + m_RndChildIndex;
                    if(yy >= m_WallPos.Length)
                    {
                        yy -= m_WallPos.Length;
                    }
                    m_LaserChildFollow[ii].m_IsFollow = false;
                    m_LaserChild[ii].DOLocalMove(m_LazerPos[yy], 3f).SetEase(Ease.InQuart);
                }
            }
        })
        .AppendInterval(m_TimeLaser)
        .AppendCallback(()=>{
            for(int ii=0;ii<laserChildNum;ii++)
            {
                // Lasers retract over 2 seconds, and the matching 2-second interval waits for that
                // before following is switched back on.
                m_LaserChild[ii].DOLocalMove(Vector3.zero, 2f).SetEase(Ease.InQuart);
            }
        })
        .AppendInterval(2f)
        .OnComplete(()=>{
            for(int ii=0;ii<laserChildNum;ii++)
            {
                m_LaserChildFollow[ii].m_IsFollow = true;
            }
            ChangeAct();
        });
    }
}
