/*
 * Reports a player miss to MainManager on trigger contact with an object tagged EnemyWeapon. All
 * other tags are ignored.
 */
using UnityEngine;
/// <summary>
/// 酔いどれエミとアピ リファクタリング
/// プレイヤーの弱点
/// ちょっと当たると終わり
/// </summary>
public class PlayerWeak : MonoBehaviour
{
    #region Unity engineイベント群
    void OnTriggerEnter2D(Collider2D _coll)
    {
        if(_coll.gameObject.CompareTag("EnemyWeapon"))
        {
            MainManager.I.RcvPlayerMiss();
        }
    }
    #endregion
}
