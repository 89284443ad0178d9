using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WithdrawMoney : MonoBehaviour
{

    public GoogleAnalyticsV4 googleAnalytics;

    public Text _currentBalance;

    public AudioSource audio_btnClick;

    /// <summary>
    /// One amount per cash note. Note tags 1 to 3 map to indices 0 to 2.
    /// </summary>
    private int[] cashArr = new int[] { 100, 500, 1000 };

    // Use this for initialization
    void Start()
    {
        _currentBalance.text = PlayerPrefs.GetInt("currentBalance", 0).ToString();
        googleAnalytics.LogScreen("Withdraw Money");
    }

    public void cashButtonAction(Button sender)
    {
        // The note's animation pays out when it ends (CashDollar).
        MusicManager.playSound(audio_btnClick);
        sender.GetComponent<Animator>().SetBool("startAnim", true);
    }

    public void backButtonAction()
    {
        MusicManager.playSound(audio_btnClick);
        StartCoroutine("SceneLoader", "SelectionScene");
    }

    /// <summary>
    /// Called through CashDollar when a note's animation ends; adds its amount to the balance.
    /// </summary>
    public void cashDollarAnimDoneofTag(int tag)
    {
        PlayerPrefs.SetInt("currentBalance", PlayerPrefs.GetInt("currentBalance", 0) + cashArr[tag - 1]);
        _currentBalance.text = PlayerPrefs.GetInt("currentBalance", 0).ToString();
    }

    IEnumerator SceneLoader(string sceneName)
    {
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene(sceneName);
    }
}
