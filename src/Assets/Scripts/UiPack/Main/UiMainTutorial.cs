/*
 * Tutorial panel run by a state machine and reached as a singleton through I. OpenPanel enters the
 * state for a topic; its Enter shows that topic's panel object and its Exit hides it. PushOk moves
 * Main to Control to StageObj. The last page of each topic records completion in LocalDataMgr's
 * tutorial data, saves, and closes. Closing returns to None and switches MainFlow back to Gaming.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;

/// <summary>
/// Tutorialパネル
/// 親 MainUi
/// </summary>
public class UiMainTutorial : StateObjectBase<UiMainTutorial, UiMainTutorial.State>
{
    /// <summary>
    /// Set by the first instance to wake; any later instance destroys itself.
    /// </summary>
    public static UiMainTutorial I { get; private set; }

    /// <summary>
    /// Values line up, in order, with the states Start adds to stateList.
    /// </summary>
    public enum State
    {
        None,
        Main,       // 主人公タップ
        Control,    // 自動だよ
        StageObj,   // ステージobj説明
        Rescue,     // 仲間見かけた
        Treasure,   // 宝箱
    }

    [SerializeField] private GameObject m_TutoMainObj;
    [SerializeField] private GameObject m_TutoControlObj;
    [SerializeField] private GameObject m_TutoStageObj;
    [SerializeField] private GameObject m_TutoRescue;
    [SerializeField] private GameObject m_TutoTreasure;

    private void Awake()
    {
        if(I != null) {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    void Start()
    {
        stateList.Add(new StateTutoMainNone(this));
        stateList.Add(new StateTutoMain(this));
        stateList.Add(new StateTutoControl(this));
        stateList.Add(new StateTutoStageObj(this));
        stateList.Add(new StateTutoRescue(this));
        stateList.Add(new StateTutoTreasure(this));

        // The machine is created only after every state is listed, and the panel begins hidden in
        // None.
        stateMachine = new StateMachine<UiMainTutorial>();
        ChangeState(State.None);
    }

    /// <summary>
    /// Any state may be requested, including None; nothing checks what is currently shown.
    /// </summary>
    public void OpenPanel(State _state)
    {
        ChangeState(_state);
    }

    /// <summary>
    /// Sets MainFlow to Gaming on every call, even if the panel was already in None.
    /// </summary>
    public void ClosePanel()
    {
        ChangeState(State.None);
        MainFlow.I.ChangeState(MainFlow.State.Gaming);
    }

    /// <summary>
    /// Button handler that is ignored while nothing is shown. Main and Control go to the next page,
    /// while StageObj, Rescue and Treasure each set their own flag, save, and close. From Main it
    /// takes two presses to reach StageObj and a third to finish.
    /// </summary>
    public void PushOk()
    {
        if (IsCurrentState(State.None)) { return; }

        SoundMgr.I.PlaySe(SeType.Button_Act);

        if (IsCurrentState(State.Main)) {
            ChangeState(State.Control);
            return;
        }
        if (IsCurrentState(State.Control)) {
            ChangeState(State.StageObj);
            return;
        }
        if (IsCurrentState(State.StageObj)) {
            // Only finishing StageObj sets m_TutoMain; passing Main and Control alone never does.
            LocalDataMgr.I.m_TutorialData.m_TutoMain = true;
            LocalDataMgr.I.Save(LOCAL_DATA.TutorialData);
            ClosePanel();
            return;
        }
        if (IsCurrentState(State.Rescue)) {
            LocalDataMgr.I.m_TutorialData.m_TutoRescue = true;
            LocalDataMgr.I.Save(LOCAL_DATA.TutorialData);
            ClosePanel();
            return;
        }
        if (IsCurrentState(State.Treasure)) {
            LocalDataMgr.I.m_TutorialData.m_TutoTreasure = true;
            LocalDataMgr.I.Save(LOCAL_DATA.TutorialData);
            ClosePanel();
            return;
        }
    }

    #region Description 各状態の更新関数
    /// <summary>
    /// Hidden state: no panel object is shown, and Enter and Exit do nothing.
    /// </summary>
    public class StateTutoMainNone : State<UiMainTutorial>
    {
        public StateTutoMainNone(UiMainTutorial owner) : base(owner) { }
        public override void Enter()
        {
        }
        public override void Execute()
        {
        }
        public override void Exit()
        {
        }
    }
    /// <summary>
    /// First page of the main topic; it shows on Enter and hides on Exit.
    /// </summary>
    public class StateTutoMain : State<UiMainTutorial>
    {
        public StateTutoMain(UiMainTutorial owner) : base(owner) { }
        public override void Enter()
        {
            Owner.m_TutoMainObj.SetActive(true);
        }
        public override void Execute()
        {
        }
        public override void Exit()
        {
            Owner.m_TutoMainObj.SetActive(false);
        }
    }
    /// <summary>
    /// Second page of the main topic, reached only from Main through PushOk.
    /// </summary>
    public class StateTutoControl : State<UiMainTutorial>
    {
        public StateTutoControl(UiMainTutorial owner) : base(owner) { }
        public override void Enter()
        {
            Owner.m_TutoControlObj.SetActive(true);
        }
        public override void Execute()
        {
        }
        public override void Exit()
        {
            Owner.m_TutoControlObj.SetActive(false);
        }
    }
    /// <summary>
    /// Last page of the main topic; PushOk here saves completion and closes.
    /// </summary>
    public class StateTutoStageObj : State<UiMainTutorial>
    {
        public StateTutoStageObj(UiMainTutorial owner) : base(owner) { }
        public override void Enter()
        {
            Owner.m_TutoStageObj.SetActive(true);
        }
        public override void Execute()
        {
        }
        public override void Exit()
        {
            Owner.m_TutoStageObj.SetActive(false);
        }
    }
    /// <summary>
    /// Single-page topic; PushOk sets m_TutoRescue and closes.
    /// </summary>
    public class StateTutoRescue : State<UiMainTutorial>
    {
        public StateTutoRescue(UiMainTutorial owner) : base(owner) { }
        public override void Enter()
        {
            Owner.m_TutoRescue.SetActive(true);
        }
        public override void Execute()
        {
        }
        public override void Exit()
        {
            Owner.m_TutoRescue.SetActive(false);
        }
    }
    /// <summary>
    /// Single-page topic; PushOk sets m_TutoTreasure and closes.
    /// </summary>
    public class StateTutoTreasure : State<UiMainTutorial>
    {
        public StateTutoTreasure(UiMainTutorial owner) : base(owner) { }
        public override void Enter()
        {
            Owner.m_TutoTreasure.SetActive(true);
        }
        public override void Execute()
        {
        }
        public override void Exit()
        {
            Owner.m_TutoTreasure.SetActive(false);
        }
    }
    #endregion
}
