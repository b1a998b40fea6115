/*
 * At Start, sends each listed Transform back and forth forever between the two X positions in
 * m_TargetX. Each object keeps its starting Y and has Z set to 0, and the motion uses DOTween path
 * tweens of 10 seconds at linear speed.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 線間を無限に往復させるスクリプト
/// </summary>
public class MoveSideLoop : MonoBehaviour
{
    //左右に移動するTransform
    [SerializeField]
    private Transform[] m_MoveObjs;

    //行き先
    [SerializeField]
    private float[] m_TargetX;
 

	void Start ()
    {
        if( m_MoveObjs == null || m_TargetX == null )
        {
            return;
        }

        for ( int i = 0; i < m_MoveObjs.Length; i++ )
        {
            //二つ毎に行き先を逆にして往復するようにしとく
            if ( ( i + 2 ) % 2 == 0 )
            {
                m_MoveObjs[i].DOPath( new Vector3[] { new Vector3( m_TargetX[0],m_MoveObjs[i].position.y, 0.0f ),
                                                     new Vector3( m_TargetX[1], m_MoveObjs[i].position.y, 0.0f ) }, 10.0f ).SetEase( Ease.Linear ).SetLoops( -1 );
            }
            else
            {
                m_MoveObjs[i].DOPath( new Vector3[] { new Vector3( m_TargetX[1], m_MoveObjs[i].position.y, 0.0f ),
                                                     new Vector3( m_TargetX[0], m_MoveObjs[i].position.y, 0.0f ) }, 10.0f ).SetEase( Ease.Linear ).SetLoops( -1 );
            }
        }
	}

	// Update is called once per frame
	void Update ()
    {
		
	}
}
