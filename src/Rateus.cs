using UnityEngine;
using UnityEngine.UI;

public class Rateus : MonoBehaviour {

    public Image rateus;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Tag 0 opens the store page. Every numeric tag then hides the dialog.
    /// </summary>
    public void rateusButtonAction(Button sender)
    {
        // int.Parse throws if the tag is not a number.
        if (int.Parse(sender.tag) == 0)
        {

            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("market://details?id=com.example.atmlearning");
            }
            else if (Application.platform == RuntimePlatform.WebGLPlayer)
            {
                Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.atmlearning");
            }

        }

        rateus.gameObject.SetActive(false);
        
    }
}
