/*
 * Switches this object to a transparent material while an object named Drone overlaps its trigger,
 * and back to opaque when it leaves.
 */
using UnityEngine;

public class dronefade : MonoBehaviour
{
    public bool fade;
    public Material opaque;
    public Material transparent;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (fade == true)
        {
            gameObject.GetComponent<MeshRenderer>().material = transparent;
        }
        if (fade == false)
        {
            gameObject.GetComponent<MeshRenderer>().material = opaque;
        }
    }
    void OnTriggerEnter2D (Collider2D collision)
    {
        // Matches on the object's name, not its tag.
        if (collision.name == "Drone")
        {
            fade = true;
            print("fade");
        }
    }
    void OnTriggerExit2D (Collider2D collision)
    {
        if (collision.name == "Drone")
        {
            fade = false;
        }
    }
}
