/*
 * Counts down a drone's lifetime after StartDrone registers it with MainManager, then shrinks the
 * object to zero over one second and destroys it; OnDestroy unregisters it.
 */
using UnityEngine;
using DG.Tweening;


public class DroneData : MonoBehaviour
{
    public DRONE_TYPE m_DroneType = default;

    // 拡大縮小させたいのでTransform
    [SerializeField] private Transform m_Transf = default;
    // カウントするぅー
    private bool m_IsCounting = false;
    // スタートから数えてデストロイ😵となる時間[秒]
    [SerializeField] private float m_DroneTimer = 10f;


    // ビット開始の処理まとめ
    public void StartDrone(float _rate)
    {
        // リペアじゃないなら強化値反映な
        if (m_DroneType != DRONE_TYPE.Repair)
        {
            // Only non-Repair drones scale their lifetime, for example 10 × 1.5 = 15.
            m_DroneTimer *= _rate;
        }
        // ドローンきたのでビット用情報登録
        MainManager.I.FuncDrone(this);
        // カウントを始める
        m_IsCounting = true;
    }


    void Update()
    {
        // The timer > 0 check means the shrink-and-destroy tween starts only once.
        if (m_IsCounting && m_DroneTimer > 0)
        {
            m_DroneTimer -= SelnobexTime.GetWorldSpeed();

            if (m_DroneTimer <= 0)
            {
                m_Transf.DOScale(0f, 1f).OnComplete(() =>
                {
                    Destroy(gameObject);
                });
            }
        }
    }

    void OnDestroy()
    {
        MainManager.I.FuncEndDrone(this);
    }
}
