/*
 * Orbits the given transform around the point where it stood when enabled, starting two units
 * above that point, in a randomly chosen direction.
 */
using UnityEngine;


// ビットを回転させて機体まわりをさせるやつだぞ
public class DroneDecoy : MonoBehaviour
{
    // 自機の位置
    [SerializeField] private Transform m_MyTransf = default;
    // ビットの移動速度
    [SerializeField] private float m_MoveSpeed = 5f;
    // 中心軸
    private Vector3 m_BasePos = Vector3.zero;
    // 回転方向
    private Vector3 m_axis = new Vector3(0, 0, 1);

    

    // 回転開始
    void OnEnable()
    {
        // 中心位置を今の位置にする Z値は0にしまぁす
        m_BasePos = new Vector3(m_MyTransf.position.x, m_MyTransf.position.y);
        // 中心から上に2ずらして回り始めるの
        m_MyTransf.position = m_BasePos + new Vector3(0, 2, 0);
        //　回転方向ランダムで
        if (Random.Range(0, 2) == 0)
        {
            // Integer Random.Range excludes 2, so the values 0 and 1 each pick one of the two
            // rotation directions half the time.
            m_axis = new Vector3(0, 0, 1);
        }
        else
        {
            m_axis = new Vector3(0, 0, -1);
        }
    }


    void Update()
    {
        //　回転中
        m_MyTransf.RotateAround(m_BasePos, m_axis, m_MoveSpeed * SelnobexTime.GetWorldSpeed());
    }
}
