// Stand-in for the Heyzap ad SDK: each call prints one line of what would be started or shown.
using UnityEngine;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;

        public static void Start(string publisherId, int flags) => Debug.Log("Heyzap started for " + publisherId);

        public static void ShowDebugLogs() => Debug.Log("Heyzap debug logs on");
    }

    public class HZBannerShowOptions
    {
        public const string POSITION_BOTTOM = "bottom";
        public string Position;
    }

    public static class HZBannerAd
    {
        public delegate void AdDisplayListener(string adState, string adTag);

        public static void ShowWithOptions(HZBannerShowOptions options) => Debug.Log("Heyzap banner shown at the " + options.Position);

        /// <summary>
        /// The listener is dropped, so unlike the SDK it is never called back.
        /// </summary>
        public static void SetDisplayListener(AdDisplayListener listener) => Debug.Log("Heyzap banner listener set");
    }

    public static class HZInterstitialAd
    {
        public static void Show() => Debug.Log("Heyzap interstitial shown");
    }
}
