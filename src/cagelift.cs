/*
 * Raises this object 6 units once all four referenced buttons report pressed, and plays the open
 * sound one time at the moment it unlocks.
 */
using UnityEngine;

public class cagelift : MonoBehaviour {
    public Vector3 startvector;
    public Vector3 offset;
    public GameObject button;
    public GameObject button1;
    public GameObject button2;
    public GameObject button3;
    public bool unlocked;
    public AudioClip opensound;

    // Use this for initialization
    void Start () {
        startvector = transform.position;
        // Despite its name, this holds an absolute target position 6 units above the start point.
        offset = new Vector3(transform.position.x, transform.position.y+6, transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
        // The unlocked check makes the sound play only once. After unlocking, the lift keeps
        // rising even if the buttons are released.
        if (!unlocked && button.GetComponent<connorbutton>().pressed && button1.GetComponent<connorbutton>().pressed && button2.GetComponent<connorbutton>().pressed && button3.GetComponent<connorbutton>().pressed)
        {
            unlocked = true;
            GetComponent<AudioSource>().PlayOneShot(opensound);
        }
        if (unlocked)
        {
            // The step is 0.01 units per frame rather than per second. Covering 6 units takes 600
            // frames, which is 10 s at 60 fps.
            transform.position = Vector3.MoveTowards(transform.position, offset, .01f);
        }
	}
}
