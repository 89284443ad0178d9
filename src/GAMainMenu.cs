using UnityEngine;

public class GAMainMenu : MonoBehaviour {

	public GoogleAnalyticsV4 googleAnalytics;

	// Use this for initialization
	void Start () {

		// Queued hits are sent before a new analytics session starts.
		googleAnalytics.DispatchHits();
		googleAnalytics.StartSession();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
