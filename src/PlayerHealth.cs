using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Handles fall and hazard deaths. Only the last object tagged Player plays the hurt clip, loses
/// control and reloads the scene; extra clones are just destroyed.
/// </summary>
public class PlayerHealth : MonoBehaviour {

    public float Plane; //this is used to determine at which Y level the player should die
    public AudioClip Hurt; //this is the audio clip that is played when the player dies
    public AudioClip Music; //this is the looping music

    public AudioSource Source; // Used to play audio commonly used to theme the level
    public bool dying = false;
    public int PClones;
    bool paused; // the time scale of 0 holds the source paused, so its silence is no clip's end



    // Use this for initialization
    void Start () {
        if (Source == null)
        {
            Debug.LogError("no music :(");
        }
        Source.clip = Music; //sets the clip to the source sound
        Source.Play(); //plays the source sound
        dying = false; //allows death
	}
	
	// Update is called once per frame
	void Update () {

        // The count includes this object, so 1 means this is the only player left.
        PClones = GameObject.FindGameObjectsWithTag("Player").Length; //sees number of living players

        // The dying check keeps the hurt clip from restarting every frame while the player stays
        // below Plane.
        if (gameObject.transform.position.y < Plane && dying == false&& PClones==1 ) //if the player is too far down

       
        {
       
            Source.clip = Hurt; //plays the player death sound
            Source.loop = false; //no looping death sound
            Source.Play(); //play the sound
            dying = true; //only allows sound to play once
            GetComponent<PlayerController>().enabled = false;//disable the player to disallow them from moving while playing the death sound
        }
        // The reload waits for the non-looping hurt clip to end, so the whole sound plays first; a
        // pause is no end.
        if (Source.isPlaying == false && dying == true && paused == false) //if the source sound is not playing and the player is dying
         
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name); //reloads the level the player is on
        }

        if (PClones > 1) //if the player has multiplied
        {

            if (gameObject.transform.position.y < Plane) // and has fallen far
            {
                Destroy(gameObject); //destroy the spawned player clones
                gameObject.tag = "Untagged"; // the destroy waits for the frame's end: players after this one no longer count it
            }
        }


        // Audio pauses only at a time scale of exactly 0 and resumes only at exactly 1.
        if (Time.timeScale == 0)
        {
            Source.Pause();
            paused = true;
        }

        if (Time.timeScale == 1 && Source.isPlaying == false)
        {
            Source.Play();
            paused = false;
        }

    }
    
    void OnCollisionEnter2D(Collision2D coll) //two dimensional collision script

    {


        // Enemies and shells only hurt when the player is lower than their y plus 1.25 (.875 +
        // .375). For example, an enemy at y 2 hurts a player below y 3.25.
        if (coll.gameObject.tag == "Ouch" ||
        ((coll.gameObject.tag == "enemy" ||
        coll.gameObject.tag == "shell") &&
        transform.position.y < coll.transform.position.y + .875f + .375f))

        {

            // With the collider off, the body falls through the level after the upward kick of 15.
            // A clone is then destroyed by the Plane check in Update.
            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 15); //defualt get hurt by touching enemies or acid

            if (PClones == 1)

            {

                Source.clip = Hurt; //plays the player death sound
                Source.loop = false; //no looping death sound
                Source.Play(); //play the sound
                dying = true; //only allows sound to play once
                GetComponent<PlayerController>().enabled = false;//disable the player to disallow them from moving while playing the death sound

            }

        }



    }

void OnTriggerEnter2D(Collider2D coll) //trigger script for when its a sensor instead of an obstacle to stop movement

    {

        if (coll.gameObject.tag == "Ouch" ||
        ((coll.gameObject.tag == "enemy" ||
        coll.gameObject.tag == "shell") &&
        transform.position.y < coll.transform.position.y + .875f + .375f)) //same as collision as above

        {

            GetComponent<BoxCollider2D>().enabled = false;
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 15);
            if (PClones == 1)
            {
                Source.clip = Hurt; //plays the player death sound
                Source.loop = false; //no looping death sound
                Source.Play(); //play the sound
                dying = true; //only allows sound to play once
                GetComponent<PlayerController>().enabled = false;//disable the player to disallow them from moving while playing the death sound

            }
        }

    }
}
