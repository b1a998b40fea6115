/*
 * Shows a rental ship that can be bought by touching it on the dock floor. SetGarage builds sprite
 * ships from CommonDefine weapon grids. Ship number 0 builds one object per type up to the unlock
 * level and cycles them every half second as a random pick with a level-scaled price; any other
 * number builds one fixed ship at its listed value. Touching the collider with enough cash sets
 * the rental runs, deducts the cost, picks the ship type and has DockFlow rebuild the garages.
 * DeleteGarage only hides the visuals and collider; the ship objects are destroyed on the next
 * SetGarage.
 */
using System.Collections;
using UnityEngine;

public class DockGarage : MonoBehaviour
{
    [SerializeField] private Transform m_ShipsParent            = null;
    [SerializeField] private GameObject m_TextObj               = null;
    [SerializeField] private Collider2D m_Coll                  = null;
    [SerializeField] private TextMesh m_ValueText               = null;
    public Sprite m_ShipsBody;
    [SerializeField] private Transform m_PlayerWeaponParent     = null;
    [SerializeField] private UnityEngine.UI.Text m_ShipNameText = null;

    /// <summary>
    /// In random mode slot i holds ship type i; a fixed garage uses only slot 0.
    /// </summary>
    private GameObject[] ShipObjArray   = null;
    private int m_VisibleCount          = 0;
    private int m_UnlockLv              = 1;
    private int m_Cost                  = 0;
    private int m_ThisShipNo            = 1;
    private bool m_IsRandom             = false;

    /// <summary>
    /// Kept so a rebuild stops the running cycle before the array it indexes is replaced.
    /// </summary>
    private Coroutine m_visibleCycle    = null;

    // ----------------------
    public void SetGarage(int _shipNo = 0)
    {
        // Children are destroyed at the end of the frame, so they are still present while the new
        // ships are added.
        foreach (Transform obj in m_ShipsParent) 
        {
            Destroy(obj.gameObject);
        }

        if (m_visibleCycle != null) {
            StopCoroutine(m_visibleCycle);
        }

        if (_shipNo == 0) {
            m_IsRandom = true;
        }

        m_UnlockLv = LocalDataMgr.I.m_GameData.m_ShipUnlockLv;
        if (m_UnlockLv <= 0) {
            // 0は解放されていないため、出現させない
            DeleteGarage();
            return;
        } else {            
            // Keeps the level between 1 and the SHIP_TYPE member count minus one, so it is never
            // outside the range of ship types.
            m_UnlockLv = Mathf.Clamp(m_UnlockLv, 1, System.Enum.GetValues(typeof(SHIP_TYPE)).Length - 1);
        }

        // 使用艇は解放済+1
        if (m_IsRandom) {
            // Slot 0 is built as well, but VisibleCycle wraps to 1, so only types 1..level are
            // ever shown.
            ShipObjArray = new GameObject[m_UnlockLv + 1];
        } else {
            ShipObjArray = new GameObject[1];
        }

        if (m_IsRandom) {
            // 使用艇のオブジェクトを生成
            for (int i = 0; i <= m_UnlockLv; i++) {
                GameObject createObj = GenerateShipObj((SHIP_TYPE)i);
                createObj.transform.SetParent(m_ShipsParent);
                createObj.transform.localPosition = Vector2.zero;
                ShipObjArray[i] = createObj;
                // Random ships start inactive; VisibleCycle turns one on at a time.
                createObj.SetActive(false);
            }

            // 値段を決定
            m_Cost = LocalDataMgr.I.m_GameData.m_ShipUnlockLv * 50;
            // Uses the raw saved level, not the clamped one. Examples: level 1 gives 50, raised to
            // 100; level 5 gives 250; level 20 gives 1000, capped at 800.
            m_Cost = Mathf.Clamp(m_Cost, 100, 800);
            m_ValueText.text = m_Cost.ToString();
        } else {
            m_ThisShipNo = _shipNo;

            GameObject createObj = GenerateShipObj((SHIP_TYPE)m_ThisShipNo);
            createObj.transform.SetParent(m_ShipsParent);
            createObj.transform.localPosition = Vector2.zero;
            ShipObjArray[0] = createObj;

            // 値段を決定
            m_Cost = CommonDefine.GetShipValue((SHIP_TYPE)m_ThisShipNo);
            m_ValueText.text = m_Cost.ToString();
        }

        m_TextObj.SetActive(true);
        m_ShipsParent.gameObject.SetActive(true);
        m_Coll.enabled = true;

        if (m_IsRandom) {
            // Every random ship is inactive for the first 0.5 seconds; the first tick shows index
            // 2, or index 1 when the level is 1.
            m_VisibleCount = 1;

            m_visibleCycle = StartCoroutine(VisibleCycle());
        }
    }

    public void DeleteGarage()
    {
        m_ShipsParent.gameObject.SetActive(false);
        m_TextObj.SetActive(false);
        m_Coll.enabled = false;
    }

    private IEnumerator VisibleCycle()
    {
        // A destroyed Transform compares as null in Unity, which ends the loop.
        while(m_ShipsParent)
        {
            yield return new WaitForSeconds(0.5f);

            ShipObjArray[m_VisibleCount].SetActive(false);
            // Wraps to 1, skipping slot 0; a length of 4 shows 1, 2, 3, 1 and so on.
            m_VisibleCount++; if (m_VisibleCount >= ShipObjArray.Length) { m_VisibleCount = 1; }
            ShipObjArray[m_VisibleCount].SetActive(true);
        }
    }

