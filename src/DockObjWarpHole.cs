/*
 * Entering the trigger sets Main mode with the inspector-chosen difficulty, then departs through
 * DockFlow.
 */
using UnityEngine;

public class DockObjWarpHole : MonoBehaviour
{
    [SerializeField] private DIFFICULTY m_Difficulty = DIFFICULTY.StarFighter;

    private void OnTriggerEnter2D(Collider2D _coll)
    {
        GameArchive.I.SetMode(MODE.Main);
        GameArchive.I.SetDifficulty(m_Difficulty);
        DockFlow.I.RcvGoOut();
    }

}
