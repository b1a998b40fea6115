// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): a hidden kept object on whose frames ad loads finish.
using System;
using System.Collections;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    internal class AdFrames : MonoBehaviour
    {
        private static AdFrames s_Runner;

        // Runs the action on the engine's next frame.
        internal static void NextFrame(Action action)
        {
            if (s_Runner == null)
            {
                GameObject obj = new GameObject();
                obj.name = "GoogleMobileAds";
                UnityEngine.Object.DontDestroyOnLoad(obj);
                s_Runner = obj.AddComponent<AdFrames>();
            }
            s_Runner.StartCoroutine(AfterFrame(action));
        }

        private static IEnumerator AfterFrame(Action action)
        {
            yield return null;
            action();
        }
    }
}
