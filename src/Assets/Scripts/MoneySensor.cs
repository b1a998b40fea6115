/*
 * Any trigger contact hides the touched object and credits money of its x scale times ten,
 * truncated: 0.35 gives 3.
 */
using UnityEngine;
/// <summary>
/// 酔いどれエミとアピ リファクタリング

/// </summary>
public class MoneySensor : MonoBehaviour
{
    #region Unity engineイベント群
    void OnTriggerEnter2D(Collider2D _coll)
    {    
        int money_count = (int)(_coll.transform.localScale.x*10);

        _coll.gameObject.SetActive(false);
        MainManager.I.GetMoney(money_count);
    }
    #endregion

}
