/*
 * Sets one button to launch a single drone type and shows that drone's icon. The button works only
 * once, during play or pause, and is dimmed after use.
 */
using UnityEngine;
using UnityEngine.UI;

public class DroneButton : MonoBehaviour
{
	private DRONE_TYPE		m_DroneType;
	[UnityEngine.SerializeField]
	private Image			m_DroneIconImage;	//	ドローンアイコン表示
	[UnityEngine.SerializeField]
	private CanvasGroup		m_ButtonCanvas;
	private	bool			m_Used;
	
	public	void	SetDroneButton( DRONE_TYPE _type )
	{
		m_DroneType = _type;
		m_DroneIconImage.sprite = CommonDefine.LoadDroneSprite( m_DroneType );
		Image buttonImage = GetComponent<Image>();
		// The button's own Image is registered with the stage manager only when the object has
		// one.
		if ( buttonImage )
			StageMgr.I.AddDroneButtonImage( buttonImage );
	}
	

	public	void	PushDroneButton()
	{
		if ( m_Used ) return;
        if ( !MainFlow.I.IsGaming && !MainFlow.I.IsCurrentState( MainFlow.State.Pause) ) return;
		// The button is marked used before SetDrone, so each button triggers at most one drone.
		m_Used = true;
		
		MainManager.I.SetDrone( m_DroneType );

		m_ButtonCanvas.alpha = 0.2f;
	}

}
