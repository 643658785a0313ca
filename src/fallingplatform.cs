using UnityEngine;

/// <summary>
/// Stays in place until the player lands on top, then falls at a quarter of normal gravity.
/// </summary>
public class fallingplatform : MonoBehaviour
{
    public float deathplane;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Rigidbody2D>().gravityScale = 0.25f;
    }

    // Update is called once per frame
    void Update()
    {
        // Destroys the platform once it reaches deathplane.
        if(GetComponent<Transform>().position.y <= deathplane)
        {
            Destroy(gameObject);
        }
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.transform.tag == "Player")
        {
            // The player counts as on top when their centre is at least 0.5 above the platform's
            // centre.
            if (other.transform.position.y - 0.5f >= transform.position.y)
            {
                GetComponent<Rigidbody2D>().isKinematic = false;
            }
        }
    }
}
