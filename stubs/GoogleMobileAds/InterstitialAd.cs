// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): the interstitial ad.
// A load with a unit id succeeds on the next frame, one without fails; Show plays the whole ad at once.
using System;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        private readonly string m_AdUnitId;
        private bool m_Loaded;
        private bool m_Destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
#pragma warning disable 0067 // the stand-in never leaves the application
        public event EventHandler<EventArgs> OnAdLeavingApplication;
#pragma warning restore 0067

        public InterstitialAd(string adUnitId)
        {
            m_AdUnitId = adUnitId;
        }

        /// <summary>
        /// The request is ignored here, and success depends only on a non-empty unit id; the plugin
        /// fetches an ad and can fail for other reasons.
        /// </summary>
        public void LoadAd(AdRequest request)
        {
            AdFrames.NextFrame(() =>
            {
                if (m_Destroyed) return;
                if (string.IsNullOrEmpty(m_AdUnitId))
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
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            m_Destroyed = true;
            m_Loaded = false;
        }
    }
}
