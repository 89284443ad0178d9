/*
 * Runs a keypad screen for choosing a four-digit PIN stored in PlayerPrefs under "PINNumber".
 * Start shows any saved PIN and the first keypad press clears it. keypadButtonAction reads each
 * button's tag as an integer, while step counts the digits entered until key 11 saves the PIN and
 * returns to the selection scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ChoosePin : MonoBehaviour {

	public GoogleAnalyticsV4 googleAnalytics;
	int step = 0;
	public Image _card;
	public Image _enterPINImage;
	public Text _pinLabel;

	string _pinText;

	bool _isstart=true;

	// Use this for initialization
	void Start () {
		// A missing key yields "-1", which means no PIN has been saved, so the label starts empty.
		var pinString = PlayerPrefs.GetString("PINNumber", "-1");
		_pinText = string.Empty;
		if (int.Parse(pinString) != -1)
		{
			_pinText = pinString;
		}
		_pinLabel.text = _pinText;

		googleAnalytics.LogScreen("Choose PIN");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void menubuttonpressed(Button sender)
	{
		MusicManager.playSound (sender.GetComponent<AudioSource> ());
		StartCoroutine ("loadBackScene");
	}

	IEnumerator loadBackScene()
	{
		yield return new WaitForSeconds (0.1f);
		SceneManager.LoadScene("SelectionScene");
	}

	public void keypadButtonAction(Button sender)
	{
		MusicManager.playSound (_card.GetComponent<AudioSource> ());

		if (_isstart) {
			_pinText = string.Empty;
			_pinLabel.text=string.Empty;
			_isstart=false;
		}

		switch (int.Parse(sender.tag))
		{
		    case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
				if (step < 4)
				{
					_pinText += sender.tag;
					_pinLabel.text = _pinText;
					step += 1;
				}
				break;
			case 10:
				// This only runs below three digits, so the double zero never goes past four; from
				// step 2 it reaches 4.
				if (step < 3) {
					_pinText += "00";
					_pinLabel.text = _pinText;
					step += 2;
				}

				break;
		   case 11:
				if (step <4)
					Debug.Log("unable");
				else{
					PlayerPrefs.SetString("PINNumber",_pinText);
					SceneManager.LoadScene("SelectionScene");
				}
			
				break;
		   case 12:
				_pinLabel.text = string.Empty;
				_pinText = string.Empty;
				step = 0;
				break;
		   case 13:
				SceneManager.LoadScene("SelectionScene");
				break;
		}
	}

}
