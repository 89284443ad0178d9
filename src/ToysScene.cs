/*
 * Runs the toy shop. It shows the saved balance, and on a toy click it checks that balance against
 * the toy's price. If the toy is affordable, its purchase animation starts; if not, the
 * low-balance dialog opens. The balance is only deducted later, when the animation-end callback
 * arrives, and it is checked again there. The dialog's tag 0 button leads to the withdraw scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ToysScene : MonoBehaviour
{

    public GoogleAnalyticsV4 googleAnalytics;

    public Text _currentBalance;

    public Image _toysDialouge;

    public AudioSource audio_btnClick, audio_toySelection;

    /// <summary>
    /// Prices are indexed by tag minus one, so tag 1 costs 100 and tag 16 costs 800. A tag outside
    /// 1 to 16 throws IndexOutOfRangeException.
    /// </summary>
    private int[] priceArr = new int[] { 100, 100, 100, 200, 200, 300, 300, 300, 400, 400, 500, 500, 600, 600, 700, 800 };

    // Use this for initialization
    void Start()
    {
        _currentBalance.text = PlayerPrefs.GetInt("currentBalance",0).ToString();
        googleAnalytics.LogScreen("ToysScene");
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void toysButtonAction(Button sender)
    {
        if (PlayerPrefs.GetInt("currentBalance", 0) >= priceArr[int.Parse(sender.tag) - 1])
        {
            MusicManager.playSound(audio_toySelection);
            sender.GetComponent<Animator>().SetBool("startAnim", true);

        }
        else {
            MusicManager.playSound(audio_btnClick);
            _toysDialouge.gameObject.SetActive(true);
        }
    }

    public void backButtonAction()
    {
        MusicManager.playSound(audio_btnClick);
        StartCoroutine("SceneLoader", "SelectionScene");
    }

    /// <summary>
    /// Toy tags 1 to 16 map to indices 0 to 15, as in toysButtonAction.
    /// </summary>
    public void toyPurchasedAnimFinishedEevent(int tag)
    {
        //deduct amount from current balance
        
        if(PlayerPrefs.GetInt("currentBalance",0) >= priceArr[tag - 1])
        {
            // Example: a balance of 350 with tag 4 (price 200) leaves 150 stored and shown.
            PlayerPrefs.SetInt("currentBalance", PlayerPrefs.GetInt("currentBalance", 0) - priceArr[tag - 1]);
            _currentBalance.text = PlayerPrefs.GetInt("currentBalance", 0).ToString();
        }
        
    }

    public void toysDialougeButtonAction(Button sender)
    {
        MusicManager.playSound(audio_btnClick);
            // Any tag closes the dialog; only tag 0 also leaves the scene.
            _toysDialouge.gameObject.SetActive(false);
        if (int.Parse(sender.tag) == 0)
        {
            SceneManager.LoadScene("WithdrawMoneyScene");
        }
    }

    IEnumerator SceneLoader(string sceneName)
    {
        yield return new WaitForSeconds(0.1f);
        SceneManager.LoadScene(sceneName);   
    }
}
