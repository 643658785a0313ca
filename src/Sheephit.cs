/*
 * Destroys the sheep once it falls below y = -50 and reacts to 2D collisions: hitting a "target"
 * adds 10 to its upward velocity and plays the baa clip, while any other contact adds a small 0.5
 * upward nudge.
 */
using UnityEngine;

public class Sheephit : MonoBehaviour {

    public AudioSource source;
    public AudioClip baa;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        if (gameObject.transform.position.y < -50)

        {

            Destroy(gameObject);

        }

	}

    void OnCollisionEnter2D(Collision2D collision)
    {


        if (collision.transform.tag == "target")

        {

            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, GetComponent<Rigidbody2D>().velocity.y + 10);
            GetComponent<Rigidbody2D>().angularVelocity = -360;
            // With its box collider off and a clockwise spin of 360 degrees per second, the sheep
            // passes through everything and falls until the y check removes it.
            GetComponent<BoxCollider2D>().enabled = false;
            source.PlayOneShot(baa);


        }
        if (collision.transform.tag != "target")

        {

            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, GetComponent<Rigidbody2D>().velocity.y + .5f);

        }

    }



}
