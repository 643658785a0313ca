/*
 * Makes a block squash and spring back when the player, a pickup, an enemy or a shell lands on it,
 * then launches that object upward. An upward box cast each frame detects the lander. A hit starts
 * a three-step squash timed by blockTime, and on the last step the block resets and sets the
 * lander's vertical velocity. cooldownland keeps the tag "bounce" and blocks new bounces. Once it
 * and the squash have ended, the block is tagged "pickup" and made non-kinematic again.
 */
using UnityEngine;

public class springblock : MonoBehaviour
{
    public bool island;
    public float startY;
    public int blockframe;
    public float blockTime;

    public float cooldownland;

    public Material mat1;
    public Material mat2;
    public Material mat3;



    private AudioSource source;
    public AudioClip spring;

    // Start is called before the first frame update
    void Start()
    {
        startY = transform.position.y;
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit2D hit = Physics2D.BoxCast(transform.position, new Vector2(0.95f, 0.1f), 0, new Vector2(0, 1));

        if(hit.collider != null)
        {
            if(hit.collider.tag == "Player" || hit.collider.tag == "pickup" || hit.collider.tag == "enemy" || hit.collider.tag == "shell" || hit.collider.tag == "shellPickup")
            {
                // Landing counts within 0.55 above, but the launch at frame 3 requires 0.5.
                if (cooldownland == 0 && hit.distance < 0.55f)
                {
                    // startY is read again at every bounce, because the block is dynamic between
                    // bounces and can come to rest elsewhere.
                    startY = transform.position.y;
                    blockframe = 0;
                    island = true;
                    // 0.5 s outlasts the squash (three steps of 0.04 s), so the block can't
                    // retrigger mid-bounce.
                    cooldownland = 0.5f;
                    source.PlayOneShot(spring);
                }
            }
        }

        if (cooldownland > 0)
        {
            cooldownland -= Time.deltaTime;
            gameObject.transform.tag = "bounce";
        }

        if (cooldownland < 0)
        {
            cooldownland = 0;
        }


        if (!island && cooldownland == 0)
        {
            gameObject.transform.tag = "pickup";
            GetComponent<Rigidbody2D>().isKinematic = false;
        }

        if (island)
        {

            blockTime += Time.deltaTime;

            gameObject.transform.tag = "bounce";

            if (blockTime >= 0.04f && blockframe < 3)
            {
                blockTime = 0;
                blockframe += 1;
            }

            // This check comes before the frame 0 to 2 poses, so on the step that reaches 3 the
            // block returns to startY and mat1 in the same frame.
            if (blockframe == 3)
            {
                island = false;
                this.GetComponent<Transform>().position = new Vector2(transform.position.x, startY);
                this.GetComponent<MeshRenderer>().material = mat1;
                // The player goes to 25 with Jump held, otherwise 15. Other tagged objects always
                // get 15. Horizontal velocity is kept in both cases.
                if (Input.GetButton("Jump") && hit.collider && hit.collider.tag == "Player" && hit.distance < 0.5f)
                {
                    hit.collider.GetComponent<Rigidbody2D>().velocity = new Vector2(hit.collider.GetComponent<Rigidbody2D>().velocity.x, 25);
                }
                if (!Input.GetButton("Jump") && hit.collider && hit.collider.tag == "Player" && hit.distance < 0.5f)
                {
                    hit.collider.GetComponent<Rigidbody2D>().velocity = new Vector2(hit.collider.GetComponent<Rigidbody2D>().velocity.x, 15);
                }
                if (hit.collider)
                {
                    if (hit.collider.tag == "pickup" || hit.collider.tag == "enemy" || hit.collider.tag == "shell" || hit.collider.tag == "shellPickup")
                    {
                        if (hit.distance < 0.5f)
                        {
                            hit.collider.GetComponent<Rigidbody2D>().velocity = new Vector2(hit.collider.GetComponent<Rigidbody2D>().velocity.x, 15);
                        }
                    }
                }
                this.GetComponent<Rigidbody2D>().isKinematic = false;
            }

            if (blockframe == 0)
            {
                this.GetComponent<MeshRenderer>().material = mat2;
                // Kinematic while squashed, so physics leaves the scripted positions alone. The
                // block becomes dynamic again at frame 3.
                this.GetComponent<Rigidbody2D>().isKinematic = true;
                // The poses for frames 0, 1 and 2 sit 0.25, 0.5 and 0.25 below startY.
                this.GetComponent<Transform>().position = new Vector2(transform.position.x, startY - 0.25f);
            }

            if (blockframe == 1)
            {
                this.GetComponent<MeshRenderer>().material = mat3;
                this.GetComponent<Transform>().position = new Vector2(transform.position.x, startY - 0.5f);
            }

            if (blockframe == 2)
            {
                this.GetComponent<MeshRenderer>().material = mat2;
                this.GetComponent<Transform>().position = new Vector2(transform.position.x, startY - 0.25f);
            }


        }
    }
}
