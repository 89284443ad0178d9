/*
 * Drives the main menu. On start it locks portrait orientation, initialises ads, logs the screen,
 * and matches the two sound buttons and the background music to the saved isSoundEnable
 * preference. A single click handler dispatches on each button's numeric tag to start the game,
 * toggle sound or open store pages. The sound toggle writes the preference back, so later reads of
 * the key get the same value.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    public GoogleAnalyticsV4 googleAnalytics ;

    public Image _atmLogo,_simLogo,_bar;

    /// <summary>
    /// Only one of _sound and _soundOFF is shown at a time, and the visible one reflects the
    /// current preference.
    /// </summary>
    public Button _play,_sound,_moreFun ,_soundOFF;

	// Use this for initialization
	void Start () {
        Screen.orientation = ScreenOrientation.Portrait;
        AdsManager.initAds();
        googleAnalytics.LogScreen("Main Menu");

        // isSoundEnable defaults to 1, so sound starts on when the key has never been saved.
        if(PlayerPrefs.GetInt("isSoundEnable", 1) == 1)
        {
            _sound.gameObject.SetActive(true);
            _soundOFF.gameObject.SetActive(false);
            GameObject.Find("BGSound").GetComponent<BGSoundSingleton>().playBGSound();
        }
        else
        {
            _sound.gameObject.SetActive(false);
            _soundOFF.gameObject.SetActive(true);
            GameObject.Find("BGSound").GetComponent<BGSoundSingleton>().stopBGMusic();
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Tag 0 plays, tag 1 toggles sound, tag 2 opens more apps and tag 3 opens rating. Any other
    /// numeric tag only plays the click sound, and a non-numeric tag makes int.Parse throw.
    /// </summary>
    public void mainMenuButtonClickevent(Button sender)
    {
        // Every button reuses the play button's AudioSource for the click sound.
        MusicManager.playSound(_play.GetComponent<AudioSource>());
        switch (int.Parse(sender.tag))
        {
            case 0:
                
                StartCoroutine("loadSelectionScene");
                break;
            case 2:
                // Only Android and WebGL open a store link; other platforms just log the event.
                if (Application.platform == RuntimePlatform.Android)
                {
                    Application.OpenURL("market://search?q=pub:Sample+Publisher");
                }
                else if (Application.platform == RuntimePlatform.WebGLPlayer)
                {
                    Application.OpenURL("http://play.google.com/store/search?q=pub:Sample+Publisher");
                }
                googleAnalytics.LogScreen("More Apps");
                break;
            case 3:
                if (Application.platform == RuntimePlatform.Android)
                {
                    Application.OpenURL("market://details?id=com.example.atmlearning");
                }
                else if (Application.platform == RuntimePlatform.WebGLPlayer)
                {
                    Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.atmlearning");
                }
                googleAnalytics.LogScreen("Rate Us");
                break;

            case 1:
                // Flips the stored flag and the button visibility together, so Start shows the
                // same state on the next visit.
                if (PlayerPrefs.GetInt("isSoundEnable", 1) == 1)
                {
                    _sound.gameObject.SetActive(false);
                    _soundOFF.gameObject.SetActive(true);
                    PlayerPrefs.SetInt("isSoundEnable", 0);
                    GameObject.Find("BGSound").GetComponent<BGSoundSingleton>().stopBGMusic();
                }
                else
                {
                    _sound.gameObject.SetActive(true);
                    _soundOFF.gameObject.SetActive(false);
                    PlayerPrefs.SetInt("isSoundEnable", 1);
                    GameObject.Find("BGSound").GetComponent<BGSoundSingleton>().playBGSound();
                }
                
                break;
                
        }

        
    }
    IEnumerator loadSelectionScene()
    {
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene("SelectionScene");   
    }

    public void OpenSMGC()
    {
        Application.OpenURL("market://details?id=com.example.supermarket.cashier.girl.pro");
    }
		
}
