/*
 * Applies this component's gravity, set in Start to (0, -19.62), to Physics2D every frame. It sets
 * the Y scale to -2 while flipped and to 2 otherwise, which PlayerController reads as the player's
 * up.
 */
using UnityEngine;

public class playergravchange : MonoBehaviour

{
    public Vector2 gravity;
    public bool flipped;
	// Use this for initialization
	void Start () {
        gravity = new Vector2(0, -1) * 9.81f * 2;
        flipped = false;
    }
	
	// Update is called once per frame
	void Update () {
        Physics2D.gravity = gravity;

        if(flipped == true)
        {
            // Only a scale of exactly 2 or -2 is swapped; other values are left alone.
            if(transform.localScale.y == 2)
            {
                GetComponent<Transform>().localScale = new Vector3(transform.localScale.x, -2, transform.localScale.z);
            }
            
        }

        if (flipped == false)
        {
            if (transform.localScale.y == -2)
            {
                GetComponent<Transform>().localScale = new Vector3(transform.localScale.x, 2, transform.localScale.z);
            }

        }
    }
}
