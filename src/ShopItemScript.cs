using UnityEngine;

public class ShopItemScript : MonoBehaviour {

    //the position (point) where camera looks at...
    private Vector2 TargetPos;

    //parent of all items
    private GameObject Cart;

    //the player's balance
    private int Coins;

    private bool IsAddedToCart;

    //self explanatory
    [SerializeField]
    private int Price;

	// Use this for initialization
	void Start () {
	
        Cart = GameObject.FindGameObjectWithTag("Cart");

        // The drop point is fixed at the cart's position when the item spawns.
        TargetPos = Cart.transform.position;
	}

    void Update()
    {

        // Once in the cart, the item ignores all input.
        if (!IsAddedToCart)
        {

            //despite being a good coin.. it still feels good to drag the object
            if (Input.GetMouseButton(0))
            {
                Ray touch = Camera.main.ScreenPointToRay(Input.mousePosition);
                transform.position = new Vector3(touch.origin.x, touch.origin.y, 0);
            }

            //upon releaing the finger
            if (Input.GetMouseButtonUp(0))
            {
                //obtaing player balance
                Coins = PlayerPrefs.GetInt("currentBalance", 0);

                //if player balance >= price of item
                if (Coins >= Price)
                {
                    //checking if it is close to the TARGETPOS
                    if (Vector2.Distance(transform.position, TargetPos) <= 2.0f)
                    {
                        //put it in the cart
                        Cart.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Play();
                        Invoke("StopParticles", 1.0f);
                        IsAddedToCart = true;
                        // Random x within ±0.8 of the cart. Y is raised by half the sprite height
                        // so the item sits on the drop point.
                        transform.position = new Vector2(Random.Range(TargetPos.x - 0.8f, TargetPos.x + 0.8f), TargetPos.y + gameObject.GetComponent<SpriteRenderer>().bounds.size.y / 2);
                        //successfully purchased....new balance
                        Coins -= Price;
                        PlayerPrefs.SetInt("currentBalance", Coins);
                        //update the UI
                        Camera.main.GetComponent<MoveCameraScript>().UpdateCoinUI();

                        if (PlayerPrefs.GetInt("isSoundEnable", 1) == 1)
                        {
                            GetComponent<AudioSource>().Play();
                        }
                    }
                }
                else
                {
                    Camera.main.GetComponent<MoveCameraScript>().ShowNoCoins();
                }

                // Dropped too far away or unaffordable: the item is removed, and the balance is
                // untouched.
                if (!IsAddedToCart)
                {
                    Destroy(gameObject);
                }

            }

        }

    }

    public void StopParticles()
    {
        Cart.transform.GetChild(0).gameObject.GetComponent<ParticleSystem>().Stop();
    }

}
