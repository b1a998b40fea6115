/*
 * Player ship singleton that turns stick input into physics movement and facing. RcvMove and
 * RcvRotate only store the latest input. FixedUpdate applies that input on each physics step while
 * the game is running. The velocity is the input vector times the base speed and MainManager's
 * speed rate. The position is clamped to the stage bounds except in voyage mode, and the rotation
 * transform is set from the stored angle.
 */
using UnityEngine;
/// <summary>
/// 酔いどれエミとアピ リファクタリング
///プレイヤーコントローラ
/// </summary>
public class PlayerControler : MonoBehaviour
{
    /// <summary>
    /// 回転用軸
    /// </summary>
    float m_RoteZ;

    /// <summary>
    /// プレイヤーのTransform
    /// </summary>
    [SerializeField]
    Transform m_PlayerMoveTransf;
    /// <summary>
    /// Receives only rotation, set in FixedUpdate from m_RoteZ, which is the input angle minus 90
    /// degrees. An up input (0,1) gives 0 degrees and a right input (1,0) gives -90.
    /// </summary>
    [SerializeField]
    Transform m_PlayerRotateTransf;
    //自機Rigidbody
    Rigidbody2D m_PlayerRigid;

    [SerializeField]
    bool m_NoEditorMode;

    /// <summary>
    /// 移動ベクトル
    /// </summary>
    Vector2 m_MoveVect = Vector2.zero;

    /// <summary>
    /// 動く速度 
    /// rigidbodyに速度渡す
    /// </summary>
    [SerializeField]
    float m_MoveSpeed = 5;

    #region Unity engine イベント 群

    /// <summary>
    /// 必要なクラス取得します
    /// </summary>
    void Start ()
    {
        // FixedUpdate writes to this rigidbody, so the component must sit on the same object as
        // this script.
        m_PlayerRigid = GetComponent<Rigidbody2D>();
    }
    
    void Awake()
    {
        // A later instance destroys its own object and leaves the first one as I, so the first
        // Awake wins.
        if (I != null)
        {
            //シングルトンのちゃんとね
            Destroy(this.gameObject);

            return;

        }
        //自身をシングルトンに入れる
        I = this;
    }

    private void Update()
    {

    }

    private void FixedUpdate()
    {
        // When not in play this returns before touching the velocity, so the rigidbody keeps
        // whatever velocity it already had.
        if(MainFlow.I.IsGaming == false) { return;}

        //速度
        float speed = m_MoveSpeed * MainManager.I.MoveSpeedRate;

        // The input vector is not normalized here. An input of length 0.5 with speed 5 and rate
        // 1.2 gives 3 units per second.
        Vector2 velo = m_MoveVect * speed;
        m_PlayerRigid.velocity = velo; //移動
        //それぞれの方向に領域を超えないようにする
        if(GameArchive.I.IsModeVoyage == false)
        {
            // Clamping happens after the velocity is set. Each step snaps the body back inside
            // StageMinPos to StageMaxPos rather than blocking the move.
            Vector2 cpos = m_PlayerRigid.position;
            cpos.x = Mathf.Clamp(m_PlayerRigid.position.x, StageMgr.I.StageMinPos.x, StageMgr.I.StageMaxPos.x);
            cpos.y = Mathf.Clamp(m_PlayerRigid.position.y, StageMgr.I.StageMinPos.y, StageMgr.I.StageMaxPos.y);
            m_PlayerRigid.position = cpos;
        }
        
        //自機の回転角度を指定する。
        m_PlayerRotateTransf.rotation = Quaternion.Euler(0, 0, m_RoteZ);
    }

    #endregion

    #region properties

    /// <summary>
    /// シングルトンインスタンス取得用
    /// 
    /// </summary>
    public static PlayerControler I { get; private set; }

    /// <summary>
    /// プレイヤーのTransform
    /// </summary>
    public Transform GetPlayerTransf { get { return m_PlayerMoveTransf; } }

    /// <summary>
    /// 速度ベクトル取得
    /// </summary>
    public Vector2 GetVelocity { get { return m_PlayerRigid.velocity; } }
    #endregion

    /// <summary>
    /// プレイヤーとターゲットの距離
    /// </summary>
    public float DistancePlayer(Transform _target)
    {
        // Only x and y count, because the conversion to Vector2 drops z.
        return Vector2.Distance(m_PlayerMoveTransf.position, _target.position);
    }

    #region call back from selnobexController

    /// <summary>
    /// 移動
    /// </summary>
    /// <param name="_x"></param>
    /// <param name="_y"></param>
    public void RcvMove(float _x, float _y)
    {
        //受け取ったベクトルの方向を向く
        m_MoveVect = new Vector2(_x, _y);
    }
    /// <summary>
    /// 移動終了
    /// コントローラから送られてくる
    /// </summary>
    public void RcvMoveRelease()
    {
        //移動しない
        m_MoveVect = Vector2.zero;
    }

    /// <summary>
    /// 自機回転
    /// </summary>
    public void RcvRotate(float _x, float _y)
    {
        //ラジアンを入れる
        float rad = Mathf.Atan2(_y, _x);

        //変換して度数法
        m_RoteZ = rad * Mathf.Rad2Deg - 90;
    }

    #endregion

}
