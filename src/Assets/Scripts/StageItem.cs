/*
 * Drifts a stage object diagonally inside the stage bounds and counts down its hit points on
 * trigger contacts. SetItem must run first: it sets hp, colour, a random diagonal direction and
 * the shared HUD text, and in voyage mode spawns a sensor marker. Each hit refreshes that text and
 * plays effects; at zero hp the sprite and collider are switched off and the voyage sensor is
 * removed.
 */
using UnityEngine;
using DG.Tweening;

public class StageItem : MonoBehaviour
{
    [SerializeField] Transform m_Transf = null;
    [SerializeField] Transform m_SpriteTransf = null;
    [SerializeField] SpriteRenderer m_SpriteR = null;
    [SerializeField] Collider2D m_Coll = null;

    GameObject m_WeaponSensor = null;
    /// <summary>
    /// Default only; SetItem overwrites it.
    /// </summary>
    int m_Hp = 10;
    Vector2 m_MoveVect = Vector2.zero;
    [SerializeField] float m_MoveSpeed = 3.0f;

    public void SetItem( int _hp )
    {
        m_SpriteR.color = StageMgr.I.GetCurrentStageData.m_PlayerColor;
        MainBinder.I.m_StageItemFollowText.SetTarget( m_Transf );
        MainBinder.I.m_StageItemText.color = Color.clear;
        m_Hp = _hp;

        // MoveVect
        int _x = Random.Range( 0, 2 );
        int _y = Random.Range( 0, 2 );
        if( _x == 0 ){ _x = -1; }
        if( _y == 0 ){ _y = -1; } 
        m_MoveVect = new Vector3( _x, _y, 0.0f );
        if( GameArchive.I.IsModeVoyage )
        {
            m_WeaponSensor = Object.Instantiate( MainBinder.I.m_WeaponSensorPrefab, MainBinder.I.m_VoyageSensorTransf, false );
            
            WeaponSensorEffect _ws = m_WeaponSensor.GetComponent<WeaponSensorEffect>();
            _ws.SetSensor( this.transform, Color.cyan, 0.0f );
        }
    }

    void OnTriggerEnter2D( Collider2D _coll )
    {
        // Once hp reaches zero, further contacts do nothing.
        if( m_Hp <= 0 )
        {
            return;
        }

        --m_Hp;
        if( m_Hp <= 0 )
        {
            MainBinder.I.m_StageItemFollowText.SetTarget( null );

            MainManager.I.ActivateStageItemEffect( m_SpriteTransf.position );
            m_SpriteTransf.gameObject.SetActive( false );
            m_Coll.enabled = false;

            if( GameArchive.I.IsModeVoyage )
            {
                StageMgr.I.m_VoyageStageItemIsEnable = false;
                if( m_WeaponSensor )
                {
                    Object.Destroy( m_WeaponSensor );
                }
            }
        }
        else
        {
            MainBinder.I.m_StageItemText.text = m_Hp.ToString();
            // Stops the running fade first, so each hit restarts the fade from full white instead
            // of stacking tweens.
            MainBinder.I.m_StageItemText.DOKill(false);
            MainBinder.I.m_StageItemText.color = Color.white;
            MainBinder.I.m_StageItemText.DOFade(0.0f, 1.0f);

            Color _color = Color.Lerp( Color.gray, Color.black, Random.Range( 0.0f, 1.0f ) );
            EffectMgr.I.DeathEnemyCircle( _color, m_Transf.position, Random.Range(1.0f, 3.0f) );

            SoundMgr.I.PlaySe( SeType.HitStageItem, 1.0f, 1.0f, 0.0f );

            // Snaps the sprite to 0.7 scale and tweens back to 1 over 0.2 s, a short hit pulse.
            m_SpriteTransf.localScale = Vector3.one * 0.7f;
            m_SpriteTransf.DOScale( 1.0f, 0.2f );
        }
    }

    void Update()
    {
        // The step is applied per frame without deltaTime, scaled only by m_MoveSpeed and the
        // world speed factor.
        Vector3 _v = m_MoveVect * m_MoveSpeed * SelnobexTime.GetWorldSpeed();
        m_Transf.Translate( _v );

        if( m_MoveVect.x > 0.0f )
        {
            if( m_Transf.position.x > StageMgr.I.StageMaxPos.x )
            {
                m_MoveVect.x = -1.0f;
                // Returning here flips at most one axis per frame; in a corner the other axis
                // flips next frame.
                return;
            }
        }

        if( m_MoveVect.x < 0.0f )
        {
            if( m_Transf.position.x < StageMgr.I.StageMinPos.x )
            {
                m_MoveVect.x = 1.0f;
                return;
            }
        }

        if( m_MoveVect.y > 0.0f )
        {
            if( m_Transf.position.y > StageMgr.I.StageMaxPos.y )
            {
                m_MoveVect.y = -1.0f;
                return;
            }
        }

        if( m_MoveVect.y < 0.0f )
        {
            if( m_Transf.position.y < StageMgr.I.StageMinPos.y )
            {
                m_MoveVect.y = 1.0f;
                return;
            }
        }
    }
}
