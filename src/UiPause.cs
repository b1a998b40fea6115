/*
 * Singleton pause menu driven by two states. None means the menu is closed, and Wait means it is
 * open and accepting buttons. OpenPause shows the panel at once but enters Wait only after the
 * fade finishes, so the buttons do nothing until then. Resume goes through ClosePanel, which fades
 * back, hides the panel and returns the main flow to Gaming. Replay and quit reset to None and
 * pass control to the main flow.
 */
using UnityEngine;

public class UiPause : StateObjectBase<UiPause, UiPause.State>
{
	public enum State
	{
		None,
		Wait,
	}

	public	static	UiPause	I { get; private set; }

	//	------------------------------------

	[UnityEngine.SerializeField]
	private Transform 	m_MainPanel;
	[UnityEngine.SerializeField]
	private	CanvasGroup	m_DockButtonCanvas;

	//	------------------------------------
	void Awake()
	{
		if( I != null )
		{
			Destroy( gameObject );
			return;
		}
		I = this;
	}

	void Start()
	{
		stateList.Add( new StatePauseNone( this ) );
		stateList.Add( new StatePauseWait( this ) );
		stateMachine = new StateMachine<UiPause>();
		
		//	ドックが使えないとき、ボタンを半透明にして押せなくする
		if ( ! LocalDataMgr.I.m_TutorialData.m_TutoDock )
		{
			m_DockButtonCanvas.alpha = 0.5f;
			m_DockButtonCanvas.interactable = false;
		}
		
		// Starting in None is needed, because OpenPause acts only from that state.
		ChangeState( State.None );
	}

	//	======================================
	public void OpenPause()
	{
		// Only a closed menu can be opened.
		if ( !IsCurrentState( State.None ) ) return;

		SoundMgr.I.PlaySe( SeType.OpenPanel, 1f, 1f, 0f );
		
		m_MainPanel.localScale = Vector3.one;

		MainBinder.I.m_MainUiFade.FadeOut( 0.8f, ()=>
		{
			ChangeState( State.Wait );
		}, 0.5f );
	}

	public void ClosePanel()
	{
		if ( ! IsCurrentState( State.Wait ) ) return;
		
		// Switching to None before the fade makes every button ignore presses while the fade runs.
		ChangeState( State.None );

		MainBinder.I.m_MainUiFade.FadeIn( 0.5f, ()=>
		{
			m_MainPanel.localScale = Vector3.zero;
			MainFlow.I.ChangeState( MainFlow.State.Gaming );
		});
	}


	public void PushResume()
	{
		if ( ! IsCurrentState( State.Wait ) ) return;
		
		SoundMgr.I.PlaySe( SeType.Button_Act, 1f, 1f, 0f );
		
		// ClosePanel checks for Wait again, and that still holds at this point.
		ClosePanel();
	}


	public void PushReplay()
	{
		if ( ! IsCurrentState( State.Wait ) ) return;
		
		SoundMgr.I.PlaySe( SeType.Button_Act, 1f, 1f, 0f );
		
		// Returning to None before the hand-off stops the pause buttons from responding.
		ChangeState( State.None );
		MainFlow.I.RcvRetry();
	}


	public void PushQuit()
	{
		if ( ! IsCurrentState( State.Wait ) ) return;
		
		SoundMgr.I.PlaySe( SeType.Button_Act, 1f, 1f, 0f );
		
		ChangeState( State.None );
		MainFlow.I.RcvQuitMainGame();
	}


	//	Pause
	public class StatePauseNone : State<UiPause>
	{
		public StatePauseNone( UiPause owner ) : base( owner ) {}
		public override void	Enter(){}
		public override void	Execute(){}
		public override void	Exit(){}
	}
	public class StatePauseWait : State<UiPause>
	{
		public StatePauseWait( UiPause owner ) : base( owner ) {}
		public override void	Enter(){}
		public override void	Execute(){}
		public override void	Exit(){}
	}	

}
