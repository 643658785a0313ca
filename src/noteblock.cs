/*
 * Springs things that land on this block. An upward box cast looking for a Player, pickup, enemy,
 * shell or shellPickup within 0.51 starts a three-step dip and plays the spring clip. On the frame
 * the dip ends, the block returns to startY and launches whatever is still on top, sending the
 * player higher if Jump is held. cooldownland blocks a new bounce for half a second, longer than
 * the roughly 0.12-second dip.
 */
using UnityEngine;

public class noteblock : MonoBehaviour
{

    public bool island;

    public bool ishit;

    public float startY;

    public int blockframe;

    public float blockTime;
    public float cooldownland;

    AudioSource source;
    public AudioClip spring;
    void Start()
    {

        startY = transform.position.y;
        source = GetComponent<AudioSource>();

    }

    void Update()
    {

        RaycastHit2D raytop = Physics2D.BoxCast(transform.position, new Vector2(0.95f, 0.1f), 0, Vector2.up);
  

        if (raytop.collider != null)
        {
            if (raytop.collider.tag == "Player" || raytop.collider.tag == "pickup" || raytop.collider.tag == "enemy" || raytop.collider.tag == "shell" || raytop.collider.tag == "shellPickup")
            {

                // Needs exactly 0, which the clamp below restores once the countdown passes zero.
                if (cooldownland == 0)
                {
                    if (raytop.distance < 0.51f)
                    {
                        blockframe = 0;
                        island = true;
                        cooldownland = 0.5f;
                        source.PlayOneShot(spring);
                    }

                }
            }

        }

        if (cooldownland > 0)
        {
            cooldownland -= Time.deltaTime;
        }

        // Clamps overshoot: 0.01 minus a 0.016 frame gives -0.006, which is reset to 0 so the == 0
        // check above passes again.
        if (cooldownland < 0)
        {

            cooldownland = 0;

        }

        if (island)
        {

            blockTime += Time.deltaTime;

            // Advances one dip step per 0.04 seconds of accumulated time, stopping at step 3. The
            // step reset also leaves blockTime at 0 for the next landing.
            if (blockTime >= 0.04f && blockframe < 3)
            {
                blockTime = 0;
                blockframe += 1;

            }


            if (blockframe == 3)
            {

                island = false;
                GetComponent<Transform>().position = new Vector2(transform.position.x, startY);
                // Launch speed is 25 with Jump held and 15 without. The hit must still be within
                // 0.51, so a player who has stepped off gets nothing.
                if (raytop.collider != null && Input.GetButton("Jump") && raytop.collider.tag == "Player" && raytop.distance < 0.51f)
                {
                    raytop.collider.GetComponent<Rigidbody2D>().velocity = new Vector2(raytop.collider.GetComponent<Rigidbody2D>().velocity.x, 25);
                }
                if (raytop.collider != null && !Input.GetButton("Jump") && raytop.collider.tag == "Player" && raytop.distance < 0.51f)
                {
                    raytop.collider.GetComponent<Rigidbody2D>().velocity = new Vector2(raytop.collider.GetComponent<Rigidbody2D>().velocity.x, 15);
                }

                // Other tagged bodies on top always get 15.
                if (raytop.collider != null && (raytop.collider.tag == "pickup" || raytop.collider.tag == "enemy" || raytop.collider.tag == "shell" || raytop.collider.tag == "shellPickup"))
                {
                    if (raytop.distance < 0.51f)
                    {
                        raytop.collider.GetComponent<Rigidbody2D>().velocity = new Vector2(raytop.collider.GetComponent<Rigidbody2D>().velocity.x, 15);
                    }

                }

            }

            // Steps 0 and 2 sit 0.25 below startY and step 1 sits 0.5 below, so the block dips and
            // rises before the launch at step 3.
            if (blockframe == 0)
            {

                GetComponent<Transform>().position = new Vector2(transform.position.x, startY - 0.25f);

            }
            if (blockframe == 1)
            {

                GetComponent<Transform>().position = new Vector2(transform.position.x, startY - 0.5f);
            }

            if (blockframe == 2)
            {

                GetComponent<Transform>().position = new Vector2(transform.position.x, startY - 0.25f);
            }


        }


    }
}