    /// <summary>
    /// Adds one child sprite for each non-zero grid cell. The centre cell (row and column equal to
    /// rows/2) gets the body sprite; other cells get the weapon sprite named by the cell value.
    /// Each child sits at (column − rows/2, row − rows/2), so a 5×5 grid spans −2..2 around the
    /// parent.
    /// </summary>
    private GameObject GenerateShipObj(SHIP_TYPE _type)
    {
        int[,] weaponArray = CommonDefine.GetWeaponArray(_type);
        GameObject createShipObj = new GameObject();

        int radius = weaponArray.GetLength(0) / 2;

        int weaponLengthVert = weaponArray.GetLength(0);
        int weaponLengthHorz = weaponArray.GetLength(1);
        for (int i = 0; i < weaponLengthVert; i++)
        {
            for (int j = 0; j < weaponLengthHorz; j++)
            {
                if (weaponArray[i, j] != 0)
                {
                    int setPosX = j;
                    int setPosY = i;

                    // ------------------
                    GameObject newObj = new GameObject();

                    newObj.transform.SetParent(createShipObj.transform);
                    SpriteRenderer spriteRenderer = newObj.AddComponent<SpriteRenderer>();
                    if (i == radius && j == radius) {
                        spriteRenderer.sprite = m_ShipsBody;
                    } else {
                        spriteRenderer.sprite = CommonDefine.LoadWeaponSprite((WEAPON_TYPE)weaponArray[i, j]);
                    }
                    spriteRenderer.color = GameArchive.I.m_PaletteArray[LocalDataMgr.I.m_GameData.m_CurrentPaletteNo].m_PlayerColor;
                    newObj.transform.localPosition = new Vector2(setPosX - weaponArray.GetLength(0) / 2, setPosY - weaponArray.GetLength(0) / 2);
                }
            }
        }
        return createShipObj;
    }

    private void OnTriggerEnter2D(Collider2D _coll)
    {
        if (LocalDataMgr.I.m_GameData.m_Cash < m_Cost) { 
            SoundMgr.I.PlaySe(SeType.Button_NoAct); 
            return;
        } else {
            SoundMgr.I.PlaySe(SeType.BuyUpgrade);

            // A random purchase grants 1 run. A fixed ship grants 2, or 3 when Range(0,100) falls
            // below 5, a 5% chance.
            int playableNum = 1;
            if (!m_IsRandom) {
                if (UnityEngine.Random.Range(0f, 100f) < 5f) {
                    SoundMgr.I.PlaySe(SeType.Rescue);
                    UiMainPlayerLog.I.SetLog("+1 SHIP BONUS!", 3f);
                    playableNum = 3;
                } else {
                    playableNum = 2;
                }
            } 
            LocalDataMgr.I.m_GameData.m_RentalShipRemain = playableNum;

            // GetLostCash is given the negative cost to deduct it; GiftObj passes a positive value
            // to add cash.
            GameArchive.I.GetLostCash(-m_Cost);
            DockFlow.I.UpdateCashText();
            UiUpgrade.I.SetAllSetter();

            int nextSetShip    = m_ThisShipNo;
            if (m_IsRandom) {
                // The int Range excludes its maximum, so this picks from 1..m_UnlockLv.
                nextSetShip = UnityEngine.Random.Range(1, m_UnlockLv + 1);
            }

            int checkMaxValue  = System.Enum.GetValues(typeof(SHIP_TYPE)).Length - 1;
            // Below the top level, a random purchase replaces the pick with a locked type from
            // m_UnlockLv+1..max when the roll is at most RATE_GET_NO_UNLOCK_SHIP out of 100.
            if (m_IsRandom && m_UnlockLv < checkMaxValue && UnityEngine.Random.Range(0f, 100f) <= CommonDefine.RATE_GET_NO_UNLOCK_SHIP) {
                SoundMgr.I.PlaySe(SeType.Rescue);

                nextSetShip = UnityEngine.Random.Range(m_UnlockLv + 1, checkMaxValue + 1);
                if (GameArchive.I.RegionIsJapan()) {
                    UiMainPlayerLog.I.SetLog("ロックされたレア戦闘艇を獲得！", 3f);
                } else {
                    UiMainPlayerLog.I.SetLog("Got the Rare Ship locked!!", 3f);
                }
            } 

            GameArchive.I.SetShipType((SHIP_TYPE)nextSetShip);
            // With a ship type now set, UpdateRandomShip hides every garage and mounts the ship on
            // the player.
            DockFlow.I.UpdateRandomShip();
            DockFlow.I.UpdateShipName();
        }
    }

    public void SetShipTypeForPlayerShip(SHIP_TYPE _type)
    {
        // Adds the new ship under the weapon parent with zero rotation and position, without
        // removing earlier children.
        GameObject createObj = GenerateShipObj(_type);
        createObj.transform.SetParent(m_PlayerWeaponParent);
        createObj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
        createObj.transform.localPosition = Vector2.zero;
    }
}
