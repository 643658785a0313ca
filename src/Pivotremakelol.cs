/*
 * Rotates this object about Z while "d" (clockwise) or "a" (counterclockwise) is held, but only
 * while starting is true.
 */
using UnityEngine;

public class Pivotremakelol : MonoBehaviour
{

    public bool starting;
    public float angle;
    public float speed;
    // Use this for initialization
    void Start()
    {
        // A speed left at 0 falls back to 100 degrees per second.
        if (speed == 0)
        {
            speed = 100;
        }
    }

    // Update is called once per frame
    void Update()
    {

        if (starting)
        {


            if (Input.GetKey("d"))
            {
                transform.Rotate(new Vector3(0, 0, -speed) * Time.deltaTime);
            }
            if (Input.GetKey("a"))
            {
                transform.Rotate(new Vector3(0, 0, speed) * Time.deltaTime);
            }
        }
        angle = transform.rotation.z;
    }
}
