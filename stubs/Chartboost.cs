// Stand-in for the Chartboost SDK: logs what it is asked, keeps the cached interstitial and the screen that is up.
using System;
using UnityEngine;

namespace ChartboostSDK
{
    /// <summary>
    /// Where an ad shows; ToString gives its name.
    /// </summary>
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        private readonly string m_Name;

        private CBLocation(string kName)
        {
            m_Name = kName;
        }

        public override string ToString()
        {
            return m_Name;
        }
    }

    public static class Chartboost
    {
        public static event Action<CBLocation> didDisplayInterstitial;
        public static event Action<CBLocation> didDismissInterstitial;
        public static event Action<CBLocation> didDisplayMoreApps;
        public static event Action<CBLocation> didDismissMoreApps;

        private static bool m_bCached;
        // The screen that is up (null when none) and whether it is More Apps rather than an interstitial.
        private static CBLocation m_Shown;
        private static bool m_bMoreAppsShown;

        public static void cacheInterstitial(CBLocation kLocation)
        {
            Debug.Log("Chartboost.cacheInterstitial: " + kLocation);
            m_bCached = true;
        }

        public static bool hasInterstitial(CBLocation kLocation)
        {
            Debug.Log("Chartboost.hasInterstitial: " + kLocation + " -> " + m_bCached);
            return m_bCached;
        }

        public static void showInterstitial(CBLocation kLocation)
        {
            Debug.Log("Chartboost.showInterstitial: " + kLocation);
            m_bCached = false;
            m_Shown = kLocation;
            m_bMoreAppsShown = false;
            didDisplayInterstitial?.Invoke(kLocation);
        }

        public static void showMoreApps(CBLocation kLocation)
        {
            Debug.Log("Chartboost.showMoreApps: " + kLocation);
            m_Shown = kLocation;
            m_bMoreAppsShown = true;
            didDisplayMoreApps?.Invoke(kLocation);
        }

        /// <summary>
        /// The person closes the screen that is up: raises its dismiss event. Does nothing when none is up.
        /// </summary>
        public static void close()
        {
            if (m_Shown == null)
                return;

            CBLocation tLocation = m_Shown;
            m_Shown = null;
            Debug.Log("Chartboost.close: " + tLocation);
            (m_bMoreAppsShown ? didDismissMoreApps : didDismissInterstitial)?.Invoke(tLocation);
        }
    }
}
