/*
 * Serializable inspector data for an unlocked weapon: its type, icon, list texts and multi-line
 * detail texts.
 */
using UnityEngine;

[System.Serializable]
public class UnlockTexts
{
    /// <summary>解放武器の武器種類</summary>
    public WEAPON_TYPE _type;

    /// <summary>解放武器の武器アイコン</summary>
    public Sprite m_Icon;

    /// <summary>解放武器のリストに使われるテキスト</summary>
    public string[] m_Unlock;

    /// <summary>解放武器の詳細テキスト</summary>
    [Multiline]
    public string[] m_Detail;
}
