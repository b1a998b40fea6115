/*
 * Spins a Transform, using this object's own if none is set. With m_StartOnly it only gets one
 * random Z angle at Start. Otherwise each LateUpdate rotates it by m_RotateValue times
 * SelnobexTime.GetWorldSpeed(), with the direction flipped at random at Start when m_RandomVect is
 * set.
 */
using UnityEngine;

/// <summary>
/// 指定したパラメータで回転する
/// </summary>
public class Rotater : MonoBehaviour
{
    //回すオブジェクト
    [SerializeField]
    private Transform m_RotateTrans;

    [SerializeField]
    private bool m_StartOnly;

    //方向軸をランダムにするか
    [SerializeField]
    private bool m_RandomVect = true;

    //回す量
    [SerializeField]
    private Vector3 m_RotateValue = new Vector3( 0.0f , 0.0f , 0.0f );


    void Start()
    {
        if( !m_RotateTrans )
        {
            m_RotateTrans = GetComponent<Transform>();
        }


        if ( m_StartOnly )
        {
            // Replaces the whole rotation, so any X and Y angles are reset to 0.
            m_RotateTrans.rotation = Quaternion.Euler( 0.0f , 0.0f , Random.Range( 0.0f , 360.0f ) );
        }
        else
        {

            //回転をランダムにする
            if ( m_RandomVect )
            {
                // The int overload excludes the maximum, so this yields 0 or 1, an even chance of
                // reversing.
                if ( Random.Range( 0 , 2 ) == 0 )
                {
                    m_RotateValue *= -1;
                }
            }
        }
    }

    void LateUpdate()
    {
        if ( m_StartOnly )
        {
            return;
        }

        if( !m_RotateTrans )
        {
            Destroy( this );
            return;
        }

        //回転させる
        m_RotateTrans.Rotate( m_RotateValue * SelnobexTime.GetWorldSpeed() );
    }

}
