/*
 * A bomb with two modes. As a stage bomb, SetBomb shows a switch that drifts diagonally and
 * bounces off the stage bounds in Update. RcvActivateBomb then hides the switch, grows the blast
 * to full size, waits a fixed time, shrinks the root and tells StageMgr. As a player bomb there is
 * no switch, the wait is MainManager's timer-bomb time, and MainManager is told when it ends.
 * SetBomb resets the blast and restarts a looping wobble tween tagged with one id per mode.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 酔いどれエミとアピ リファクタリング
/// ステージにランダムで落ちてくるものとタイマープレイ用に貯めた時のボム
/// </summary>
public class StageBomb : MonoBehaviour
{
    /// <summary>
    /// ステージから出現する時のスイッチのコリジョン
    /// </summary>
    [SerializeField]
    Collider2D m_SwitchColl;

    /// <summary>
    /// 落ちてくるまでのスイッチ
    /// </summary>
    [SerializeField]
    Transform m_SwitchTransf;

    /// <summary>
    /// 爆発するオブジェクト
    /// </summary>
    [SerializeField]
    Transform m_BombTransf;

    /// <summary>
    /// こっちは爆発前のサイズ変えるやつ
    /// </summary>
    [SerializeField]
    Transform m_BombSizeSpriteTransf;

    /// <summary>
    /// 移動オブジェクトのTransform
    /// </summary>
    [SerializeField]
    Transform m_Transf;

    /// <summary>
    /// 動き格納用
    /// </summary>
    Sequence m_Seq;

    /// <summary>
    /// プレイヤーのボムかどうか
    /// タイマーのとき
    /// </summary>
    [SerializeField]
    bool m_IsPlayerBomb;

    /// <summary>
    /// Tween id for the wobble loop. All stage bombs share one value and all player bombs another,
    /// so killing by id affects every bomb of that mode.
    /// </summary>
    string m_Id = "BombPuyo";

    /// <summary>
    /// スイッチの移動速度
    /// </summary>
    [SerializeField]
    float m_MoveSpeed = 3;

    /// <summary>
    /// 移動ベクトル
    /// </summary>
    Vector3 m_MoveVect = Vector3.zero;

    /// <summary>
    /// ボムセット
    /// </summary>
    public void SetBomb()
    { 
        if(m_IsPlayerBomb)
        {
            m_Id = "PLayerBombPuyo";
        }

        //プレイヤーボムの時は出てくる処理なし
        if (!m_IsPlayerBomb)
        {

            //10が半分なので
            m_SwitchTransf.localScale = Vector3.one * 10 / this.transform.localScale.x * 0.35f;
            // The switch scale is divided by the root x scale, so root scale 1 gives 10 * 0.35 =
            // 3.5 and root scale 2 gives 1.75.
            m_SwitchTransf.gameObject.SetActive(true);
            m_SwitchColl.enabled = true;

            //動きの方向を設定する
            int x_vec = Random.Range(0, 2);
            int y_vec = Random.Range(0, 2);

            // Random.Range(0, 2) yields 0 or 1, mapped here to -1 or 1, giving one of four
            // diagonals. The vector is not normalized, so the diagonal speed is about 1.41 times
            // m_MoveSpeed.
            if (x_vec == 0) { x_vec = -1; }
            if (y_vec == 0) { y_vec = -1; }

            m_MoveVect = new Vector3(x_vec, y_vec, 0);
        }




        // The blast starts hidden at zero scale, and RcvActivateBomb's tween grows it from there.
        m_BombTransf.localScale = Vector3.zero;
        m_BombTransf.gameObject.SetActive(false);


        m_BombSizeSpriteTransf.localScale = Vector3.one;
        m_BombSizeSpriteTransf.gameObject.SetActive(true);

        // Kill by id without completing stops the wobble loops of this mode where they stand, so
        // the loops do not stack when SetBomb is called again.
        DOTween.Kill(m_Id, false);

        if(m_Seq != null)
        {
            m_Seq.Complete();
        }
        // One cycle lasts a second: Y rises to 1.1 and back, then X does the same, repeating until
        // killed. SetUpdate(false) puts it on scaled time.
        m_Seq = DOTween.Sequence().SetUpdate(false).SetId(m_Id).SetLoops(-1)
            .Append(m_BombSizeSpriteTransf.DOScaleY(1.1f, 0.25f))
            .Append(m_BombSizeSpriteTransf.DOScaleY(1, 0.25f))
            .Append(m_BombSizeSpriteTransf.DOScaleX(1.1f, 0.25f))
            .Append(m_BombSizeSpriteTransf.DOScaleX(1, 0.25f));
    }

    /// <summary>
    /// ボム発動
    /// </summary>
    public void  RcvActivateBomb()
    {
        SoundMgr.I.PlaySe(SeType.StageBomb);

        // The switch and its collider are turned off before the blast is shown.
        if (!m_IsPlayerBomb)
        {
            m_SwitchColl.enabled = false;
            m_SwitchTransf.gameObject.SetActive(false);
        }

        m_BombTransf.gameObject.SetActive(true);

        //発生して
        m_BombTransf.DOScale(1f, 0.3f).OnComplete(() =>
        {
            //プレイヤーの爆弾だったら
            if (m_IsPlayerBomb)
            {

                // The delay and the shrink that follows both run on scaled time. The blast is
                // hidden only after m_Transf reaches zero scale.
                DOVirtual.DelayedCall(MainManager.I.TimeBombTime, () =>
                  {
                      //畳んでからおわり
                      m_Transf.DOScale(0f, 0.3f).OnComplete(() =>
                      {
                          m_BombTransf.gameObject.SetActive(false);

                          //ボムが消えたことを伝える
                          MainManager.I.PlayerBombEnd();
                      });
                  }).SetUpdate(false);

            }
            
            else
            {
                // Stage bombs wait STAGE_BOMB_DEFAULT_TIME and report to StageMgr.SetStageBomb
                // instead of MainManager.
                DOVirtual.DelayedCall(CommonDefine.STAGE_BOMB_DEFAULT_TIME, () =>
                {
                //畳んでからおわり
                m_Transf.DOScale(0f, 0.3f).OnComplete(() =>
                    {
                        m_BombTransf.gameObject.SetActive(false);

                    //ボムが消えたことを伝える
                    StageMgr.I.SetStageBomb();
                    });
                }).SetUpdate(false);
            }

            
        });

    }

    void Update ()
    {
        // Player bombs never drift.
        if (m_IsPlayerBomb) { return; }

        // The switch is active only between SetBomb and activation, so the drift stops once the
        // bomb goes off.
        if(m_SwitchTransf.gameObject.activeSelf)
        {
            //動いている時
            Vector3 moveVect = m_MoveVect * m_MoveSpeed * SelnobexTime.GetWorldSpeed();

            // Each frame the bomb moves by world speed times m_MoveSpeed along m_MoveVect.
            // Translate uses local axes by default.
            m_Transf.Translate(moveVect);

            // Each bounce turns one axis back toward the inside and returns, so at a corner x is
            // handled on one frame and y on the next.
            if(m_MoveVect.x > 0)
            {
              if(m_Transf.position.x > StageMgr.I.StageMaxPos.x)
                {
                    m_MoveVect.x = -1;
                    return;
                }
            }
            if (m_MoveVect.x < 0)
            {
                if (m_Transf.position.x < StageMgr.I.StageMinPos.x)
                {
                    m_MoveVect.x = 1;
                    return;
                }
            }

            if (m_MoveVect.y > 0)
            {
                if (m_Transf.position.y > StageMgr.I.StageMaxPos.y)
                {
                    m_MoveVect.y = -1;
                    return;
                }
            }
            if (m_MoveVect.y < 0)
            {
                if (m_Transf.position.y < StageMgr.I.StageMinPos.y)
                {
                    m_MoveVect.y = 1;
                }
            }
        }
    }
}
