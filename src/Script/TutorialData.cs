/*
 * Serializable tutorial-progress flags; GameStart checks m_TutoDock to choose between the tutorial
 * run and the Dock.
 */
using UnityEngine;

/// <summary>
/// チュートリアルデータ
/// </summary>
[System.Serializable]
public class TutorialData 
{
    public bool m_TutoMain = false;
    public bool m_TutoDock = false;
    public bool m_TutoRescue = false;
    public bool m_TutoTreasure = false;

}
