// Stand-in for the Google Analytics service (GoogleAnalyticsV4): each call prints one line instead of sending a hit.
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    static GoogleAnalyticsV4 instance;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public static GoogleAnalyticsV4 getInstance() => instance;

    public void LogScreen(string title) => Debug.Log("GoogleAnalyticsV4 LogScreen " + title);

    public void DispatchHits() => Debug.Log("GoogleAnalyticsV4 DispatchHits");

    public void StartSession() => Debug.Log("GoogleAnalyticsV4 StartSession");
}
