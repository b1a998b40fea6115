/*
 * Colors a row of slot images to show how many weapon slots are still free; the images are
 * instantiated from a prefab on demand and reused.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class UiWeaponStats : MonoBehaviour
{

	[SerializeField]
	GameObject m_SetImage = null;
	[SerializeField]
	Transform m_ImageParent = null;

	List<Image> m_SetImageList = new List<Image>();


	public void UpdateSetStats()
	{
		int equipedMax = MainManager.I.EquipWeaponMax;
		int equipedNum = MainManager.I.EquipedWeaponNum;
		int vacantNum = equipedMax - equipedNum;

		// The list only grows, so if the maximum drops, the extra images stay and get the default
		// color.
		while (m_SetImageList.Count < equipedMax)
		{
			m_SetImageList.Add(Instantiate(m_SetImage, m_ImageParent).GetComponent<Image>());
		}

		// The first vacantNum images take the player color: with max 5 and 2 equipped, indices 0–2
		// are colored and 3–4 use the default.
		for (int i=0; i<m_SetImageList.Count; i++)
		{
			if (i < vacantNum)
			{
				m_SetImageList[i].color = StageMgr.I.PlayerColor;
			}
			else
			{
				m_SetImageList[i].color = CommonDefine.DefaultTextColor;
			}
		}
	}
}
