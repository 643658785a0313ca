/*
 * Carries riders on a platform. Anything tagged Player, pickup, shell, shellPickup or enemy that
 * touches it from above is parented to it, and it is released on collision exit. With a Track
 * assigned, a landing sets that track's Move flag, enables the Animator and loops the sound
 * effect. Once the track reports MArRioControl, the sound stops and the platform destroys itself
 * below y = -20.
 */
using UnityEngine;

public class Platformstick : MonoBehaviour {
    public Vector2 Pvelocity;

    public GameObject Track;
    AudioSource source;
    public AudioClip soundeffect;
	// Use this for initialization
	void Start ()
    {
        
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {

        if (Track != null)
        {
            if (Track.GetComponent<TraCKeYBOi>().MArRioControl == true)
            {
                source.Stop();
                if (GetComponent<Transform>().position.y < -20)
                {
                    Destroy(gameObject);
                }
            }
        }
	}
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.transform.tag == "Player" || other.transform.tag == "pickup" || other.transform.tag == "shell" || other.transform.tag == "shellPickup" || other.transform.tag == "enemy")
        {
            // A hit counts as a landing on top only when the other pivot is at least 0.5 above
            // this one: platform y 3 with rider y 3.6 passes, while 3.4 does not.
            if (other.transform.position.y-0.5f >= transform.position.y)
            {
                
                // Reduces to: anything except a Player that is already parented to this platform.
                if (other.transform.tag != "Player" || (other.transform.tag == "Player" && other.transform.parent != transform ))
                {
                    other.transform.parent = transform;
                }

                if (Track != null)
                {
                    Track.GetComponent<TraCKeYBOi>().Move = true;

                    GetComponent<Animator>().enabled = true;
                    source.clip = soundeffect;
                    source.loop = true;
                    source.Play();
                }
            }
               
        }
    }

    void OnCollisionStay2D(Collision2D other)
    {
        if (other.transform.tag == "Player" || other.transform.tag == "pickup" || other.transform.tag == "shell" || other.transform.tag == "shellPickup" || other.transform.tag == "enemy")
        {
            if (other.transform.position.y - 0.5f >= transform.position.y)
            {
                other.transform.parent = transform;
            }
           
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        // Only bodies that are still simulated are released. An object that
        // PlayerController.Pickup has made unsimulated and parented to the player is not detached
        // here.
        if (other.transform.GetComponent<Rigidbody2D>() && other.transform.GetComponent<Rigidbody2D>().simulated)
        {
            if (other.transform.tag == "Player" || other.transform.tag == "pickup" || other.transform.tag == "shell" || other.transform.tag == "shellPickup" || other.transform.tag == "enemy")
            {
                other.transform.parent = null;
            }
        }
    }
}
