/// <summary>
/// ステートの基底クラス
/// 持ち主（Owner）のステートマシンで、Enter → Execute（毎フレーム）→ Exit の順に呼ばれる
/// </summary>
public class State<T>
{
    //このステートの持ち主
    private T m_Owner;

    public State(T owner)
    {
        m_Owner = owner;
    }

    /// <summary>
    /// 持ち主
    /// </summary>
    protected T Owner
    {
        get { return m_Owner; }
    }

    /// <summary>
    /// ステートに入った時
    /// </summary>
    public virtual void Enter()
    {
    }

    /// <summary>
    /// ステート中、毎フレーム
    /// </summary>
    public virtual void Execute()
    {
    }

    /// <summary>
    /// ステートから出る時
    /// </summary>
    public virtual void Exit()
    {
    }
}
