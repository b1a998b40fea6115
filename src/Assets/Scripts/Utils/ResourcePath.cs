/// <summary>
/// リソースのパス
/// </summary>
public static class ResourcePath
{
    /// <summary>
    /// リソースのパスのタイプ
    /// </summary>
    public enum RESOURCE_TYPE
    {
        /// <summary>
        /// Each member's int value indexes RESOURCE_PATH, so the order here must match that array;
        /// NUM is the count and has no entry.
        /// </summary>
        None ,
        Sample ,
        BgmClip ,
        EnvClip ,
        SeClip ,
        IconWeapon ,
        IconDrone ,

        NUM
    }

    static private string[] RESOURCE_PATH =
    {
        string.Empty ,
        "Prefab/Sample/Sample/" ,
        "Sound/BGM/" ,
        "Sound/ENV/" ,
        "Sound/SE/" ,
        "Texture/Weapon/" ,
        "Texture/Drone/" ,
    };

    static public string GetPath( RESOURCE_TYPE _type )
    { 
        // None yields an empty string, and NUM falls past the array's end and throws.
        return RESOURCE_PATH[(int) _type];
    }
}
