/*
 * Drives a boss that lays its spawner children out on a ring and then loops through attack phases,
 * each picked at random and built as a DOTween sequence. Init kills any running sequence by this
 * instance's id and calls ChangeAct. Each phase's OnComplete calls ChangeAct again, so the loop
 * keeps going until the sequence is killed or the object is inactive when a phase is built.
 * ChangeAct also picks a limited-length move target and shortens the shared phase duration
 * m_TempInterval. In voyage mode a sensor object exists from Init until the player comes within 20
 * units or the boss is disabled.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class AiBossCircle : MonoBehaviour 
{
    [SerializeField] private Transform m_Transf;
    [SerializeField] private Transform m_SpawnerParent;
    [SerializeField] private float m_Radius;
    [SerializeField] private float m_MoveSpeed;
    [SerializeField] private float m_SpawnInterval;
    /// <summary>
    /// Shared phase duration: Init sets it to m_SpawnInterval, and each ChangeAct lowers it by 0.2
    /// and clamps it to 3..10, so starting at 4 it goes 3.8, 3.6, … and then stays at 3.
    /// </summary>
    float m_TempInterval;
    [SerializeField] private ParticleSystem m_BulletParticle;
    [SerializeField] private Transform m_LaserParentTransf;
    [SerializeField] private EnemyNo[] m_ChildEnemyArray;
    [SerializeField] private float m_TimeBullet = 4f;
    [SerializeField] private float m_TimeLaser = 4f;
    [SerializeField] private ParticleSystem m_BulletEffect;
    List<Transform> m_ChildTransfList = new List<Transform>();
    Sequence m_MySequence;
    Vector3 m_NextPos = Vector2.zero;
    /// <summary>
    /// Sequence id made unique with the instance ID so Kill(m_AnimSeq) stops only this boss's
    /// sequence; tweens started inside callbacks get no id and are not stopped by it.
    /// </summary>
    string m_AnimSeq = string.Empty;

    GameObject m_WeaponSensor;

    void Awake()
    {
        // Uses the instance ID so that several bosses never share one sequence id.
        m_AnimSeq = "BossCIrcleAnim" + gameObject.GetInstanceID(); 
        foreach(Transform tt in m_SpawnerParent)
        {
            // Children start at zero scale and grow to 3.5 over 1 second in the loop below.
            m_ChildTransfList.Add(tt);
            tt.localScale = Vector3.zero;
        }
        m_SpawnerParent.localScale = Vector3.one;
        int childNum = m_ChildTransfList.Count;
        for(int ii = 0;ii < childNum;ii++)
        {
            // Spaces the children evenly going clockwise from the top: with 4 children the step is
            // 90, so child 0 sits at 90° (above), child 1 at 0° (right) and child 2 at -90°
            // (below), each offset by m_Radius from its current local position.
            float wariaiDeg = 360f / m_ChildTransfList.Count;
            Vector3 vec = m_ChildTransfList[ii].localPosition;
            float rad = (90 - wariaiDeg * ii) * Mathf.Deg2Rad;
            vec.x += m_Radius * Mathf.Cos(rad);
            vec.y += m_Radius * Mathf.Sin(rad);
            m_ChildTransfList[ii].localPosition = vec;
            m_ChildTransfList[ii].DOScale(3.5f, 1f);
        }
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
        // In voyage mode the sensor is removed once the boss is within 20 units of the player.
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
        m_BulletEffect.startColor = StageMgr.I.GetCurrentStageData.m_EnemyColor;
        m_TempInterval = m_SpawnInterval;
        // The field is non-null only after a phase has been built; killing by id stops that chain
        // so a repeated Init does not run two phase loops at once.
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

    void ChangeAct()
    {
        UpdateNextPos();
        // Lowers the duration by 0.2 per phase but never below 3, e.g. 3.1 becomes 2.9, which is
        // clamped to 3.
        m_TempInterval = Mathf.Clamp(m_TempInterval -= 0.2f, 3f, 10f);
        // The integer Random.Range excludes its upper bound, so each of the three phases has a
        // one-in-three chance.
        switch(UnityEngine.Random.Range(0, 3))
        {
            case 0:
                LoopMove();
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
        // Picks a random point inset 10 units from the stage bounds, then caps the step at
        // m_MoveSpeed: from (0,0) toward (30,40) with speed 10, the step (30,40) of length 50
        // becomes (6,8). The Vector2 clamp drops z, so the target keeps the boss's own z.
        m_NextPos.x = UnityEngine.Random.Range(StageMgr.I.StageMinPos.x + 10f, StageMgr.I.StageMaxPos.x - 10f);
        m_NextPos.y = UnityEngine.Random.Range(StageMgr.I.StageMinPos.y + 10f, StageMgr.I.StageMaxPos.y - 10f);
        Vector3 vec = m_NextPos - m_Transf.position;
        vec = Vector2.ClampMagnitude(vec, m_MoveSpeed);
        m_NextPos = m_Transf.position + vec;
    }

    void LoopMove()
    {
        if(!gameObject.activeSelf)
        {
            return;
        }
        // Takes 0.5 + m_TempInterval + 1.5 seconds: the ring shrinks to 0.8, then grows to 2 and
        // makes one full turn while the boss eases to m_NextPos, then spawns and waits.
        m_MySequence = DOTween.Sequence()
        .SetId(m_AnimSeq)
        .Append(m_SpawnerParent.DOScale(0.8f, 0.5f))
        .Append(m_Transf.DOMove(m_NextPos, m_TempInterval).SetEase(Ease.InQuad))
        .Join(m_SpawnerParent.DOScale(2f, m_TempInterval).SetEase(Ease.InQuad))
        .Join(m_SpawnerParent.DOBlendableRotateBy(new Vector3(0, 0, -360), m_TempInterval, RotateMode.FastBeyond360).SetEase(Ease.Linear))
        .AppendCallback(()=>{
            // Skips spawning if the boss was deactivated while the sequence ran.
            if(gameObject.activeSelf)
            {
                SoundMgr.I.PlaySe(SeType.BossSpawnChild);
                // One enemy type is chosen per wave, and one enemy of it is spawned at each
                // child's world position.
                EnemyNo wNo = m_ChildEnemyArray[UnityEngine.Random.Range(0, m_ChildEnemyArray.Length)];
                int wNum = m_ChildTransfList.Count;
                for(int ii=0;ii<wNum;ii++)
                {
                    EnemyMgr.I.InstanceEnemy(wNo, m_ChildTransfList[ii].position);
                }
            }
        })
        .AppendInterval(1.5f)
        .OnComplete(()=>{
            ChangeAct();
        });
    }

    void BulletMove()
    {
        if(!gameObject.activeSelf)
        {
            return;
        }
        // Random emitter angle so each volley points in a different direction.
        m_BulletParticle.transform.rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));
        m_MySequence = DOTween.Sequence()
        .SetId(m_AnimSeq)
        .Append(m_SpawnerParent.DOScale(0.8f, 0.5f))
        .AppendCallback(()=>{
            // These tweens sit outside the sequence and last m_TimeBullet + m_TempInterval, so the
            // six turns and the move span both the scale-up and the firing time.
            m_SpawnerParent.DOBlendableRotateBy(new Vector3(0, 0, -2160), m_TimeBullet + m_TempInterval, RotateMode.FastBeyond360).SetEase(Ease.InQuad);
            m_Transf.DOMove(m_NextPos, m_TimeBullet + m_TempInterval).SetEase(Ease.InQuad);
        })
        .Append(m_SpawnerParent.DOScale(1f, m_TempInterval).SetEase(Ease.InQuad))
        .AppendCallback(()=>{
            SoundMgr.I.PlaySe(SeType.BossBullet);
            m_BulletParticle.Play();
        })
        .AppendInterval(m_TimeBullet)
        .OnComplete(()=>{
            m_BulletParticle.Stop();
            // Stops whatever tween is still on the spawner parent before the next phase starts.
            m_SpawnerParent.DOKill();
            ChangeAct();
        });
    }

    void LaserMove()
    {
        if(!gameObject.activeSelf)
        {
            return;
        }
        m_MySequence = DOTween.Sequence()
        .SetId(m_AnimSeq)
        .Append(m_SpawnerParent.DOScale(0.8f, 0.5f))
        .AppendCallback(()=>{
            // Picks the laser's turning direction at random, about half the time each way.
            int sign = 1;
            if(UnityEngine.Random.Range(0, 2) == 0)
            {
                sign = -1;
            }
            SoundMgr.I.PlaySe(SeType.BossLaserPrepare);
            // The laser grows to 0.3 as a warning before it reaches full size at fire time, and
            // its 240° sweep lasts m_TempInterval + m_TimeLaser.
            m_LaserParentTransf.DOScale(0.3f, 0.5f).SetEase(Ease.Linear);
            m_LaserParentTransf.DOBlendableRotateBy(new Vector3(0, 0, 240 * sign), m_TimeLaser + m_TempInterval, RotateMode.FastBeyond360).SetEase(Ease.Linear);
        })
        .Append(m_Transf.DOMove(m_NextPos, m_TempInterval).SetEase(Ease.InQuad))
        .Join(m_SpawnerParent.DOScale(0, m_TempInterval).SetEase(Ease.InQuad))
        .Join(m_SpawnerParent.DOBlendableRotateBy(new Vector3(0, 0, 1080 * -1), m_TempInterval, RotateMode.FastBeyond360).SetEase(Ease.InQuad))
        .AppendCallback(()=>{
            if(gameObject.activeSelf)
            {
                SoundMgr.I.PlaySe(SeType.BossLaser);
                m_LaserParentTransf.DOScale(1f, 0.3f).SetEase(Ease.Linear);
            }
        })
        .AppendInterval(m_TimeLaser)
        .OnComplete(()=>{
            // Retraction is not waited for, so the next phase starts while the laser is still
            // shrinking over 0.3 seconds.
            m_LaserParentTransf.DOScale(0f, 0.3f).SetEase(Ease.Linear);
            ChangeAct();
        });
    }
}
