/*
 * Lets the player switch control from the character to a drone with E, but only after Allowed is
 * set true (DroneEnable does this when the player enters its trigger). While active, the arrow or
 * WASD axes fly the drone without gravity, and the player's controller and animation scripts are
 * disabled. R pulls the drone back to just under the player. A four-step material loop animates it
 * only while it is controlled.
 */
using UnityEngine;

public class Drone : MonoBehaviour
{
    public float moveX;
    public float moveY;
    public float speed;
    public bool Allowed;
    public bool Active;
    public float px;
    public float py;
    public GameObject player;
    public Material mat1;
    public Material mat2;
    public Material mat3;
    public Material controlling;
    public int frame;
    public float timer;
    // Start is called before the first frame update
    void Start()
    {
        Active = false;
        Allowed = false;
        // The player and drone can overlap without pushing each other.
        Physics2D.IgnoreCollision(player.GetComponent<BoxCollider2D>(), GetComponent<BoxCollider2D>());
        Physics2D.IgnoreCollision(player.GetComponent<CapsuleCollider2D>(), GetComponent<BoxCollider2D>());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("e") && Active == false && Allowed == true)
        {
            Active = true;
        }
        else if (Input.GetKeyDown("e") && Active == true && Allowed == true)
        {
            Active = false;
        }
        moveX = Input.GetAxis("Horizontal");
        moveY = Input.GetAxis("Vertical");
        // The player's horizontal velocity is zeroed but its vertical velocity is kept, so it can
        // still fall while frozen.
        if (Active == true && Allowed == true)
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(moveX * speed, moveY * speed);
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 0f;
            player.GetComponent<PlayerController>().enabled = false;
            player.GetComponent<playeranims>().enabled = false;
            player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, player.GetComponent<Rigidbody2D>().velocity.y);
            player.GetComponent<MeshRenderer>().material = controlling;
        }
        // Runs every frame while not active, re-enabling the player's scripts and restoring the
        // drone's gravity.
        if (Active != true && Allowed == true)
        {
            player.GetComponent<PlayerController>().enabled = true;
            player.GetComponent<playeranims>().enabled = true;
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 1f;
        }
        if (Input.GetKeyDown("r") && Allowed == true)
        {
            gameObject.GetComponent<Rigidbody2D>().position = new Vector3(player.transform.position.x, player.transform.position.y - 0.5f, -0.2f);
        }
        // The timer only drains while active, so the animation freezes on its current material
        // when control is released.
        if (timer > 0 && Active == true)
        {
            timer -= Time.deltaTime;
        }
        // Every 0.1 s the frame steps through mat1, mat2, mat3, mat2; on reaching 4 it wraps to 0
        // without a material change in that frame.
        if (timer <= 0)
        {
            timer = 0.1f;
            frame += 1;
        }
        if (frame == 0)
        {
            GetComponent<MeshRenderer>().material = mat1;
        }
        if (frame == 1)
        {
            GetComponent<MeshRenderer>().material = mat2;
        }
        if (frame == 2)
        {
            GetComponent<MeshRenderer>().material = mat3;
        }
        if (frame == 3)
        {
            GetComponent<MeshRenderer>().material = mat2;
        }
        if (frame == 4)
        {
            frame = 0;
        }
        if (Input.GetKeyDown("a") && Active == true)
        {
            GetComponent<Transform>().localScale = new Vector3(-1, 1, 1);
        }
        if (Input.GetKeyDown("d") && Active == true)
        {
            GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
        }
    }
}
