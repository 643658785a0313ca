/*
 * Drives a shell that rests until the player stomps on it or walks into it, then slides at Speed
 * in xMoveDirection, turning back at obstacles and knocking enemies out of play. Each Update casts
 * four boxes, ticks a cooldown shared by stomps and kicks, sets the tag ("shellPickup" at rest,
 * "shell" in motion) and cycles four materials while moving. Stomps and kicks only toggle `moving`
 * and pick a direction; velocity is then rewritten every frame from xMoveDirection and Speed, so
 * Flip only has to negate the direction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class shell : MonoBehaviour
{
    public int Speed;
    /// <summary>
    /// Every assignment in this code sets this to +1 or -1. It scales both Speed and the offset of
    /// the ahead probe, so a value of 0 would stop the shell and centre that probe.
    /// </summary>
    public int xMoveDirection;

    public Material spin1;
    public Material spin2;
    public Material spin3;
    public Material spin4;
    /// <summary>
    /// Indexes spin1 to spin4. It advances each time `time` passes 0.2 s and wraps after 3, so one
    /// full spin takes about 0.8 s.
    /// </summary>
    public int frame;

    public float time;

    public bool moving;

    /// <summary>
    /// Stomps and kicks both set this to 0.2 s and both require it to be exactly 0, which is why it
    /// is clamped at 0 below.
    /// </summary>
    public float cooldown;

    private AudioSource source;
    public AudioClip bump;
    public AudioClip kick;

    // Start is called before the first frame update
    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Four probes each frame: ahead in the travel direction, upward for a stomp, and left and
        // right for a kick.
        RaycastHit2D hitahead = Physics2D.BoxCast(new Vector2(transform.position.x + xMoveDirection * 0.35f, transform.position.y), new Vector2(0.1f, 0.5f), 0, new Vector2(xMoveDirection, 0));
        RaycastHit2D hittop = Physics2D.BoxCast(new Vector2(transform.position.x, transform.position.y), new Vector2(1, 0.1f), 0, new Vector2(0, 1));
        RaycastHit2D hitleft = Physics2D.BoxCast(new Vector2(transform.position.x, transform.position.y), new Vector2(0.1f, 0.5f), 0, new Vector2(-1, 0));
        RaycastHit2D hitright = Physics2D.BoxCast(new Vector2(transform.position.x, transform.position.y), new Vector2(0.1f, 0.5f), 0, new Vector2(1, 0));


        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;
        }

        if (cooldown < 0)
        {
            cooldown = 0;
        }



        // && binds tighter than ||, so this reads: moving and the player not within 0.55 on the
        // left, then the same on the right. While the player still touches a side, as right after
        // a kick, the tag stays "shellPickup".
        if (moving == true && hitleft.distance > 0.55f || moving == true && (!hitleft.collider || hitleft.collider.tag != "Player"))
        {
            if (moving == true && hitright.distance > 0.55f || moving == true && (!hitright.collider || hitright.collider.tag != "Player"))
            {
                gameObject.transform.tag = "shell";
            }
        }

        if (moving == false)
        {
            gameObject.transform.tag = "shellPickup";
            GetComponent<Renderer>().material = spin1;
        }

        // A Rigidbody2D that is not simulated forces the shell to rest, and the resting tag and
        // material follow on the next frame.
        if (this.GetComponent<Rigidbody2D>().simulated == false)
        {
            moving = false;
        }

        if (moving == true)
        {
            // Vertical velocity from gravity is kept. Rewriting the horizontal part every frame is
            // what makes a Flip take effect.
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(xMoveDirection * Speed, gameObject.GetComponent<Rigidbody2D>().velocity.y);
        }

        // Anything within 0.15 ahead that is not the player or an enemy turns the shell back. An
        // enemy with an Enemy component is instead given a new rotation, loses its collider and is
        // launched upward at 10.
        if (hitahead.distance < 0.15f && hitahead.collider && moving == true)
        {
            if(hitahead.collider.tag != "Player" && hitahead.collider.tag != "enemy")
            {
                Flip();
            }
            if (hitahead.collider.tag == "enemy" && hitahead.collider.GetComponent<Enemy>() && moving == true)
            {
                hitahead.collider.gameObject.GetComponent<Transform>().rotation = new Quaternion(0, 0, 180, 0);
                hitahead.collider.gameObject.GetComponent<BoxCollider2D>().enabled = false;
                hitahead.collider.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 10);
            }
        }

        // Falling below y = -10 destroys the shell.
        if (GetComponent<Transform>().position.y < -10)
        {
            Destroy(gameObject);
        }

        time += Time.deltaTime;

        if (time > 0.2)
        {
            frame += 1;
            time = 0;
        }

        if (frame > 3)
        {
            frame = 0;
        }

        if (frame == 0 && moving == true)
        {
            GetComponent<MeshRenderer>().material = spin1;
        }

        if (frame == 1 && moving == true)
        {
            GetComponent<MeshRenderer>().material = spin2;
        }

        if (frame == 2 && moving == true)
        {
            GetComponent<MeshRenderer>().material = spin3;
        }

        if (frame == 3 && moving == true)
        {
            GetComponent<MeshRenderer>().material = spin4;
        }

        // A stomp needs the player within 0.5 above and moving. It toggles motion, bounces the
        // player to 15 (20 with Jump held) and sends the shell away from the player: a player at
        // x=2 over a shell at x=3 gives +1. Equal x keeps the old direction.
        if (hittop.distance < 0.5f && hittop.collider && cooldown == 0 && hittop.collider.tag == "Player" && hittop.collider.GetComponent<Rigidbody2D>().velocity != new Vector2(0, 0))
        {
            cooldown = 0.2f;
            moving = !moving;
            if (moving == false)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            }
            if (Input.GetButton("Jump") == false)
            {
                hittop.collider.GetComponent<Rigidbody2D>().velocity = new Vector2(hittop.collider.GetComponent<Rigidbody2D>().velocity.x, 15);
            }
            if (Input.GetButton("Jump") == true)
            {
                hittop.collider.GetComponent<Rigidbody2D>().velocity = new Vector2(hittop.collider.GetComponent<Rigidbody2D>().velocity.x, 20);
            }
            if (hittop.collider.transform.position.x < transform.position.x)
            {
                xMoveDirection = 1;
            }
            if (hittop.collider.transform.position.x > transform.position.x)
            {
                xMoveDirection = -1;
            }
        }

        // Kicks only start a resting shell. A stomp in the same Update has already set cooldown,
        // so a stomp and a kick can't both fire in one frame.
        if (moving == false && hitleft.distance < 0.55f && hitleft.collider && cooldown == 0 && hitleft.collider.tag == "Player" && hitleft.collider.GetComponent<Rigidbody2D>().velocity != new Vector2(0, 0))
        {
            cooldown = 0.2f;
            moving = !moving;
            xMoveDirection = 1;
            source.PlayOneShot(kick);
        }

        if (moving == false && hitright.distance < 0.55f && hitright.collider && cooldown == 0 && hitright.collider.tag == "Player" && hitright.collider.GetComponent<Rigidbody2D>().velocity != new Vector2(0, 0))
        {
            cooldown = 0.2f;
            moving = !moving;
            xMoveDirection = -1;
            source.PlayOneShot(kick);
        }
    }

    /// <summary>
    /// Contact handles enemies the same way as the ahead probe, whether or not the shell is moving.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.transform.tag == "enemy" && collision.transform.GetComponent<Enemy>())
        {
            collision.gameObject.GetComponent<Transform>().rotation = new Quaternion(0, 0, 180, 0);
            collision.gameObject.GetComponent<BoxCollider2D>().enabled = false;
            collision.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 10);
        }
    }

    /// <summary>
    /// Negates the direction and plays bump. Update applies the new velocity on its next run.
    /// </summary>
    void Flip(){
        xMoveDirection *= -1;
        source.PlayOneShot(bump);
    }
}
