/*
 * Moves the camera after other scripts have moved things that frame, following the object tagged
 * target. The goal point in x and y is clamped to the xMin..xMax and yMin..yMax box. Each frame
 * the camera eases toward that point, and nolerp makes it snap straight there instead. The
 * vertical goal is updated only in some states, so small jumps do not pull the view up and down.
 */
using UnityEngine;

public class CameraSystem : MonoBehaviour {
    public GameObject player;
    public float xMin;
    public float xMax;
    public float yMin;
    public float yMax;
    public float x;
    public float y;
    public bool nolerp;
    // Use this for initialization
    void Start () {
        player = GameObject.FindGameObjectWithTag("target");
        x = transform.position.x;
        y = transform.position.y;
    }
	
	// Update is called once per frame
	void LateUpdate () {
        // The target is looked up again whenever the stored reference becomes null, such as when
        // the tagged object is destroyed.
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("target");

        }
            // Horizontal following stops only when the target has a parent that is not tagged
            // Pivot and whose PlayerHealth reports dying.
            if (player.transform.parent == null || player.transform.parent.tag == "Pivot" || (player.transform.parent && !player.transform.parent.GetComponent<PlayerHealth>().dying))
        {
            x = Mathf.Clamp(player.transform.position.x, xMin, xMax);
        }
        // The vertical goal follows when the parent is grounded or swinging, or when the target is
        // below the camera or more than 8 units above it. Example: with the camera at y 10, a
        // target at 14 in mid-jump is ignored, but at 19 it is followed.
        if (player.transform.parent == null || player.transform.parent.tag == "Pivot" || (player != null && player.transform.parent && !player.transform.parent.GetComponent<PlayerHealth>().dying && (player.transform.parent.GetComponent<PlayerController>().isGrounded || (player.transform.position.y < transform.position.y || player.transform.position.y > transform.position.y +8) || player.transform.parent.GetComponent<PlayerController>().isSwinging)))
            {
            y = Mathf.Clamp(player.transform.position.y, yMin, yMax);
        }
        // The easing factor is 5 × deltaTime. At 60 fps that is about 0.083, so the camera closes
        // roughly 8% of the remaining gap each frame.
        this.gameObject.transform.position = new Vector3(Mathf.Lerp(transform.position.x, x, 5f * Time.deltaTime), Mathf.Lerp(transform.position.y, y, 5f * Time.deltaTime), transform.position.z);
        // Overrides both the held-back vertical goal and the easing, placing the camera on the
        // clamped target at once.
        if (nolerp)
        {
            x = Mathf.Clamp(player.transform.position.x, xMin, xMax);
            y = Mathf.Clamp(player.transform.position.y, yMin, yMax);
            this.gameObject.transform.position = new Vector3(x, y, transform.position.z);
        }
    }
}
