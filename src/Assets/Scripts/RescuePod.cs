/*
 * Rescue pod for voyage mode. While anything stays inside its trigger, a countdown releases one
 * Human every five units of world time and shrinks a bar, until four have been sent. RcvRescue
 * adds score and a log line per rescued person. After the fourth, the pod squashes away, scatters
 * money and destroys itself along with its sensor marker. The first entry spawns an enemy group
 * and removes the marker, and more groups spawn after the second and fourth releases.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 酔いどれエミとアピ リファクタリング
/// 
/// ボイエージの救助ポッド
/// 中にいると人が出てきて、4人助けるとお金が出る
/// </summary>
public class RescuePod : MonoBehaviour
{
  
    /// <summary>
    /// 救いだした数
    /// </summary>
    int m_RescuedCount = 0;

    /// <summary>
    /// 救うまでの回数
    /// </summary>
    int m_RescueCount = 4;

    /// <summary>
    /// 救うまでに必要な時間
    /// </summary>
    float m_RescueTime = 5;

    /// <summary>
    /// 中にいるかどうか
    /// </summary>
    bool m_InSensor = false;

    /// <summary>
    /// 救出ゲージ
    /// </summary>
    [SerializeField]
    Transform m_RescueBar;

    /// <summary>
    /// ルートのTransform
    /// </summary>
    Transform m_Transf;

    /// <summary>
    /// 人のオブジェクトな
    /// </summary>
    [SerializeField]
    Human[] m_Human;

   
    /// <summary>
    /// 武器回収センサ
    /// </summary>
    GameObject m_WeaponSensor;

    #region Unity engineイベント群
  
    /// <summary>
    /// 初期化
    /// </summary>
    void Start()
    {
        m_Transf = this.transform;

        // Spawns a yellow sensor marker under the voyage sensor root and points it at this pod. It
        // is destroyed on first entry or when the pod finishes.
        m_WeaponSensor = GameObject.Instantiate(MainBinder.I.m_WeaponSensorPrefab, MainBinder.I.m_VoyageSensorTransf, false);
        var sensor = m_WeaponSensor.GetComponent<WeaponSensorEffect>();
        sensor.SetSensor(this.transform, Color.yellow,20);
    }

    /// <summary>
    /// 時間経過計算
    /// </summary>
    void Update()
    {
        // m_RescueCount also serves as the index of the next Human. The array therefore needs at
        // least four entries, released in the order 3, 2, 1, 0.
        if (m_InSensor && m_RescueCount > 0)
        {
            // The timer drops by SelnobexTime's world speed value each frame, not by deltaTime.
            m_RescueTime -= SelnobexTime.GetWorldSpeed();

            if (m_RescueTime < 0)
            {
                //一定時間で次のオブジェクトを回収する
                m_RescueTime = 5;
                m_RescueCount--;

                //救いだす
                m_Human[m_RescueCount].GoAway(this);
                
                // Counts 2 and 0 are reached after the second and fourth releases, so a full
                // rescue spawns two extra enemy groups.
                if(m_RescueCount == 0 || m_RescueCount == 2)
                {
                    StageMgr.I.SpawnVoyageEnemyGroup();
                }
            }
            else
            {
                //ビジュアライズ
                Vector3 size = m_RescueBar.localScale;
                // The bar width is the remaining fraction of five: 2.5 left gives an x scale of
                // 0.5.
                size.x = (m_RescueTime / 5);
                m_RescueBar.localScale = size;
            }

        }
    }

    /// <summary>
    /// 入った判定
    /// </summary>
    void OnTriggerEnter2D()
    {
        // Neither trigger callback takes a collider, so any collider entering or leaving toggles
        // the flag.
        if (!m_InSensor)
        {
            // The marker still exists only on the first entry, so this enemy group spawns once.
            if (m_WeaponSensor)
            {
                StageMgr.I.SpawnVoyageEnemyGroup();
                GameObject.Destroy(m_WeaponSensor);
            }
            //入った
            m_InSensor = true;
        }
    }
    /// <summary>
    /// 出た判定
    /// </summary>
    void OnTriggerExit2D()
    {
        // Leaving pauses the countdown without resetting m_RescueTime.
        if (m_InSensor)
        {
            //出た
            m_InSensor = false;
        }
    }
    #endregion


    /// <summary>
    /// 次の人達の回収
    /// </summary>
    public void RcvRescue()
    {
        LocalDataMgr.I.m_GameData.m_RescueNum++;
        MainManager.I.DirectAddMainScore(CommonDefine.HUMAN_SCORE_VALUE);
        UiMainPlayerLog.I.SetLog("Thank you!\nSCORE +" + CommonDefine.HUMAN_SCORE_VALUE, 3);
        SoundMgr.I.PlaySe(SeType.Rescue);
        // m_RescuedCount counts rescues received here, separately from m_RescueCount, which counts
        // releases. The pod closes on the fourth call.
        m_RescuedCount++;

        //4人助けたら
        if(m_RescuedCount >= 4)
        {
            // Both tweens run together for 0.3 seconds, and the cleanup waits only on the Y tween.
            m_Transf.DOScaleX(20, 0.3f).SetEase(Ease.InBack);
            m_Transf.DOScaleY(0f, 0.3f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                //お金を出す
                for (int i = 0; i < m_RescuedCount * 6; i++)
                {
                    // There are m_RescuedCount times six drops, each worth a sixth of HUMAN_VALUE.
                    // At four rescues that is 24 drops, scattered within 3 units on each axis.
                    Vector2 spawn_pos = new Vector2(m_Transf.position.x + Random.Range(-3f, 3f), m_Transf.position.y + Random.Range(-3f, 3f));
                    MainManager.I.SpawnMoney(EnemyNo.None, spawn_pos, CommonDefine.HUMAN_VALUE / 6);
                }
            

                //自分を消す
                GameObject.Destroy(m_WeaponSensor);
                GameObject.Destroy(this.gameObject);
            });


            
        }
    }
}
