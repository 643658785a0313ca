using UnityEngine;

/// <summary>
/// Entering this trigger lets the player take control of the drone from then on.
/// </summary>
public class DroneEnable : MonoBehaviour
{
    public GameObject droneobject;
    
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Allowed is never set back to false here.
            droneobject.GetComponent<Drone>().Allowed = true;
        }

    }
}
