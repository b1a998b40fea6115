/*
 * Fires an inspector-configured UnityEvent whenever a 2D collider whose GameObject carries the
 * configured tag enters this object's trigger.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Unity sends OnTriggerEnter2D only when one of the two colliders is a trigger and at least one of
/// the bodies has a Rigidbody2D.
/// </summary>
public class EnemySensor : MonoBehaviour {

    //--------------------------------------インスペクタ公開スクリプト
    [SerializeField]
    private UnityEvent m_OnTriggerEvent = null;// 当たった時に呼ぶイベント

    //--------------------------------------ローカル変数
    [SerializeField]                                // 感知をするタグ
    private string m_SensorTargetTag = string.Empty;// イベントを発生するタグ

    //--------------------------------------Function

    // 初期化関数
    private void Start () {
	}
	
	//--------------------------------------

    // 当たり判定
    void OnTriggerEnter2D(Collider2D _coll)
    {
        // 当たったオブジェクトのタグが合えば
        if (_coll.gameObject.CompareTag(m_SensorTargetTag))
        {
            // ユニティイベントを実行
            m_OnTriggerEvent.Invoke();
        }
    }
}
