/*
 * Waits for another script to disable the BoxCollider2D, then breaks the car apart exactly once.
 * It frees both wheels, launches them and the body, marks the car as dying and shows the explosion
 * object. The done flag stops this from repeating on later frames.
 */
using UnityEngine;

public class cardestroy : MonoBehaviour {
    public GameObject fwheel;
    public GameObject bwheel;
    public bool done;
    public GameObject explode;
    // Use this for initialization
    void Start () {
        done = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(GetComponent<BoxCollider2D>().enabled == false && done == false)
        {
            GetComponent<PolygonCollider2D>().enabled = false;
            // The joint and the wheel script are both turned off so the wheel is free to move
            // without them.
            fwheel.GetComponent<HingeJoint2D>().enabled = false;
            fwheel.GetComponent<WaggonWheel>().enabled = false;
            // The front wheel flies forward at 5, the back wheel flies backward at 5, and the body
            // is thrown up at 10.
            fwheel.GetComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
            bwheel.GetComponent<HingeJoint2D>().enabled = false;
            bwheel.GetComponent<WaggonWheel>().enabled = false;
            bwheel.GetComponent<Rigidbody2D>().velocity = new Vector2(-5, 0);
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, 10);
            // The dying flag is what CameraSystem checks on the target's parent to stop following
            // it.
            GetComponent<PlayerHealth>().dying = true;
            explode.SetActive(true);
            done = true;
        }
	}
}
