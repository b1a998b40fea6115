/*
 * Invokes m_EventCall once each time the ParticleSystem on this same GameObject starts playing,
 * judged by its time becoming positive. It re-arms when that time goes backwards, as on a loop
 * restart or replay.
 */
using UnityEngine;

/// <summary>
/// 親のパーティクルが再生された初めに呼ばれる
/// </summary>
public class ParticleStartCall : MonoBehaviour
{
    //パーティクル
    private ParticleSystem m_ThisParticle;

    //パーティクル再生開始のイベント
    [SerializeField]
    private UnityEngine.Events.UnityEvent m_EventCall;

    //コールを呼んだかtrue
    private bool m_Called;

    //前回の経過時間
    private float m_PreTime;
    
    void Start()
    {
        m_ThisParticle = GetComponent<ParticleSystem>();
    }

	void Update () 
	{
        if( m_ThisParticle && m_EventCall != null )
        {
            float currentTime = m_ThisParticle.time;
            if ( !m_Called )
            {
                //まだコールが呼ばれていなかったら
                if ( currentTime > 0 )//経過時間が0以上なら再生されたと判断
                {
                    m_EventCall.Invoke();
                    m_Called = true;

                    m_PreTime = currentTime;
                }
            }
            else
            {
                //既に呼ばれたことがあったら
                if( currentTime < m_PreTime )
                {
                    //経過時間が減っていたら逆再生されていると判断
                    m_Called = false;
                }
                m_PreTime = currentTime;
            }
        }
    }
}
