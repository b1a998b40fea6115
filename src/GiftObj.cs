/*
 * A singleton gift pickup that DockFlow's Start shows or hides through SetGift. Touching it
 * registers CallBackReward as the ad-end handler and RcvGetReward as the reward callback, shows a
 * rewarded ad, and puts DockFlow into WatchAd. When the ad ends, the result is handled one frame
 * later. With a reward, the cash is added, the gift is hidden, and the pending flag is cleared and
 * saved along with a count. Without one, a message is shown. Both paths return DockFlow to Wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GiftObj : MonoBehaviour
{
    [SerializeField] private GameObject m_GiftObj   = null;
    [SerializeField] private GameObject m_GiftUi    = null;
    [SerializeField] private Text m_CahText         = null;
    [SerializeField] private Collider2D m_Coll      = null;

    /// <summary>
    /// Set by the reward callback and read once the ad has ended.
    /// </summary>
    private bool m_GetReward = false;
    private int m_Value;
    public static GiftObj I { get; private set; }

    // ----------------
    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }

        I = this;
    }

    public void SetGift(bool _visible, int _value)
    {
        if (_visible)
        {
            m_Value = _value;
            m_GiftObj.SetActive(true);
            m_GiftUi.SetActive(true);
            m_Coll.enabled = true;
            // Shows the value prefixed with "x", for example "x100".
            m_CahText.text = "x" + _value;
        }
        else
        {
            m_Coll.enabled = false;
            m_GiftObj.SetActive(false);
            m_GiftUi.SetActive(false);
        }
    }

    private void OnTriggerEnter2D()
    {
        AdMobReward.I.SetEndRewardedHandler(CallBackReward);
        AdMobReward.I.Show(RcvGetReward);

        DockFlow.I.ChangeState(DockFlow.State.WatchAd);
    }

    public void RcvGetReward()
    {
        m_GetReward = true;
    }

    public void AfterWatchedVideo()
    {
        if (m_GetReward) {
            FuncGetCash();
        } else {
            SoundMgr.I.PlaySe(SeType.Button_NoAct);

            string log= string.Empty;
            if (GameArchive.I.RegionCode == REGION.JAPANESE) {
                log = "報酬を受け取れませんでした。";
            } else {
                log = "Could not receive the rewards.";
            }
            CommonDialog.I.AddText(log, 3f);

            DockFlow.I.ChangeState(DockFlow.State.Wait);
        }
    }

    // round-about way.
    public void CallBackReward()
    {
        // yield return null defers AfterWatchedVideo by one frame, and the coroutine runs on this
        // object.
        StartCoroutine(DelayAfterReward());
    }

    private IEnumerator DelayAfterReward()
    {
        yield return null;
        AfterWatchedVideo();
    }

    private void FuncGetCash()
    {
        UiMainPlayerLog.I.SetLog("+" + m_Value + " Cash!", 3f);
        m_Coll.enabled = false;
        SoundMgr.I.PlaySe(SeType.Rescue);
        // A positive value adds cash, the reverse of the garage's negative cost.
        GameArchive.I.GetLostCash(m_Value);
        DockFlow.I.UpdateCashText();
        UiUpgrade.I.SetAllSetter();
        m_GiftObj.SetActive(false);
        m_GiftUi.SetActive(false);

        // Clearing and saving the flag makes the next dock Start hide the gift.
        LocalDataMgr.I.m_GameData.m_HaveGift = false;
        LocalDataMgr.I.m_GameData.m_CountGift++;
        LocalDataMgr.I.Save(LOCAL_DATA.GameData);

        DockFlow.I.ChangeState(DockFlow.State.Wait);
    }
}
