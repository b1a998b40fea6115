/*
 * Any 2D trigger entering this collider notifies DockFlow.I.RcvRandomSupport.
 */
using UnityEngine;

public class RandomSupportObj : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D _coll)
    {
        DockFlow.I.RcvRandomSupport();
    }
}
