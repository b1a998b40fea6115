/*
 * Holds inspector-assigned BGM and SE tables in a singleton reached through I. Later instances
 * destroy themselves, and unlike GameArchive it does not call DontDestroyOnLoad. Both GetData
 * overloads use the enum value as an array index.
 */
using UnityEngine;


/// <summary>
/// サウンドマスター
/// </summary>
public class SoundMaster : MonoBehaviour
{
    public static SoundMaster I { get; private set; }


    //----フィールド----

    //BGMの全データ
    [SerializeField]
    private BgmData[] m_BgmData;

    //SEの全データ
    [SerializeField]
    private SeData[] m_SeData;

    void Awake()
    {
        // 重複したインスタンスを対処
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }


    /// <summary>
    /// BGMのデータを取得
    /// インスペクターに未登録の場合は０を返す
    /// </summary>
    public BgmData GetData(BgmType _type)
    {
        // Values past the end fall back to entry 0; for example, with 5 entries, type 7 returns
        // element 0. Negative values are not caught, and an empty array throws.
        if ((int)_type >= m_BgmData.Length)
        {
            return m_BgmData[0];
        }
        else
        {
            return m_BgmData[(int)_type];
        }
    }


    /// <summary>
    /// SEのデータを取得
    /// インスペクターに未登録の場合は０を返す
    /// </summary>
    public SeData GetData(SeType _type)
    {
        if ((int)_type >= m_SeData.Length)
        {
            return m_SeData[0];
        }
        else
        {
            return m_SeData[(int)_type];
        }
    }



}
