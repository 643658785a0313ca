/*
 * Fires a bullet every 5 s while the object tagged Player is between 2 and 25 units away.
 */
using UnityEngine;

public class cannon : MonoBehaviour {
    public float timer;
    public float rotate;
    public float distance;
    public GameObject player;
    public GameObject bullet;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // The player is looked up every frame, so a replaced player object is picked up
        // automatically.
        player = GameObject.FindGameObjectWithTag("Player");
        distance = Vector2.Distance(player.transform.position, transform.position);
        if (distance <= 25 && distance >= 2f)
        {
            // Outside the 2–25 unit band the countdown pauses rather than resetting, so it resumes
            // where it left off.
            timer -= Time.deltaTime;
        }
        if(timer <= 0)
        {

                timer = 5;
                // The bullet is spawned at the cannon's position, and its rotation is built from
                // the rotate field.
                Instantiate(bullet, transform.position, new Quaternion(0, 0, rotate, 0));
            
        }
	}
}
