using UnityEngine;

public class Waggon : MonoBehaviour
{
    public float moveX;
    public float rSpeed;

    // Update is called once per frame
    void Update()
    {
        // Vertical input spins the body at rSpeed degrees a second.
        moveX = Input.GetAxis("Vertical");
        gameObject.GetComponent<Rigidbody2D>().angularVelocity = moveX * rSpeed;
    }
}
