/*
 * Each LateUpdate copies the chosen axes of a target's localScale onto this transform, clamping
 * any limited axis, wherever either object is. Axes that are not followed keep this object's own
 * scale, and nothing happens while no target is assigned.
 */
using UnityEngine;

//自身のスケールを指定したトランスフォームのスケールに合わせて
//ただ動くだけなので、位置はあってなくてもセット可能
public class FollowScale : MonoBehaviour
{
    //---------------------------------------良く使う変数
    [SerializeField, HeaderAttribute("追いかける相手")]
    private Transform m_TargetTransf = null; //追いかける対象
    private Transform m_ThisTransf = null; //生成オブジェクトの座標

    [SerializeField, HeaderAttribute("追いかけるスケール")]
    private bool m_FollowX = false;
    [SerializeField]
    private bool m_FollowY = false;
    [SerializeField]
    private bool m_FollowZ = false;

    [SerializeField, HeaderAttribute("制限するサイズ")]
    private bool m_LimitX = false;
    [SerializeField]
    private bool m_LimitY = false;
    [SerializeField]
    private bool m_LimitZ = false;

    [SerializeField,HeaderAttribute("各制限サイズ")]
    private Vector3 m_MinScale = Vector3.zero;
    [SerializeField]
    private Vector3 m_MaxScale = Vector3.zero;

    //----------------------------------------Function

    void LateUpdate()
    {
        //追従相手が無ければ返す
        if (!m_TargetTransf) { return; }

        //自分自身が無ければ取得
        if (!m_ThisTransf) { m_ThisTransf = transform; }


        //次のフレームでの位置情報を格納
        Vector3 nextScale;
        nextScale = new Vector3();
        // localScale is relative to each object's parent, so matching values give the same visible
        // size only when both parents are scaled alike.
        nextScale.x = m_FollowX ? m_TargetTransf.localScale.x: m_ThisTransf.localScale.x;
        nextScale.y = m_FollowY ? m_TargetTransf.localScale.y : m_ThisTransf.localScale.y;
        nextScale.z = m_FollowZ ? m_TargetTransf.localScale.z : m_ThisTransf.localScale.z;

        // A target scale of (2, 3, 1), with X and Y followed and Y limited to 0.5..2, gives (2, 2,
        // own z). The new scale applies in the same frame, with no easing.
        if (m_LimitX) { nextScale.x = Mathf.Clamp(nextScale.x, m_MinScale.x , m_MaxScale.x); }
        if (m_LimitY) { nextScale.y = Mathf.Clamp(nextScale.y, m_MinScale.y, m_MaxScale.y); }
        if (m_LimitZ) { nextScale.z = Mathf.Clamp(nextScale.z, m_MinScale.z, m_MaxScale.z); }

        //追従対象の位置から、自分の位置を増減させて向かわせる(早くなったり遅くなったりする)
        m_ThisTransf.localScale = nextScale;
    }
}
