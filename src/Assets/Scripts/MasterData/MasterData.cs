/*
 * Scene singleton that holds weapon parameters set in the Inspector. GetWeaponParam uses the
 * WEAPON_TYPE's integer value as the list index, so the list order must follow the enum order.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// マスターデータ
/// </summary>
public class MasterData : MonoBehaviour
{
    //武器のパラメーター
    [SerializeField]
    private List<WeaponParam> m_WeaponParam;

    //プロパティ
    public static MasterData I
    {
        get; private set;
    }

    void Awake()
    {
        //二重起動なら消す
        if ( I != null )
        {
            // Only this component is destroyed; the first instance stays in I.
            Destroy( this );
            return;
        }

        I = this;
    }

    public WeaponParam GetWeaponParam( WEAPON_TYPE _type )
    {
        int typeIndex = ( int )_type;
        if ( typeIndex >= m_WeaponParam.Count )
        {
            return null;
        }

        return m_WeaponParam[typeIndex];
    }
}
