/*
 * Pulses this object's scale with the music. Every frame the scale is the one captured at Start
 * plus SoundMgr's visualizer level times m_SizeRate on all axes: base 1, level 0.3 and rate 2 give
 * 1.6.
 */
using UnityEngine;

public class RythmReciever : MonoBehaviour
{
    /// <summary>
    /// 回転させるトラン
    /// </summary>
    Transform m_Transf;
    /// <summary>
    /// 大きさ
    /// </summary>
    Vector3 m_BaseSize = Vector3.one;

    /// <summary>
    /// スタートでTransform初期化します
    /// </summary>
    void Start()
    {
        m_Transf = this.transform;

        m_BaseSize = m_Transf.localScale;

    }

    [SerializeField]
    float m_SizeRate = 1;
    void Update()
    {
        //VisiualizeSizeを使って音に合わせて大きさを変える
        float size = SoundMgr.I.VisiualizeSize * m_SizeRate;

        m_Transf.localScale = m_BaseSize + Vector3.one*size;
    }
}
