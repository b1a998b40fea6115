/*
 * At Start, moves each target Transform to a random local position. The axes switched on by
 * m_RandomX, m_RandomY and m_RandomZ get a float drawn between the matching components of m_MinPos
 * and m_MaxPos, and the other axes keep their current local values.
 */
using UnityEngine;

/// <summary>
/// レンジで指定した座標からランダムで開始する
/// </summary>
public class RandomStartPos : MonoBehaviour
{
    [SerializeField]
    private Transform[] m_RandomTarget;

    [SerializeField]
    private bool m_RandomX;

    [SerializeField]
    private bool m_RandomY;

    [SerializeField]
    private bool m_RandomZ;

    [SerializeField]
    private Vector3 m_MinPos = Vector3.zero;

    [SerializeField]
    private Vector3 m_MaxPos = Vector3.zero;

    void Start()
    {
        for ( int i = 0; i < m_RandomTarget.Length; i++ )
        {
            // Example: with only m_RandomX set and an x range of -2 to 2, a target at (5, 1, 0)
            // ends at (r, 1, 0) with r between -2 and 2.
            float createX = m_RandomTarget[i].localPosition.x;
            float createY = m_RandomTarget[i].localPosition.y;
            float createZ = m_RandomTarget[i].localPosition.z;

            if ( m_RandomX )
            {
                //ランダムX
                createX = Random.Range( m_MinPos.x, m_MaxPos.x );
            }

            if ( m_RandomY )
            {
                //ランダムY
                createY = Random.Range( m_MinPos.y, m_MaxPos.y );
            }

            if ( m_RandomZ )
            {
                //ランダムZ
                createZ = Random.Range( m_MinPos.z, m_MaxPos.z );
            }

            //座標設定
            m_RandomTarget[i].localPosition = new Vector3( createX, createY, createZ );
        }
    }
	

	void Update ()
	{
	
	}
}
