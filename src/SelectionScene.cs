/*
 * Sets up the hub scene by showing a video ad, displaying the saved balance and PIN, and logging
 * the screen. Button clicks route by numeric tag. Tag 0 goes back to the main menu. Other tags
 * first show an interstitial ad and play the click sound, then load one of three scenes. Each load
 * waits 0.1 seconds inside a coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectionScene : MonoBehaviour {

    public GoogleAnalyticsV4 googleAnalytics;

    public Text _pinLabel, _currentBalance;

    public Button _backButton,_bankButton;

	// Use this for initialization
	void Start () {
        AdsManager.showUnityvideoAd();
        _currentBalance.text = PlayerPrefs.GetInt("currentBalance", 0).ToString();
        // A PIN of "-1" means none is set, and the label then keeps its scene text. A stored
        // non-numeric string makes int.Parse throw.
        string pinString = PlayerPrefs.GetString("PINNumber","-1");
        if(int.Parse(pinString) != -1)
        {
            _pinLabel.text = pinString;
        }
        googleAnalytics.LogScreen("Selection Scene");
    }
	
	// Update is called once per frame
	void Update () {
	
	}


    public void buttonClick(Button sender)
    {
        if (int.Parse(sender.tag) == 0)
        {
            StartCoroutine("loadBackScene");
        }
        else {
            // The tag is passed as the coroutine's argument; tags other than 1 to 3 end without
            // loading a scene.
            StartCoroutine("loadNextScene", int.Parse(sender.tag));
        }
    }

    IEnumerator loadNextScene(int tag)
    {
        AdsManager.showInterstetialAd();
        MusicManager.playSound(_bankButton.GetComponent<AudioSource>());
        yield return new WaitForSeconds(0.1f);
            switch (tag)
            {
                case 0:
                    break;
                case 1:
                    SceneManager.LoadScene("ApplyCardScene");
                    break;
                case 2:
                    SceneManager.LoadScene("GameScene");
                    break;
                case 3:
                    SceneManager.LoadScene("WithdrawMoneyScene");
                    break;
            }
    }

    IEnumerator loadBackScene()
    {
        MusicManager.playSound(_backButton.GetComponent<AudioSource>());
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene("MainMenu");
    }


    
}
