/*
 * Trigger handler for a player weapon hitbox whose behaviour depends on its WEAPON_TYPE. Hits on a
 * Wall stop only the shot types. Hits on a StageObj let the heavy types wear down the object's HP
 * and break it, while the shot types disappear. Hits on EnemyWeak search upward through the
 * parents for an EnemyCommonParam and pass it to SendDamage. Damage values come from MainManager
 * per weapon type. Whether the hitbox is turned off after an enemy hit depends on the IsPanetrate
 * flag in MasterData, plus a random pass-through chance for SingleShot.
 */
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 酔いどれエミとアピ リファクタリング
/// 
/// プレイヤーの攻撃判定
/// </summary>
public class PlayerAttackColl : MonoBehaviour
{
    /// <summary>
    /// タイプ
    /// エフェクト変えたいだけ
    /// </summary>
    [SerializeField]
    WEAPON_TYPE m_Type;

    #region Unity engine イベント 群

    void OnTriggerEnter2D(Collider2D _coll)
    {
        if(_coll.gameObject.CompareTag("Wall"))
        {
            // Only SingleShot and DubbleShot stop at walls. Every other type ignores walls here.
            if(m_Type == WEAPON_TYPE.SingleShot || m_Type == WEAPON_TYPE.DubbleShot)
            {
                //エフェクト再生
                EffectMgr.I.PlayEffect(MAIN_EFFECT.HitSingleShot, this.transform.position, this.transform.rotation.eulerAngles.z);
                this.gameObject.SetActive(false);
            }
        }
        else if(_coll.gameObject.CompareTag("StageObj"))
        {
            // Only these four types damage stage objects. The shot types fall through to the check
            // below and vanish on contact without dealing damage.
            if (m_Type == WEAPON_TYPE.Mine ||m_Type == WEAPON_TYPE.ShotGun || m_Type == WEAPON_TYPE.Spike || m_Type == WEAPON_TYPE.Missile )
            {
                //対象の床オブジェクトの衝突判定からStageObjスクリプトを取得してみる。
                StageObj stage_obj = _coll.GetComponent<StageObj>();
                
                //nullじゃなければ orz
                if (stage_obj != null)
                {
                    //耐久力を減らす
                    stage_obj.m_Hp -= MainManager.I.GetWeaponsDamage(m_Type);

                    //壊れる
                    if (stage_obj.m_Hp <= 0)
                    {
                        // Effect choice: asteroids get their own effect, then walls of MostHard
                        // durability get the big break effect, and every other wall gets the
                        // normal one.
                        if (stage_obj.m_IsAsteroid)
                        {
                            //壊れるエフェクト
                            EffectMgr.I.PlayEffect(MAIN_EFFECT.BreakAsteroid, _coll.transform.position);
                        }
                        else
                        {
                            if (stage_obj.m_Durability == WALL_DURABILITY.MostHard)
                            {
                                //壊れるエフェクト
                                EffectMgr.I.PlayEffect(MAIN_EFFECT.BreakStageEffectBig, _coll.transform.position);
                            }
                            else
                            {
                                //壊れるエフェクト
                                EffectMgr.I.PlayEffect(MAIN_EFFECT.BreakStageEffect, _coll.transform.position);
                            }

                        }

                        // The stage object is hidden, not destroyed, once its HP reaches zero or
                        // below. For example, HP 3 hit for 5 leaves -2 and breaks.
                        stage_obj.gameObject.SetActive(false);
                    }
                }
            }

            // BouncyShot is removed by stage objects but not by walls. SingleShot and DubbleShot
            // are removed by both.
            if(m_Type == WEAPON_TYPE.SingleShot || m_Type == WEAPON_TYPE.DubbleShot || m_Type == WEAPON_TYPE.BouncyShot)
            {
                //エフェクト再生
                EffectMgr.I.PlayEffect(MAIN_EFFECT.HitSingleShot, this.transform.position, this.transform.rotation.eulerAngles.z);
                this.gameObject.SetActive(false);
            }

        }
        else if(_coll.gameObject.CompareTag("EnemyWeak"))
        {
            GetEnemyParamAndDamage(_coll);
        }
    }
    #endregion

    /// <summary>
    /// 敵が持つパラメータクラスを取得して敵にダメージを与える
    /// </summary>
    /// <param name="_coll"></param>
    public void GetEnemyParamAndDamage(Collider2D _coll)
    {
        // The hit collider may be a child part of the enemy. The search starts on the collider
        // itself and climbs one parent per loop until it finds the component or passes the root.
        EnemyCommonParam enemy_param = _coll.GetComponent<EnemyCommonParam>();//一旦自分に貼られてないかみてみる。

        Transform parent_tran = _coll.transform;

        //まず自分がもってないかみてみる
        while(enemy_param == null)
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

        //ダメージを与える
        SendDamage(enemy_param);
    }

    /// <summary>
    /// ダメージを与える
    /// </summary>
    /// <param name="_param"></param>
    public void SendDamage(EnemyCommonParam _param)
    { 
        if(_param != null)
        {
            // Damage returns true when it plays its own damage event. The hit effect is played
            // only when it returns false.
            bool is_damage_event = _param.Damage(MainManager.I.GetWeaponsDamage(m_Type));

            //ダメージを与えてイベント再生しないなら
            if(!is_damage_event)
            {
                //エフェクト再生
                EffectMgr.I.PlayEffect(MAIN_EFFECT.HitSingleShot, this.transform.position, this.transform.rotation.eulerAngles.z);
            }
        }

        // This runs even when _param is null. If no weapon data exists for this type, the hitbox
        // stays active.
        WeaponParam weapon_param = MasterData.I.GetWeaponParam(m_Type);
        if(weapon_param == null) { return; }

        //弾を消す
        //ペネトレートでなければ
        if (!weapon_param.IsPanetrate)
        {
            // Random.Range(0, 100) yields 0 to 99, so a rate of 30 would let 30 in 100 hits keep
            // the bullet alive after dealing damage.
            if (m_Type == WEAPON_TYPE.SingleShot)
            {
                //ペネトレートレベル１
                if (MainManager.I.m_SinglePenetrate)
                {
                    //0～99の数字を取得し、貫通率未満なら

                    if (Random.Range(0, 100) < CommonDefine.SINGLE_PENETRATE_RATE)
                    {
                        //弾消さない
                        //敵もすり抜ける攻撃判定設定はちょっとコストかかりそうだからダメージだけ。
                        return;
                    }
                    
                }                
            }
             // Non-penetrating weapons end here: the hitbox object is deactivated, not destroyed.
             this.gameObject.SetActive(false);   
        }
    }
}
