/*
 * Moves and turns the player in the dock using input held by one shared instance. The UI calls
 * RcvMove, RcvMoveRelease and RcvRotate, which only store values; LateUpdate applies them each
 * frame while DockFlow is in its Wait state. Movement goes to one transform and rotation to
 * another. The moved transform is then clamped into the box spanned by the two limit transforms.
 */
using UnityEngine;

/// <summary>
/// プレイヤー操作
/// </summary>
public class PlayerControlerDock : MonoBehaviour
{
    /// <summary>現在の上下左右の移動量</summary>
    private Vector2 m_MoveVect = Vector2.zero;
    /// <summary>回転方向</summary>
    private float m_RoteZ = 0.0f;
    /// <summary>移動速度</summary>
    [SerializeField] private float m_MoveSpeed = 5f;

    /// <summary>プレイヤーの動くもの</summary>
    [SerializeField] private Transform m_PlayerMoveTransf;
    /// <summary>プレイヤーの回転するもの</summary>
    [SerializeField] private Transform m_PlayerRotateTransf;
    /// <summary>プレイヤーが動ける下位置</summary>
    [SerializeField] private Transform m_MinPos;
    /// <summary>プレイヤーが動ける上位置</summary>
    [SerializeField] private Transform m_MaxPos;

    [SerializeField] private bool m_NoEditorMode = false;

    /// <summary>インスタンス</summary>
    public static PlayerControlerDock I { get; private set; }

    /// <summary>
    /// The first instance to wake becomes I; any later copy destroys its whole GameObject.
    /// </summary>
    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void LateUpdate()
    {
        // Outside Wait the stored input is kept, but nothing moves, turns or gets clamped.
        if (!DockFlow.I.IsCurrentState(DockFlow.State.Wait)) { return; }

        float spd = m_MoveSpeed;
        // This is a per-frame step with no deltaTime: with input (1, 0), speed 5 and a world speed
        // of 0.2, the transform moves 1 unit along its x axis this frame.
        m_PlayerMoveTransf.Translate(m_MoveVect.x * spd * SelnobexTime.GetWorldSpeed(), m_MoveVect.y * spd * SelnobexTime.GetWorldSpeed(), 0);

        // 回転方向をプレイヤーに設定
        m_PlayerRotateTransf.rotation = Quaternion.Euler(0, 0, m_RoteZ);

        // プレイヤーが移動できるエリア制限
        Vector2 clampPos = m_PlayerMoveTransf.position;
        // Clamping after the move keeps the player in bounds: with min x -3 and max x 3, a
        // position of 4 becomes 3.
        clampPos.x = Mathf.Clamp(m_PlayerMoveTransf.position.x, m_MinPos.position.x, m_MaxPos.position.x);
        clampPos.y = Mathf.Clamp(m_PlayerMoveTransf.position.y, m_MinPos.position.y, m_MaxPos.position.y);
        m_PlayerMoveTransf.position = clampPos;
    }

    /// <summary>プレイヤーのTransformの取得</summary>
    public Transform GetPlayerTransf
    {
        get
        {
            return m_PlayerMoveTransf;
        }
    }

    #region キー関数
    /// <summary>
    /// UIからよばれる操作キー
    /// </summary>
    /// <param name="_x"></param>
    /// <param name="_y"></param>
    public void RcvMove(float _x, float _y)
    {
        m_MoveVect = new Vector2(_x, _y);
    }


    /// <summary>
    /// UIからよばれる操作キー
    /// </summary>
    public void RcvMoveRelease()
    {
        m_MoveVect = Vector2.zero;
    }

    /// <summary>
    /// UIからよばれる攻撃キー
    /// </summary>
    /// <param name="_x">X方向</param>
    /// <param name="_y">Y方向</param>
    public void RcvRotate(float _x, float _y)
    {
        float rote = Mathf.Atan2(_y, _x);

        // Atan2 gives the input's angle from +x, and subtracting 90 shifts it so that straight up
        // (0, 1) gives a rotation of 0 and right (1, 0) gives -90.
        m_RoteZ = rote * Mathf.Rad2Deg - 90;
    }
    #endregion
}
