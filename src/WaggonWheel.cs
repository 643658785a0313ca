using UnityEngine;

/// <summary>
/// Horizontal input drives the wheel's spin directly.
/// </summary>
public class WaggonWheel : MonoBehaviour
{
    public float moveX;
    public float rSpeed;
    public GameObject car;

    // Update is called once per frame
    void Update()
    {
        moveX = Input.GetAxis("Horizontal");
        gameObject.GetComponent<Rigidbody2D>().angularVelocity = moveX* rSpeed;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Hitting "Ouch" or "enemy" turns off the car's collider and sets its gravity to 0.75, so
        // it drops through.
        if (coll.gameObject.tag == "Ouch" || coll.gameObject.tag == "enemy")
        {
            car.GetComponent<BoxCollider2D>().enabled = false;
            car.GetComponent<Rigidbody2D>().gravityScale = 0.75f;
        }
    }
}
