/*
 * Handles the debug panel buttons. Opening the panel freezes world time and closing it restores
 * time. Other buttons either forward debug requests to the main manager or toggle the
 * m_PlayerMuteki, m_NoWeaponDamage and m_NoDeathEnemy flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class UiMainDebug : MonoBehaviour
{
	[UnityEngine.SerializeField]
	private GameObject	m_MainPanel;
	[UnityEngine.SerializeField]
	private	CanvasGroup	m_DebugButtonCanves;
	[UnityEngine.SerializeField]
	private	GameObject	m_PlayerWeak;

	public void SwitchDebugPanel()
	{
		// Closing always sets the time scale back to exactly 1, whatever scale was set before the
		// panel opened.
		if ( m_MainPanel.activeSelf )
		{
			m_MainPanel.SetActive( false );
			SelnobexTime.SetTimeScale( 1.0f );
		}
		else
		{	
			m_MainPanel.SetActive( true );
			SelnobexTime.SetTimeScale( 0.0f );
		}
	}

	public void SendDebugAddRemain()
	{
		MainManager.I.RcvDebug( MainDebug.AddRemain );
	}
	
	public void SendDebugManyWeapon()
	{
		MainManager.I.RcvDebug( MainDebug.ManyWeapon );
	}

	public void SendDebugScorex100()
	{
		MainManager.I.RcvDebug( MainDebug.Score_x100 );
	}

	public void SendDebugMoneyx100()
	{
		MainManager.I.RcvDebug( MainDebug.Money_x100 );
	}

	
	public void UnVisibleDebugButton()
	{
		// Only the alpha changes; the interactable and raycast settings stay as they were.
		m_DebugButtonCanves.alpha = 0;
	}

	public void PushMuteki()
	{
		MainManager.I.m_PlayerMuteki = !MainManager.I.m_PlayerMuteki;
		// The PlayerWeak object is active only while m_PlayerMuteki is off.
		m_PlayerWeak.SetActive( ! MainManager.I.m_PlayerMuteki );
	}

	public void PushNoWeaponDamage()
	{
		MainManager.I.m_NoWeaponDamage = ! MainManager.I.m_NoWeaponDamage;
	}

	public void PushNoDeathEnemy()
	{
		MainManager.I.m_NoDeathEnemy = ! MainManager.I.m_NoDeathEnemy;
	}
}
