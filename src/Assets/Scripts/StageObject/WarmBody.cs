/*
 * Reports a player miss to MainManager whenever this object's particles collide with an object
 * tagged Player.
 */
using UnityEngine;
using DG.Tweening;

#region Description 誘導弾
public class WarmBody : MonoBehaviour
{
    void OnParticleCollision(GameObject _coll)
    {
        if (_coll.gameObject.CompareTag("Player")) {
            MainManager.I.RcvPlayerMiss();
        }
    }
}
#endregion
