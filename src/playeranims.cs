/*
 * Picks the player's material each frame from its Rigidbody2D velocity and
 * PlayerController.isGrounded. It shows a four-frame run cycle while moving on the ground, jump
 * while airborne with vertical speed, and standing when nearly still on the ground. Later checks
 * override earlier ones within a frame.
 */
using UnityEngine;

public class playeranims : MonoBehaviour
{

    public GameObject player;
    public float delay;
    public int runframe;
    public float runtimer;

    public Material standing;

    public Material running1, running2, running3, running4;

    public Material jump;

    public float xSpeed, ySpeed;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {


        xSpeed = player.GetComponent<Rigidbody2D>().velocity.x;
        ySpeed = player.GetComponent<Rigidbody2D>().velocity.y;


        if(xSpeed != 0 && player.GetComponent<PlayerController>().isGrounded == true)
        {
            // The cycle speeds up with horizontal speed: with delay 1 and speed 10, a frame
            // advances every 0.1 seconds.
            runtimer += Time.deltaTime * Mathf.Abs(xSpeed);

            if(runtimer >= delay)
            {
                runframe += 1;
                runtimer = 0;
            }

            // Wraps from 5 back to 1, so the cycle runs 1-2-3-4.
            if(runframe > 4)
            {
                runframe = 1;
            }

            if (runframe == 1)
            {
                player.GetComponent<MeshRenderer>().material = running1;
            }
            if (runframe == 2)
            {
                player.GetComponent<MeshRenderer>().material = running2;
            }
            if (runframe == 3)
            {
                player.GetComponent<MeshRenderer>().material = running3;
            }
            if (runframe == 4)
            {
                player.GetComponent<MeshRenderer>().material = running4;
            }
        }

        if (ySpeed != 0 && player.GetComponent<PlayerController>().isGrounded == false)
        {
            player.GetComponent<MeshRenderer>().material = jump;
            runframe = 1;
            runtimer = 0;
        }



        // Runs last, so a ground speed within ±0.01 shows standing even if the run block above set
        // a run frame.
        if (xSpeed <= 0.01f && xSpeed >= -0.01f && player.GetComponent<PlayerController>().isGrounded == true)
        {
            player.GetComponent<MeshRenderer>().material = standing;
            runframe = 1;
            runtimer = 0;
        }

    }

    
}
