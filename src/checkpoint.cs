/*
 * Keeps a single checkpoint alive across scene loads. When the player touches it, it plays a short
 * flicker through several materials and then stays on the got material. After any later scene
 * load, a reached checkpoint moves the player and the camera to its own position.
 */
using UnityEngine;

public class checkpoint : MonoBehaviour {
    public bool gotted;
    public Material ungot;
    public Material got;
    public Material flickr;
    public Material flickl;
    public int frame;
    public float timer;
    public AudioSource source;
    public AudioClip flick;
	// Use this for initialization
	void Start () {
		
	}
    void Awake()
    {
        // When more than one object tagged checkpoint exists, this instance is destroyed. The
        // instance kept by DontDestroyOnLoad carries gotted into later scenes.
        GameObject[] objs = GameObject.FindGameObjectsWithTag("checkpoint");

        if (objs.Length > 1)
            Destroy(this.gameObject);

        DontDestroyOnLoad(this.gameObject);
    }
    // Update is called once per frame
    void Update () {

        if (gotted)
        {
            // Every 0.05 s the frame counter advances. The countdown runs only up to frame 7, so
            // once frame reaches 8 the timer stays above zero and the animation stops, about 0.35
            // s after the touch.
            if(timer>0 && frame <= 7)
            {
                timer -= Time.deltaTime;
            }
            if(timer <= 0)
            {
                timer = .05f;
                frame++;
                if (frame == 1) source.PlayOneShot(flick); // once, as the step to frame 1 is taken
            }
            // On the first gotted frame the timer is already zero, so frame moves to 1 before
            // these checks run. This frame-0 case is skipped.
            if (frame == 0)
            {
                this.GetComponent<MeshRenderer>().material = flickr;
            }
            if(frame == 1)
            {
                this.GetComponent<MeshRenderer>().material = ungot;
            }
            // Frame 2 has no case of its own, so the ungot material set at frame 1 stays visible
            // for one extra step.
            if (frame == 3)
            {
                this.GetComponent<MeshRenderer>().material = flickl;
            }
            if (frame == 4)
            {
                this.GetComponent<MeshRenderer>().material = ungot;
            }
            if (frame == 5)
            {
                this.GetComponent<MeshRenderer>().material = flickr;
            }
            if (frame == 6)
            {
                this.GetComponent<MeshRenderer>().material = ungot;
            }
            if (frame == 7)
            {
                this.GetComponent<MeshRenderer>().material = flickl;
            }
            // Frame 8 is final and holds the got material for as long as gotted stays true.
            if (frame == 8)
            {
                this.GetComponent<MeshRenderer>().material = got;
            }
        }
        // Clearing timer and frame means that if gotted is later set again, the flicker replays
        // from the start.
        if (gotted == false)
        {
            timer = 0;
            frame = 0;
            this.GetComponent<MeshRenderer>().material = ungot;
        }
    }

    /// <summary>
    /// Unity calls this after a scene loads. The player is placed on the checkpoint with its own z
    /// kept, and the camera is placed 2 units higher.
    /// </summary>
    void OnLevelWasLoaded()
    {
        if (gotted)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>().position = new Vector3(this.transform.position.x, this.transform.position.y, GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>().position.z);
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Transform>().position = new Vector3(this.transform.position.x , this.transform.position.y + 2, GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Transform>().position.z);
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform)
        {
            // Only an object tagged Player sets gotted. Touching it again once it is already set
            // changes nothing.
            if (collision.transform.tag == "Player")
            {
                Debug.Log("checkpoint");
                gotted = true;
            }
        }

        
    }
}
