using UnityEngine;

public class ToyAnimEndDelegate : MonoBehaviour {

    public ToysScene _toySceneObj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Called from an animation event on a toy. Forwards the toy's tag to the scene.
    /// </summary>
    public void toyPurchasedAnimFinishedEevent(int tag)
    {
        Debug.Log("Toy "+tag +"move anim end");
        _toySceneObj.toyPurchasedAnimFinishedEevent(tag);
        
    }
}
