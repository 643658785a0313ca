/*
 * Moves a projectile sideways at 5 units per second toward the side the player was on at spawn,
 * and it doubles as a bounce pad. A player on top is launched upward while the projectile falls
 * away with its collider off. It is destroyed past x = -15.
 */
using UnityEngine;

public class bullet : MonoBehaviour
{
    public float distance;
    public GameObject player;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        if (player.transform.position.x > GetComponent<Transform>().position.x)
        {
            // A scale of -1 also reverses the movement step below, so a bullet spawned left of the
            // player travels right toward it.
            GetComponent<Transform>().localScale = new Vector3(-1,1,1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit2D hit = Physics2D.BoxCast(new Vector2(transform.position.x, transform.position.y), new Vector2(1, 0.1f), 0, new Vector2(0, 1));
        if (hit.distance < 0.5f && hit.collider && hit.collider.tag == "Player")
        {
            GetComponent<Rigidbody2D>().isKinematic = false;
            GetComponent<BoxCollider2D>().enabled = false;
            Debug.Log(hit.distance + "land.distance");
            // Holding Jump gives an upward speed of 20 instead of 15, and horizontal speed is
            // kept.
            if (!Input.GetButton("Jump"))
            {
                hit.collider.GetComponent<Rigidbody2D>().velocity = new Vector2(hit.collider.GetComponent<Rigidbody2D>().velocity.x, 15);
            }
            if (Input.GetButton("Jump"))
            {
                hit.collider.GetComponent<Rigidbody2D>().velocity = new Vector2(hit.collider.GetComponent<Rigidbody2D>().velocity.x, 20);
            }
        }
        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player");
        }
        if (!player.GetComponent<PlayerHealth>().dying)
        {
          // Distance is frozen while the player is dying.
          distance = Vector2.Distance(player.transform.position, transform.position);
        } 

        GetComponent<Transform>().position = new Vector3(transform.position.x - Time.deltaTime * 5 * transform.localScale.x, transform.position.y, transform.position.z);

        if (transform.position.x < -15)
        {
            Destroy(gameObject);
        }
    }
}
