/*
 * Forwards touch callbacks to the player controller, picking PlayerControlerDock when IsDockScene
 * is set and PlayerControler otherwise. A left-side instance drives movement and its release, and
 * a right-side instance drives rotation from m_MoveX and m_MoveY.
 */
using UnityEngine;

/////////////////////////////
//
//タッチ入力クラス
//
/////////////////////////////
public class TouchController : SelnobexTouchControllerBase
{
	[SerializeField]
	private SIDE m_TouchSide;

	[SerializeField]
	private bool IsDockScene;

    public override void OnTouchOff()
    {
		// Releasing a touch on the right side does nothing.
		if( m_TouchSide == SIDE.LEFT )
		{
			if( IsDockScene )
			{
				PlayerControlerDock.I.RcvMoveRelease();
			}
			else
			{
				PlayerControler.I.RcvMoveRelease();
			}

		}
		else
		{
		}

    
    }

    public override void OnMove()
    {
		if( m_TouchSide == SIDE.LEFT )
		{
			if( IsDockScene )
			{
				PlayerControlerDock.I.RcvMove( m_MoveX, m_MoveY );
			}
			else
			{
	            PlayerControler.I.RcvMove( m_MoveX, m_MoveY );
			}

		}
		else
		{
			if( IsDockScene )
			{
				PlayerControlerDock.I.RcvRotate( m_MoveX, m_MoveY );
			}
			else
			{
				PlayerControler.I.RcvRotate( m_MoveX, m_MoveY );
			}

		}

    }

    


}
