/*
 * Sets a sorting order once at spawn from world Y, so lower objects draw in front. It then removes
 * only this component, so later movement does not re-sort.
 */
using UnityEngine;

public class Awake2DSortByPos : MonoBehaviour
{
    // ソートするのに必要なものが入っているオブジェクト
    // グループか、スプライトどちらかを入れる
    [SerializeField, Header("GroupかRenderどちらか")]
    private UnityEngine.Rendering.SortingGroup m_SortGroup = null;
    [SerializeField]
    private Renderer m_Renderer = null;

    // トランスフォーム
    private Transform m_Transf = null;
    private float SORT_RATE = 100; // 比率
    private int ORDER_MIN = 10000; // 最小値

    //生成されると１度だけやる
    private void Start ()
    {
        // トランスフォームの取得
        m_Transf = this.transform;

        // ソートを行う
        if(m_Transf)
        {
            // グループのほうを操作
            if(m_SortGroup)
            {
                // With SORT_RATE 100 and ORDER_MIN 10000, y = 2.5 gives 9750 and y = -1 gives
                // 10100. A SortingGroup takes precedence over the Renderer when both are set.
                m_SortGroup.sortingOrder =
                (int)(-m_Transf.position.y * SORT_RATE + ORDER_MIN);
            }
            // スプライトのほうを操作
            else if(m_Renderer)
            {
                m_Renderer.sortingOrder =
                (int)(-m_Transf.position.y * SORT_RATE + ORDER_MIN);
            }
        }

        // 負荷を減らすために、初期１度だけ実行したら自分を消す
        Destroy(this);
    }
}
