/*
 * A rescued human released by a RescuePod drifts to a random nearby spot while spinning. It can be
 * collected only after it arrives, and on contact it reports to its pod and destroys itself. Start
 * caches the transform and turns the collider off, and GoAway uses both.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class Human : MonoBehaviour
{
    Transform m_HumanTransf;
    Collider2D m_Coll;
    RescuePod m_Parent;

    void Start()
    {
        m_Coll = GetComponent<Collider2D>();
        m_Coll.enabled = false;
        m_HumanTransf = transform;
    }

    /// <summary>スポーンしてきたら離散するように</summary>
    public void GoAway(RescuePod _parent)
    {
        // スポーン元参照
        m_Parent = _parent;

        // 周辺のランダムな方向に移動開始
        // 移動先計算
        Vector2 pos = m_HumanTransf.position;

        int areaLimit = 20;

        // One of 20 directions spaced 18 degrees apart, at a distance of 5 to 20 units from the
        // current position.
        float dist = Random.Range(5f, 20f);

        int countIndex = Random.Range(1, (areaLimit + 1));

        // 20方向ランダムな円にする
        float div = 360f / areaLimit;
        float radian = 0;

        // プレイヤー上から順当に
        radian = (90 - div * countIndex) * Mathf.Deg2Rad;

        // 角度とdist加味した移動先を生成先にする。
        pos.x += dist * Mathf.Cos(radian);
        pos.y += dist * Mathf.Sin(radian);

        // 向かってく
        m_HumanTransf.DOMove(pos, 2f).OnComplete(() =>
        {
            // The collider turns on only once the 2-second move finishes.
            m_Coll.enabled = true;
        });

        // 回転する
        int rotRand = Random.Range(-3, 4);
        m_HumanTransf.DOBlendableLocalRotateBy(new Vector3(0, 0, 360f) * rotRand, 10f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1).SetLink(gameObject);
    }

    void OnTriggerEnter2D(Collider2D _coll)
    {
        // A collider named PlayerWeak is ignored; any other trigger counts as a rescue.
        if(_coll.name == "PlayerWeak")
        {
            return;
        }

        // 二重に呼ばれないよう念の為無効化
        m_Coll.enabled = false;

        // 親に専用メソッド呼ばせて
        m_Parent.RcvRescue();

        Destroy(gameObject);
    }
}
