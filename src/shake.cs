/*
 * Jitters the object around where it started. Start records the start position and schedules Shake
 * every speed seconds, and each call moves one sixteenth of a unit in a random direction unless
 * that axis has already reached half a unit from the start.
 */
using UnityEngine;

public class shake : MonoBehaviour {

    public int direction; //in what orientation for the shaking needs to occur 
    public Vector3 start; //start positions 
    public float speed = 0;

    // Use this for initialization
    void Start() {

        // A speed left at 0 becomes a 0.1 second interval between shakes.
        if (speed == 0)
        {
            speed = 0.1f;
        }

        start = gameObject.transform.position; //sets the initial 
        InvokeRepeating("Shake", 0, speed);


    }

    void Update()
    {

    }

    void Shake()
    {
        // The int form of Random.Range excludes its upper bound, so direction is 1 to 4. Eight
        // steps of 0.0625 reach the 0.5 limit exactly.
        direction = Random.Range(1, 5); //rand 1-4

        if (direction == 1)
        {
            if (gameObject.transform.position.x < (start.x + 0.5f))
            {
                gameObject.transform.Translate(new Vector3(0.0625f, 0, 0));
            }
        }

        if (direction == 2)
        {
            if (gameObject.transform.position.x > (start.x - 0.5f))
            {
                gameObject.transform.Translate(new Vector3(-0.0625f, 0, 0));
            }
        }

        if (direction == 3)
        {
            if (gameObject.transform.position.y < (start.y + 0.5f))
            {
                gameObject.transform.Translate(new Vector3(0, 0.0625f, 0));
            }
        }

        if (direction == 4)
        {
            if (gameObject.transform.position.y > (start.y - 0.5f))
            {
                gameObject.transform.Translate(new Vector3(0, -0.0625f, 0));
            }
        }   
    }
}
