// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): start-up, ad requests and event arguments.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        // Nothing to start: the stand-in's ads need no app id.
        public static void Initialize(string appId)
        {
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddTestDevice(string deviceId)
            {
                return this;
            }

            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class Reward : EventArgs
    {
    }
}
