// Stand-in for the Unity Ads service: each call prints one line of what would be started or shown.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Debug.Log("Unity Ads initialised for " + gameId);
        }

        public static bool IsReady() => initialized;

        public static void Show() => Debug.Log("Unity Ads video shown");
    }
}
