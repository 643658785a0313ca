using UnityEngine;

public class Waggon : MonoBehaviour
{
    public float moveX;
    public float rSpeed;

    // Update is called once per frame
    void Update()
    {
        // Vertical input spins the body. Scaling by deltaTime makes the spin rate depend on frame
        // rate.
        moveX = Input.GetAxis("Vertical");
        gameObject.GetComponent<Rigidbody2D>().angularVelocity = moveX * rSpeed * Time.deltaTime;
    }
}
