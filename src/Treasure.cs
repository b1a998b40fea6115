/*
 * Spins a treasure pickup and attaches a green sensor marker to it. The first trigger contact from
 * anything but the player's weak point disables it. That contact also spawns an enemy group, adds
 * score, plays a sound and writes a log line. The treasure then squashes away, scatters 25 money
 * drops, and destroys the marker and itself.
 */
using System;
using UnityEngine;
using DG.Tweening;
public class Treasure : MonoBehaviour
{
	[UnityEngine.SerializeField]
	private float		m_RotateSpeed = 10f;

	//	------------------------

	private		Transform		m_Transf;
	private		Collider2D		m_Coll;
	private		GameObject		m_WeaponSensor;

	void Start()
	{
		m_Transf = transform;
		m_Coll = this.GetComponent<Collider2D>();

		m_WeaponSensor = Instantiate(MainBinder.I.m_WeaponSensorPrefab, MainBinder.I.m_VoyageSensorTransf, false);
		var weaponSensor = m_WeaponSensor.GetComponent<WeaponSensorEffect>();
		weaponSensor.SetSensor(this.transform, Color.green, 120f);
	}

	void Update()
	{
		// The spin stops once a pickup has disabled the collider.
		if ( m_Coll.enabled )
		{
			transform.Rotate( new Vector3( 0f, 10f, 0f ) * m_RotateSpeed * SelnobexTime.GetWorldSpeed() );
		}
	}
	
	
	void OnTriggerEnter2D( Collider2D _coll )
	{
		if ( _coll.name == "PlayerWeak" ) return;	//	プレイヤーの弱点はスルーする 
		
		// Turning the collider off first stops a second pickup and also stops the spin in Update.
		m_Coll.enabled = false;
		
		transform.localRotation = Quaternion.Euler( 0f, 0f, 0f );
		
		//	エネミー spawn
		StageMgr.I.SpawnVoyageEnemyGroup();
		
		//	ログ
		MainManager.I.DirectAddMainScore(CommonDefine.VOYAGE_TREASURE_SCORE);
		SoundMgr.I.PlaySe( SeType.Rescue, 1, 1, 0 );
		UiMainPlayerLog.I.SetLog( "Find Treasure!\n" + "SCORE +" + CommonDefine.VOYAGE_TREASURE_SCORE, 3.0f );

		//	アニメ
		m_Transf.DOScaleX(0.0f, 0.3f).SetEase( Ease.InBack );
		m_Transf.DOScaleY(10f, 0.3f).SetEase( Ease.InBack ).OnComplete(()=>
		{
			//	disappear
			{
				for ( int i = 0; i < 25; i ++ )
				{
					// Each drop lands at a random offset of up to 10 units on each axis from the
					// treasure.
					var rand = new Vector2( ( m_Transf.position.x + UnityEngine.Random.Range(-10f, 10f ) ), m_Transf.position.y + UnityEngine.Random.Range(-10f, 10f )	);

					// The treasure reward is split evenly over the 25 drops.
					MainManager.I.SpawnMoney(EnemyNo.None, rand, CommonDefine.VOYAGE_TREASURE_REWARD / 25);
				}
                // The marker sits under a separate parent, so it has to be destroyed on its own.
                if (m_WeaponSensor){ Destroy( m_WeaponSensor ); }
                Destroy( this.gameObject );
			}
		});

		return;
	}
}
