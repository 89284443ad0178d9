/*
 * Runs the card application screen. Start slides the card to local y 0 with a one-second spring
 * tween, plays its sound, logs the screen and after one second shows the name prompt. Ending the
 * edit reveals the next button; a menu button plays its sound and after one second loads a scene
 * chosen by its tag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ApplyCard : MonoBehaviour {

    public GoogleAnalyticsV4 googleAnalytics;
    public Image _card;
    public Button _nextButton;
    public Image _enterNameImage;
    public Image _enterPINImage;
    public MusicManager musicManager;

	void Start ()
	{
		LeanTween.moveLocalY(_card.gameObject, 0, 1.0f).setEase(LeanTweenType.easeSpring);
		StartCoroutine("showentername");
        MusicManager.playSound(_card.GetComponent<AudioSource>());
        googleAnalytics.LogScreen("Apply Card");
    }
	// Update is called once per frame
	void Update () {

	}
	public void onEditEnd(){

			Debug.Log("onEditEnd");

		_nextButton.gameObject.SetActive(true);

	}

	public void menubuttonpressed(Button sender)
	{
        MusicManager.playSound(sender.GetComponent<AudioSource>());
        StartCoroutine("showNextScene",sender.tag);
	}


	IEnumerator showentername(){

		yield return new WaitForSeconds(1.0f);

		_enterNameImage.gameObject.SetActive(true);

	}
	IEnumerator showNextScene(string tag){

		yield return new WaitForSeconds(1.0f);
		// Tag "0" loads SelectionScene and "1" ChoosePinScene; other numbers load nothing, and a
		// non-numeric tag makes int.Parse throw.
		switch(int.Parse(tag)){
			case 0:
                SceneManager.LoadScene("SelectionScene");
				break;
			case 1:
                SceneManager.LoadScene("ChoosePinScene");
				break;
		}
	}
}
