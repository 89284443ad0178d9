/*
 * When a click does not land on UI, this spawns the serialized prefab at this object's position
 * and parents it under the object tagged Cart.
 */
using UnityEngine;

public class GoodCoinScript : MonoBehaviour {

    //the prefab to be instatiated
    [SerializeField]
    private GameObject ShopItem;

    //parent of shopping cart
    private GameObject Cart;
	
	void OnMouseDown()
    {
        // Clicks that land on UI elements are ignored.
        if (!UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
        {
            GameObject currentShopItem = Instantiate(ShopItem, transform.position, Quaternion.identity) as GameObject;
            Cart = GameObject.FindGameObjectWithTag("Cart");
            currentShopItem.transform.SetParent(Cart.transform);
            
        }
    }
}
