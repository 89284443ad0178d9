using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MoveCameraScript : MonoBehaviour {

    //bool variable to control whether the camera can be moved or not...
    public bool AllowMoveCamera = false;

    //position camera is to be moved ...
    private Vector3 TargetPos;

    //button to move the camera forward...(racks 1-7)
    [SerializeField]
    private GameObject ButtonMoveNext;

    //button to move the camera backward (racks 2-8)
    [SerializeField]
    private GameObject ButtonMovePrev;

    //the insufficient balance  dialog...
    [SerializeField]
    private GameObject NoCoinsDialog;

    /// <summary>
    /// Runs 1 to 8. The ends hide the button that would leave that range.
    /// </summary>
    private int CurrentRack;

    //the textview where we display balance in game
    [SerializeField]
    private Text CoinUI;
    private int Coins;

    //array of different characters
    [SerializeField]
    private GameObject[] Characters;

    //character instantiated in VIEW
    private GameObject Character;

	// Use this for initialization
	void Start () {
        

        Screen.orientation = ScreenOrientation.Landscape;

        CurrentRack = 1;

        //assigning a random character
        Character = Instantiate(Characters[Random.Range(0, 3)], new Vector2(-12f, -2f), Quaternion.identity) as GameObject;
        Character.transform.SetParent(this.transform);

        //assigning player's balance to TEXTUI
        CoinUI.text = PlayerPrefs.GetInt("currentBalance", 0).ToString();
        // The Next button only appears after two seconds.
        Invoke("Enablebutton", 2.0f);
	}

    void FixedUpdate()
    {

        if (AllowMoveCamera)
        {

            // MoveTowards lands exactly on the target, so the exact comparison ends the move.
            // Inside FixedUpdate, Time.deltaTime is the fixed step. At 15 units per second, an
            // 18-unit rack shift takes 1.2 seconds.
            if (Vector2.Distance(transform.position, TargetPos) > 0)
            {
                transform.position = Vector3.MoveTowards(transform.position, TargetPos, 15 * Time.deltaTime);
            }
            else
            {

                //Handling UI
                if (CurrentRack == 1)
                {
                    ButtonMovePrev.SetActive(false);
                }
                else if (CurrentRack == 8)
                {
                    ButtonMoveNext.SetActive(false);
                }
                else
                {
                    ButtonMoveNext.SetActive(true);
                    ButtonMovePrev.SetActive(true);
                }
                Character.GetComponent<Animator>().SetBool("Walk", false);
                AllowMoveCamera = false;
            }
        }
    }

    void Enablebutton()
    {
        ButtonMoveNext.SetActive(true);
    }

    public void MainMenu()
    {
        // base touch sound
        PlayButtonSound();
        // The one-second delay lets the click sound play before the scene unloads.
        Invoke("LoadMainMenu", 1f);
    }

    void LoadMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }

    void PlayButtonSound()
    {
        if (PlayerPrefs.GetInt("isSoundEnable", 1) == 1)
        {
            GetComponent<AudioSource>().Play();
        }
    }

    public void MoveNext()
    {
        // A tap while the camera still moves is ignored, so it always stops on a rack.
        if (AllowMoveCamera)
        {
            return;
        }
        CurrentRack++;
        AllowMoveCamera = true;
        // Offset from the current position, one rack width of 18. Z stays at -10 for the camera.
        TargetPos = new Vector3(transform.position.x + 18f, 0f, -10);

        //play animation
        Character.GetComponent<Animator>().SetBool("Walk", true);
    }

    public void MoveBack()
    {
        // A tap while the camera still moves is ignored, so it always stops on a rack.
        if (AllowMoveCamera)
        {
            return;
        }
        CurrentRack--;
        AllowMoveCamera = true;
        TargetPos = new Vector3(transform.position.x - 18f, 0f, -10);

        //play animation
        Character.GetComponent<Animator>().SetBool("Walk", true);
    }

    //called whenever PRODUCT is selected and balance = balance - price
    
    public void UpdateCoinUI()
    {
        CoinUI.text = PlayerPrefs.GetInt("currentBalance", 0).ToString();
    }

    public void ShowNoCoins()
    {
        NoCoinsDialog.SetActive(true);
    }

    public void HideNoCoins()
    {
        NoCoinsDialog.SetActive(false);
    }

    public void GoToATM()
    {
        SceneManager.LoadScene("WithdrawMoneyScene");
            
    }
}
