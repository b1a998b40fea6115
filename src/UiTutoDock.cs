/*
 * Shows the dock tutorial tag through a two-state machine. Entering Dock activates the tag object
 * and leaving Dock deactivates it, so the tag's visibility follows the state. OpenPanel switches
 * to Dock. PushOk records the tutorial as done in saved local data, then closes the tag, which
 * also reveals the first recommendation object and returns DockFlow to Wait.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// ドック最初のチュートリアル
/// </summary>
public class UiTutoDock : StateObjectBase<UiTutoDock, UiTutoDock.State>
{
    /// <summary>状態</summary>
    public enum State
    {
        /// <summary>しょきか</summary>
        None,
        /// <summary>ドック状態に</summary>
        Dock,
    }

    /// <summary>Dockの話タグObj</summary>
    [SerializeField] private GameObject m_TutoDockObj = null;

    /// <summary>最初のレコメンドに使われるObj</summary>
    [SerializeField] private GameObject m_FirstRecommendObj = null;

    /// <summary>プロパティ</summary>
    public static UiTutoDock I { get; private set; } = null;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    #region StateMachine

    private void Start()
    {
        stateList.Add(new StateTutoDockNone(this));
        stateList.Add(new StateTutoDock(this));
        stateMachine = new StateMachine<UiTutoDock>();

        ChangeState(State.None);
    }

    #endregion

    /// <summary>
    /// ドックチュートリアル発動
    /// </summary>
    public void OpenPanel()
    {
        // There is no state guard here, so this can be called from either state.
        ChangeState(State.Dock);
    }

    /// <summary>
    /// タグが閉じる
    /// </summary>
    public void ClosePanel()
    {
        ChangeState(State.None);
        m_FirstRecommendObj.SetActive(true);
        DockFlow.I.ChangeState(DockFlow.State.Wait);
    }

    /// <summary>
    /// OKを押した時　概要タグを閉じる
    /// </summary>
    public void PushOk()
    {
        // Presses while the tag is not shown are ignored.
        if (IsCurrentState(State.None)) { return; }

        SoundMgr.I.PlaySe(SeType.Button_Act, 1f, 1f);


        // The flag is written and saved only the first time, so later presses skip the save.
        if (!LocalDataMgr.I.m_TutorialData.m_TutoDock)
        {
            LocalDataMgr.I.m_TutorialData.m_TutoDock = true;
            LocalDataMgr.I.Save(LOCAL_DATA.TutorialData);
        }

        if (IsCurrentState(State.Dock))
        {
            ClosePanel();
        }
    }

    #region StateDefine

    public class StateTutoDockNone : State<UiTutoDock>
    {
        public StateTutoDockNone(UiTutoDock owner) : base(owner)
        {
        }

        public override void Enter() { }
        public override void Execute()
        {
        }
        public override void Exit()
        {
        }
    }

    public class StateTutoDock : State<UiTutoDock>
    {
        public StateTutoDock(UiTutoDock owner) : base(owner)
        {
        }

        public override void Enter()
        {
            // Nested classes can read the enclosing class's private fields, which is how
            // Owner.m_TutoDockObj is reached.
            Owner.m_TutoDockObj.SetActive(true);
        }
        public override void Execute()
        {
        }
        public override void Exit()
        {
            Owner.m_TutoDockObj.SetActive(false);
        }
    }

    #endregion
}
