/*
 * Bomb blast hitbox that damages any enemy it touches through the EnemyWeak tag. It finds the
 * enemy's EnemyCommonParam on the collider or its nearest ancestor that has one. Bosses lose a
 * tenth of their maximum HP per hit. Other enemies take MainManager's bomb damage and show a hit
 * effect unless Damage plays its own event.
 */
using UnityEngine;

/// <summary>
/// 酔いどれエミとアピ リファクタリング
/// 
/// プレイヤーのボム攻撃判定
/// </summary>
public class PlayerAttackCollBomb : MonoBehaviour
{
    #region Unity engine イベント群
    void OnTriggerEnter2D(Collider2D _coll)
    {

        if (_coll.gameObject.CompareTag("EnemyWeak"))
        {
            EnemyCommonParam enemy_param = _coll.GetComponent<EnemyCommonParam>();//一旦自分に貼られてないかみてみる。

            Transform parent_tran = _coll.transform;

            //まず自分がもってないかみてみる
            while (enemy_param == null)
            {
                //親にEnemyCommonParamが入ってないかを再帰的に確認する
                parent_tran = parent_tran.transform.parent;

                //親がいなくなったら
                if (parent_tran == null)
                {
                    //ボスとか特殊イベントで攻撃が当たったのを無理矢理判定するとここに来る。
                    return;
                }

                enemy_param = parent_tran.GetComponent<EnemyCommonParam>();

            }


            if (enemy_param != null)
            {
                if (CommonDefine.IsBoss(enemy_param.MyEnmeyNo))
                {
                    // This is integer division: a boss with 1234 max HP takes 123 per hit, and a
                    // boss below 10 max HP takes 0.
                    int bomb_dmg = (enemy_param.m_MaxHp / 10);
                    enemy_param.Damage(bomb_dmg);
                }
                else
                {
                    bool is_damage_event = enemy_param.Damage(MainManager.I.GetBombDamage());

                    //ダメージを与えてイベント再生しないなら
                    if (!is_damage_event)
                    {
                        //エフェクト再生
                        EffectMgr.I.PlayEffect(MAIN_EFFECT.HitSingleShot, this.transform.position, this.transform.rotation.eulerAngles.z);
                    }
                }

            }


        }
    }
    #endregion
}
