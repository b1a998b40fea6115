/*
 * Moves a weapon bullet along its local up axis in each LateUpdate. Bouncy shots reflect off the
 * stage bounds, gain speed on each bounce and disappear after their allowed ricochets. Every other
 * type is deactivated once it gets too far from the player. ReflectWall lets other code turn the
 * bullet off a wall by the wall's normal.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField]
    private WEAPON_TYPE m_Type;
    [SerializeField]
    private Transform m_Transf;

    private float m_MoveSpeed = 0;
    /// <summary>
    /// Counts down on each edge bounce; the bullet is removed once the count goes below zero.
    /// </summary>
    private int m_RicochetCount = 2;      // 跳弾できる残り回数

    /// <summary>
    /// Start runs once, after the first OnEnable, so non-bouncy types get their speed only here.
    /// </summary>
    void Start ()
    {
        // 移動速度設定
        m_MoveSpeed = MainManager.I.GetWeaponsBulletMoveSpeed(m_Type);
    }
	
	void OnEnable()
	{
        // Bouncy shots reset speed and ricochet count on every enable, which undoes the per-bounce
        // speed gains. The count is the returned value truncated to an integer.
        if (m_Type == WEAPON_TYPE.BouncyShot)
        {
            m_MoveSpeed = MainManager.I.GetWeaponsBulletMoveSpeed(m_Type);
            m_RicochetCount = (int)MainManager.I.GetValue02(WEAPON_TYPE.BouncyShot);
        }
    }

    void LateUpdate ()
    {
        // Velocity is local up scaled by speed, and world speed scales the step taken this frame.
        Vector3 vect = m_Transf.rotation * new Vector3(0, m_MoveSpeed, 0);
        m_Transf.position += vect * SelnobexTime.GetWorldSpeed();

        if (m_Type == WEAPON_TYPE.BouncyShot)
        {
            // 画面端を超えたら反射

            // 右に行ってるとき
            if(vect.x > 0)
            {
                // Only the edge being approached is tested, and the method returns after one
                // reflection, so a corner is handled over two frames.
                if(this.m_Transf.position.x > StageMgr.I.StageMaxPos.x)
                {
                    AddMoveSpeedBouncy();
                    vect.x *= -1;
                    // FromToRotation turns local up onto the mirrored velocity; e.g. (3,4) beyond
                    // the right edge becomes (-3,4).
                    this.transform.rotation = Quaternion.FromToRotation(Vector3.up, vect);
                    return;
                }
            }

            // 左に行ってるとき
            if (vect.x < 0)
            {
                if (this.m_Transf.position.x < StageMgr.I.StageMinPos.x)
                {
                    AddMoveSpeedBouncy();
                    vect.x *= -1;
                    this.transform.rotation = Quaternion.FromToRotation(Vector3.up, vect);
                    return;
                }
            }

            // 上に行ってるとき
            if (vect.y > 0)
            {
                if (this.m_Transf.position.y > StageMgr.I.StageMaxPos.y)
                {
                    AddMoveSpeedBouncy();
                    vect.y *= -1;
                    this.transform.rotation = Quaternion.FromToRotation(Vector3.up, vect);
                    return;
                }
            }

            // 下に行ってるとき
            if (vect.y < 0)
            {
                if (this.m_Transf.position.y < StageMgr.I.StageMinPos.y)
                {
                    AddMoveSpeedBouncy();
                    vect.y *= -1;
                    this.transform.rotation = Quaternion.FromToRotation(Vector3.up, vect);
                    return;
                }
            }
        }
        else
        {
            // 画面端を超えたら削除
            float dis = Vector2.Distance(m_Transf.position, PlayerControler.I.GetPlayerTransf.position);
            // Distance is measured from the player rather than the stage bounds.
            if (dis > CommonDefine.BULLET_KILL_DISTANCE)
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 壁反射
    /// </summary>
    /// <param name="_wallNormal"></param>
    public void ReflectWall(Vector3 _wallNormal)
    {
        // Reflects the current velocity about the given normal without changing speed or ricochet
        // count: moving (0,s) against normal (0,-1) gives (0,-s).
        Vector3 vect = m_Transf.rotation * new Vector3(0, m_MoveSpeed, 0);
        Vector3 reflection = Vector3.Reflect(vect, _wallNormal);
        this.transform.rotation = Quaternion.FromToRotation(Vector3.up, reflection);
    }

    /// <summary>
    /// 跳弾の速度アップ
    /// </summary>
    private void AddMoveSpeedBouncy()
    {
        // With a count of 2, the first two bounces add 5 speed each, and the third plays the hit
        // effect and deactivates the bullet.
        m_RicochetCount--;
        if(m_RicochetCount < 0)
        {
            EffectMgr.I.PlayEffect(MAIN_EFFECT.HitSingleShot, m_Transf.position, m_Transf.rotation.eulerAngles.z);
            this.gameObject.SetActive(false);
            return;
        }

        m_MoveSpeed += 5.0f;
    }
}
