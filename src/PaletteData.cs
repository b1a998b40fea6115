using UnityEngine;

/// <summary>
/// 星のカラーパレット
/// </summary>
[System.Serializable]
public class PaletteData
{
    /// <summary>
    /// One color set per star. It is serializable so it can be edited in the Inspector.
    /// </summary>
    public Color m_PlayerColor;
    public Color m_GroundColor;
    public Color m_EnemyColor;
}
