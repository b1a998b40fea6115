/*
 * Each LateUpdate moves this transform toward a target's position on chosen axes, optionally
 * clamping each axis, and either snaps or eases with Lerp. The frame is skipped when m_IsFollow is
 * false or no target is assigned, and axes that are not followed keep this object's own
 * coordinate.
 */
using UnityEngine;

//指定した座標に移動や拡大縮小しながら追いかけるのに使えるクラス
public class FollowPos : MonoBehaviour
{
    //---------------------------------------良く使う変数
    [SerializeField, HeaderAttribute("追いかける相手")]
    public Transform m_TargetTransf; //追いかける対象

    private Transform m_ThisTransf; //生成オブジェクトの座標

    [SerializeField,HeaderAttribute("X座標を追いかける")]
    private bool m_FollowX = false;
    [SerializeField, HeaderAttribute("Y座標を追いかける")]
    private bool m_FollowY = false;
    [SerializeField, HeaderAttribute("Z座標を追いかける")]
    private bool m_FollowZ = false;
    [SerializeField, HeaderAttribute("制限する座標軸")]
    private bool m_LimitX = false; //X座標を制限するか
    [SerializeField]
    private bool m_LimitY = false; //Y座標を制限するか
    [SerializeField]
    private bool m_LimitZ = false; //Z座標を制限するか
    [SerializeField,HeaderAttribute("これ以上追いかけない制限座標")]
    private Vector3 m_MinPos = Vector3.zero; //追いかける制限座標の最小値
    [SerializeField]
    private Vector3 m_MaxPos = Vector3.zero; //追いかける制限座標の最大値

    [SerializeField]
    private float m_FollowRateX = 1.0f; //許容移動値X
    [SerializeField]
    private float m_FollowRateY = 1.0f;
    [SerializeField]
    private float m_FollowRateZ = 1.0f;

    public bool m_IsFollow = true;  //フォロー状態判定

    [SerializeField]
    public float m_DelayFollowRate = 1.0f; //遅れてターゲットを追う割合




    //----------------------------------------Function

    // 描画後なので、無いとカメラがジッターする
    void LateUpdate() {

        //フォローしていなければ返す
        if (m_IsFollow == false) { return; }

        //追従相手が無ければ返す
        if (!m_TargetTransf) { return; }

        //自分自身が無ければ取得
        if (!m_ThisTransf) { m_ThisTransf = transform; }

        //次のフレームでの位置情報を格納
        Vector3 nextPos;
        nextPos = new Vector3();
        // A followed axis is the target coordinate multiplied by its rate, not offset from it: a
        // rate of 0.5 with target x 10 gives x 5.
        nextPos.x = m_FollowX ? m_TargetTransf.position.x * m_FollowRateX : m_ThisTransf.position.x;
        nextPos.y = m_FollowY ? m_TargetTransf.position.y * m_FollowRateY : m_ThisTransf.position.y;
        nextPos.z = m_FollowZ ? m_TargetTransf.position.z * m_FollowRateZ : m_ThisTransf.position.z;

        // Clamping runs after the rate is applied, so the limits bound the scaled position: x 5
        // with limits 0 to 3 becomes 3.
        if (m_LimitX) { nextPos.x = Mathf.Clamp(nextPos.x, m_MinPos.x, m_MaxPos.x); }
        if (m_LimitY) { nextPos.y = Mathf.Clamp(nextPos.y, m_MinPos.y, m_MaxPos.y); }
        // At 1.0 or above, the position is set outright. Below 1.0, Vector3.Lerp clamps its factor
        // to 0..1, so if GetWorldSpeed returns 1, a rate of 0.01 covers 60% of the remaining gap
        // each frame and any rate from about 0.0167 upward snaps.
        if (m_LimitZ) { nextPos.z = Mathf.Clamp(nextPos.z, m_MinPos.z, m_MaxPos.z); }
        
        //セットするより、そのまま代入した方が速いので直接代入しているよ
        if (m_DelayFollowRate >= 1.0f)
        { m_ThisTransf.position = nextPos; }
        else{ m_ThisTransf.position = Vector3.Lerp( m_ThisTransf.position, nextPos, m_DelayFollowRate * SelnobexTime.GetWorldSpeed() * 60f); }
        
    }
}
