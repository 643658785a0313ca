/*
 * Counts collectibles by finding objects tagged collect each frame and comparing that count with
 * the total found at start. It shows collected/total on a text mesh, plays a sound when the count
 * drops, and lets the bridge fall once everything is collected and the player is past x 355.
 */
using UnityEngine;

public class clovercount : MonoBehaviour {
    public int clovers;
    public int total;
    public int collected;
    public GameObject ui;
    public GameObject bridge;
    public GameObject Player;
    public AudioSource source;
    public AudioClip collect;
	// Use this for initialization
	void Start () {
        // The total is fixed at start, so collectibles spawned later are never counted in it.
        total =GameObject.FindGameObjectsWithTag("collect").Length;
        Debug.Log(total + "total clovers");
    }
	
	// Update is called once per frame
	void Update () {
		// clovers still holds last frame's count, so a lower count now means pickups were removed.
		// One sound plays per frame, however many vanished together.
		if(GameObject.FindGameObjectsWithTag ("collect").Length < clovers)
        {
            source.PlayOneShot(collect);
        }
        clovers = GameObject.FindGameObjectsWithTag("collect").Length;
        // Example: with a total of 12 and 9 remaining, collected is 3 and the text shows 3/12.
        collected = total - clovers;
        ui.GetComponent<TextMesh>().text = collected.ToString() + "/" + total.ToString();
        if(collected >= total)
        {
            // Even with every item collected, the bridge is released only once the player has
            // passed x 355.
            if (Player.transform.position.x >= 355)
            {
                bridge.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            }
        }
        // rotation.z is the quaternion's z component, not an angle in degrees. Once it rises above
        // zero, the bridge is snapped level and made static again.
        if(bridge.transform.rotation.z > 0)
        {
            bridge.GetComponent<Transform>().rotation = Quaternion.Euler(0, 0, 0);
            bridge.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        }
	}
}
