/*
 * Sizes a hinged spike by GetValue02 and moves it under a shared parent, so it moves on its own.
 * Its visibility and lifetime follow this object's enable and destroy events.
 */
using UnityEngine;
using DG.Tweening;

#region Description 棘
public class WeaponSpike : MonoBehaviour
{
    [SerializeField] GameObject m_SpikeChild;
    float m_BaseMass;
    [SerializeField] Rigidbody2D m_SpikeRigid;
    Vector3 m_BaseSize = Vector3.zero;

    void Start()
    {
        if (m_BaseSize == Vector3.zero) {
            m_BaseSize = m_SpikeRigid.transform.localScale;
            m_BaseMass = m_SpikeRigid.mass;
        }

        // フィールドパラメータ取得
        float _value = MainManager.I.GetValue02(WEAPON_TYPE.Spike);

        // スパイクのサイズと重さ
        m_SpikeRigid.transform.localScale = m_BaseSize * _value;
        m_SpikeRigid.mass = m_BaseMass / _value;

        // 接続位置
       var _hinge =  m_SpikeRigid.GetComponent<HingeJoint2D>();
        if (_hinge) {
            Vector2 _vec = _hinge.anchor;
            // The anchor is in the spike's local space, which is now scaled, so dividing its Y
            // keeps the pivot's world position.
            _vec.y /= _value;
            _hinge.anchor = _vec;
        }

        // ペアレント外す
        m_SpikeChild.transform.parent = MainBinder.I.m_SpikeParentTranf;
    }

    void OnDisable()
    {

    }

    // 再起動で呼ばれる
    void OnEnable()
    {
        // ポジション合わせる
        m_SpikeChild.transform.position = transform.position;
        // 有効化
        m_SpikeChild.SetActive(true);
    }

    // ステージ終了時に呼ばれる
    void OnDestroy()
    {
        // スパイク消滅
        Destroy(m_SpikeChild);
    }
}
#endregion
