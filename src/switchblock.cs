/*
 * Flips a global on/off state when a jumping player hits this block from below, and bumps the
 * block up and back. The static `on` is shared by every switchblock. Each one redraws its material
 * from it every frame, so all of them show the same state. A hit sets cooldown and starts a
 * six-step bump driven by blockTime and blockframe.
 */
using UnityEngine;

public class switchblock : MonoBehaviour
{
    /// <summary>
    /// Static, so each instance's Start sets it back to true.
    /// </summary>
    public static bool on;
    public bool used;

    public float startY;
    public int blockframe;
    public float blockTime;

    public float cooldown;

    public Material onMat;
    public Material offMat;

    public AudioClip switchsound;
    public AudioSource source;

    // Start is called before the first frame update
    void Start()
    {
        cooldown = 0;
        startY = transform.position.y;
        on = true;
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit2D hit = Physics2D.BoxCast(transform.position, new Vector2(0.5f, 0.1f), 0, new Vector2(0, -1));
        if (hit.collider != null)
        {
            if (hit.collider.tag == "Player" && cooldown == 0 && hit.distance < 0.6f)
            {
                // The cast points down, so it finds a player below the block. Requiring isGrounded
                // to be false limits it to a player jumping into the block. The hit object needs a
                // PlayerController.
                if (hit.transform.GetComponent<PlayerController>().isGrounded == false)
                {
                    blockframe = 0;
                    used = true;
                    on = !on;
                    // 0.25 s is longer than the bump (six steps of 0.02 s), so one jump can't
                    // toggle twice.
                    cooldown = 0.25f;
                    source.PlayOneShot(switchsound);
                }
            }
        }

        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;
        }

        if (cooldown < 0)
        {
            cooldown = 0;
        }

        if (on)
        {
            GetComponent<MeshRenderer>().material = onMat;
        }


        if (!on)
        {
            GetComponent<MeshRenderer>().material = offMat;
        }

        if (used)
        {
            blockTime += Time.deltaTime;

            if (blockTime >= 0.02f && blockframe < 6)
            {
                blockTime = 0;
                blockframe += 1;
            }

            // For frames 0 to 5 the block sits 0.125, 0.1875, 0.25, 0.25, 0.1875 and 0.125 above
            // startY. Frame 6 restores startY and ends the bump.
            if (blockframe == 6)
            {
                used = false;
                this.GetComponent<Transform>().position = new Vector2(transform.position.x, startY);
            }

            if (blockframe == 0)
            {
                this.GetComponent<Transform>().position = new Vector2(transform.position.x, startY + 0.125f);
            }

            if (blockframe == 1)
            {
                this.GetComponent<Transform>().position = new Vector2(transform.position.x, startY + 0.1875f);
            }

            if (blockframe == 2)
            {
                this.GetComponent<Transform>().position = new Vector2(transform.position.x, startY + 0.25f);
            }

            if (blockframe == 3)
            {
                this.GetComponent<Transform>().position = new Vector2(transform.position.x, startY + 0.25f);
            }

            if (blockframe == 4)
            {
                this.GetComponent<Transform>().position = new Vector2(transform.position.x, startY + 0.1875f);
            }

            if (blockframe == 5)
            {
                this.GetComponent<Transform>().position = new Vector2(transform.position.x, startY + 0.125f);
            }


        }
    }
}
