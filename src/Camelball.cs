/*
 * Plays impact sounds for a 2D physics body and scales their loudness with its speed. For the
 * first five seconds the body is held kinematic. Update counts two timers: the time since the last
 * contact and the start delay. The collision callbacks reset the contact timer, so a sound plays
 * only when a fresh hit follows more than 0.1 s without touching.
 */
using UnityEngine;

public class Camelball : MonoBehaviour {
    public AudioClip clink;
    public AudioClip sponge;
    public AudioSource playersource;
    public float timesincetouch;
    public float speedsound;
    public float debugmag;
    public float volume;
    public float startime;
    // Use this for initialization
    void Start () {
        // A kinematic body is not moved by gravity or collisions until the startime countdown in
        // Update reaches zero.
        GetComponent<Rigidbody2D>().isKinematic = true;
        startime = 5;
    }
	
	// Update is called once per frame
	void Update () {
        // OnCollisionStay2D resets this every physics step while contact lasts, so rolling or
        // resting never builds up enough time to replay the sound.
        timesincetouch += Time.deltaTime;
        if (startime> 0)
        {
            startime -= Time.deltaTime;
        }
        if (startime <= 0)
        {
            GetComponent<Rigidbody2D>().isKinematic = false;
        }
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (timesincetouch > .1f)
        {
            if (this.GetComponent<Rigidbody2D>().velocity.magnitude > 10f)
            {
                // Each later threshold overwrites the one before it. Speed 12 gives 0.1, speed 17
                // gives 0.5 and speed 25 gives 1.
                if (this.GetComponent<Rigidbody2D>().velocity.magnitude >= 10f)
                {
                    volume = .1f;
                }
                if (this.GetComponent<Rigidbody2D>().velocity.magnitude >= 15f)
                {
                    volume = .5f;
                }
                if (this.GetComponent<Rigidbody2D>().velocity.magnitude >= 20f)
                {
                    volume = 1f;
                }
                debugmag = this.GetComponent<Rigidbody2D>().velocity.magnitude;
                playersource.volume = volume;
                // A hit on an object tagged bounce adds the sponge clip on top of the clink, which
                // plays for every hit that passes the speed check.
                if (collision.transform.tag == "bounce")
                {
                    playersource.PlayOneShot(sponge);
                }
                playersource.PlayOneShot(clink);
            }
        }
        // Reset whether or not a sound played, so a slow touch also restarts the 0.1 s quiet
        // period.
        timesincetouch = 0;
    }
    void OnCollisionStay2D(Collision2D collision)
    {
        timesincetouch = 0;
    }
}
