/*
 * Shows a scrolling gravity field sized to the object's scale. It sets the player's
 * playergravchange to a new gravity while the player is inside, and restores the default on exit.
 */
using UnityEngine;

public class gravitywell : MonoBehaviour
{
    public Vector2 newgravity;
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(transform.localScale.x, transform.localScale.y);
        // The collider is 0.1 world units smaller than the object: at scale 4, the size is 3.9/4 =
        // 0.975 local, or 3.9 in world units.
        GetComponent<BoxCollider2D>().size = new Vector2((transform.localScale.x -0.1f)/(transform.localScale.x), (transform.localScale.y  - 0.1f)/(transform.localScale.y));
        // Scrolls the texture by 1/16 every 0.1 s.
        InvokeRepeating("Scrollup", 0, 0.1f);
    }
    void Scrollup()
    {
        GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2 (0, GetComponent<MeshRenderer>().material.mainTextureOffset.y - (0.0625f));
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            collision.transform.GetComponent<playergravchange>().flipped = true;
            // With the multiplier 9.81 * 2, a newgravity of (0, 1) gives (0, 19.62). The exit
            // value (0, -19.62) is the same multiplier applied to (0, -1).
            collision.transform.GetComponent<playergravchange>().gravity = newgravity * 9.81f * 2;
        }
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            collision.transform.GetComponent<playergravchange>().flipped = false;
            collision.transform.GetComponent<playergravchange>().gravity = new Vector2(0, -19.62f);
        }
    }
}
