using UnityEngine;

public class CashDollar : MonoBehaviour {


    public  WithdrawMoney  _wdMoneyDelegate;

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Called when a cash animation ends; passes its tag on to WithdrawMoney.
	/// </summary>
	public void cashDollarAnimDone(int tag){
        Debug.Log("Cash anim Done Tag ..." + tag);
        _wdMoneyDelegate.cashDollarAnimDoneofTag (tag);
	}
}
