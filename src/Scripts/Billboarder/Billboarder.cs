using UnityEngine;

/// <summary>
/// ビルボーダークラス(Unity - Sample Assets - Effects-ParticleSystems-4_LegacySystems-03_Mobile SFX-BillboardMobileScript参考)
/// 常にカメラに向くべきオブジェクトの回転をロックするクラス
/// </summary>
public class Billboarder : MonoBehaviour
{
    //--------------------------------------パブリック変数
    [SerializeField]
    private Vector3 m_LockRotation = Vector3.zero; //ロック軸を指定

    //--------------------------------------Function
    void Start() { }

    //カメラの後に動いてほしいからLateUpdate
    private void LateUpdate()
    {
        //ロック軸を(0 , 回転 , 0)にすれば常にカメラ目線になる
        transform.rotation = Quaternion.Euler(m_LockRotation);
    }
}
