/// <summary>
/// ステートマシン
/// 今のステートを持ち、切り替えと毎フレームの更新をする
/// </summary>
public class StateMachine<T>
{
    //今のステート
    private State<T> m_CurrentState = null;

    /// <summary>
    /// 今のステート
    /// </summary>
    public State<T> CurrentState
    {
        get { return m_CurrentState; }
    }

    /// <summary>
    /// ステートを切り替える（前のステートのExit → 新しいステートのEnter）
    /// </summary>
    public void ChangeState(State<T> _state)
    {
        if (m_CurrentState != null)
        {
            m_CurrentState.Exit();
        }

        m_CurrentState = _state;
        m_CurrentState.Enter();
    }

    /// <summary>
    /// 今のステートのExecuteを呼ぶ
    /// </summary>
    public void Update()
    {
        if (m_CurrentState != null)
        {
            m_CurrentState.Execute();
        }
    }
}
