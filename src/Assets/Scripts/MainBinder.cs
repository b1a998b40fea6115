/*
 * Scene-wide holder of references assigned in the Inspector, reached through the static I. Other
 * scripts such as EnemyMgr and MainCameraAct use it to read the player, Terra and UI objects
 * without searching the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainBinder : MonoBehaviour
{
    public Transform m_PlayerTransf;
    public GameObject m_PlayerSpriteObj;
    public Text m_PlayerHp;
    public Transform m_SpikeParentTranf;
    public Transform m_MainCameraTransf;
    public Transform m_StageTransf;
    public Transform m_CameraFollowObj;
    public Transform m_WallObj;
    public ParticleSystem m_WarpEffect;
    public Text m_ZoneText;
    public RythmParticle m_BackGroundEffect;
    public UiWeaponStats m_WeaponStats;
    public FollowPos m_BackGroundEffectFollow;
    public Transform m_WarpGroundMaskTransf;
    public Text m_StageItemText;
    public RectFollowTransform m_StageItemFollowText;
    public GameObject m_VoyageStarEffect;
    public GameObject m_MainStarEffect;
    public Transform m_StageMinMaxTransf;
    public GameObject m_StageScoreObj;
    public GameObject m_TimeBarObj;
    public GameObject m_MainScoreObj;
    public GameObject m_WeaponSensorPrefab;
    public Transform m_VoyageSensorTransf; // 親
    public Fade m_MainUiFade;
    public Transform m_TerraTranf;
    public LineRenderer m_TerraWay;


    public static MainBinder I { get; private set; }

    void Awake()
    {
        // Only the first instance to wake is kept; a later duplicate destroys its own GameObject.
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }
}
