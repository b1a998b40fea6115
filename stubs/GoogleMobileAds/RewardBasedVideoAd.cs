// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): the rewarded video ad.
// A load with a unit id succeeds on the next frame, one without fails; Show plays the whole ad at once.
using System;

namespace GoogleMobileAds.Api
{
    public class RewardBasedVideoAd
    {
        private static readonly RewardBasedVideoAd s_Instance = new RewardBasedVideoAd();
        private bool m_Loaded;

        public static RewardBasedVideoAd Instance
        {
            get { return s_Instance; }
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable 0067 // the stand-in never leaves the application
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 0067

        public void LoadAd(AdRequest request, string adUnitId)
        {
            m_Loaded = false;
            AdFrames.NextFrame(() =>
            {
                if (string.IsNullOrEmpty(adUnitId))
                {
                    if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs());
                    return;
                }
                m_Loaded = true;
                if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public bool IsLoaded()
        {
            return m_Loaded;
        }

        public void Show()
        {
            if (!m_Loaded) return;
            m_Loaded = false;
            if (OnAdOpening != null) OnAdOpening(this, EventArgs.Empty);
            if (OnAdStarted != null) OnAdStarted(this, EventArgs.Empty);
            // Here every shown ad fires this, with a Reward that has no type or amount; the plugin
            // rewards only an ad that is watched and fills in both.
            if (OnAdRewarded != null) OnAdRewarded(this, new Reward());
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }
}
