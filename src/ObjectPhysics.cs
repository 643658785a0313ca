/*
 * Each frame, pushes this body upward with a force of 750 when a downward ray hits a collider
 * tagged "bounce" within 0.52 units.
 */
using UnityEngine;

public class ObjectPhysics : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        
    }
    void Update()
    {

        RaycastHit2D raydown = Physics2D.Raycast(transform.position, new Vector2(0, -1));

        if (raydown.distance < 0.52f && raydown.collider != null && raydown.collider.tag == "bounce")
        {
            GetComponent<Rigidbody2D>().AddForce(Vector2.up * 750);
        }
    }



        
    
}
