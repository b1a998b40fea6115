/*
 * Launches an asteroid toward the player's position at spawn with a random speed and spin, and
 * deactivates it once it drifts too far from the player.
 */
using UnityEngine;

public class AsteroidMove : MonoBehaviour
{
    [SerializeField]
    private float m_MoveSpeed = 5.0f;
    [SerializeField]
    private float m_RotateSpeed = 5.0f;
    [SerializeField]
    private Rigidbody2D m_Rigid;

    private float m_Rota = 0;

	void Start ()
    {
        m_Rota = UnityEngine.Random.Range(-1.0f, 1.0f);

        Vector2 vect = MainBinder.I.m_PlayerTransf.position - transform.position;
        vect = vect.normalized;

        // The random speed of 1 to 4 replaces the inspector value, so the serialized speed has no
        // effect on velocity.
        m_MoveSpeed = UnityEngine.Random.Range(1.0f, 4.0f);

        m_Rigid.velocity = vect * m_MoveSpeed;
    }
	
	void FixedUpdate ()
    {
        // Each physics step adds the spin factor times the rotate speed in degrees, e.g. 0.5 * 5 =
        // 2.5.
        m_Rigid.MoveRotation(m_Rigid.rotation + m_Rota * m_RotateSpeed);

        // 画面端を超えたら削除
        float dis = Vector2.Distance(m_Rigid.position, PlayerControler.I.GetPlayerTransf.position);
        if (dis > CommonDefine.ASTEROID_KILL_DISTANCE)
        {
            this.gameObject.SetActive(false);
        }
    }
}
