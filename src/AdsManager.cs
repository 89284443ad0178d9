/*
 * Wraps ad calls in static methods. initAds starts Heyzap, shows a bottom banner, turns on Heyzap
 * debug logs, initializes Unity Ads when the platform supports it, and registers a banner listener
 * that only logs errors. The other methods show a Heyzap interstitial, a bottom banner, or a Unity
 * video, the last only when Unity Ads reports ready.
 */
using UnityEngine;
using Heyzap;
using UnityEngine.Advertisements;

public class AdsManager : MonoBehaviour {

    public static string UNITYAds_GAMEID = string.Empty;

    public static void initAds(){
        //Heyzap:
        HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);


   // Set before Initialize below reads it; until initAds runs it stays empty.
   UNITYAds_GAMEID = "YOUR_UNITY_ADS_GAME_ID";
   showBannerAd();
   HeyzapAds.ShowDebugLogs();

    if (Advertisement.isSupported)
    {
      Advertisement.Initialize (UNITYAds_GAMEID, false);
    }

    HZBannerAd.AdDisplayListener listener = (string adState, string adTag) =>
    {
        if( adState.Equals("loaded") )
        {

        }

        if( adState.Equals("error") )
        {
          Debug.Log("heyzap banner error");
        }

        if( adState.Equals("click") )
        {

        }
    };

    HZBannerAd.SetDisplayListener( listener );

    }

    private static HZBannerAd.AdDisplayListener ah;

  public static void showInterstetialAd(){
      HZInterstitialAd.Show();
  }

  public static void showBannerAd()
   { Debug.Log("showBannerAd");
    HZBannerShowOptions showOptions = new HZBannerShowOptions();
    showOptions.Position = HZBannerShowOptions.POSITION_BOTTOM;
    HZBannerAd.ShowWithOptions(showOptions);
    }

  public static void showUnityvideoAd(){
  if (Advertisement.IsReady())
  {
      Advertisement.Show();
  }
  else
  {
      Debug.Log("AdsManager...Unity video ad not ready");
  }
}

}
