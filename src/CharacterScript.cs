/*
 * Slides the character right 0.05 units per step, rescheduling itself through Invoke until x
 * reaches -6.
 */
using UnityEngine;

public class CharacterScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Move();
	}
	
	 void Move()
    {
        if (transform.position.x < -6f)
        {
            transform.position = new Vector2(transform.position.x + 0.05f, transform.position.y);
            Invoke("Move", 0.001f);
        }
    }
}
