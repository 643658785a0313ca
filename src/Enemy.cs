/*
 * Walks a 2D enemy left or right and turns it around at obstacles. It dies when the player lands
 * on it, bouncing the player upward. The walk cycle alternates two materials, and the body is
 * removed shortly after death or after falling below y = -10.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public int enemySpeed;
    public int xMoveDirection; //- 1 = left, 1 = right
    public Material walk1;
    public Material walk2;
    public Material dead;
    public int frame;
    public float time;
    public bool isDead;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // A 1 x 0.1 box is cast upward from the enemy's centre; a player hit closer than 0.5
        // counts as a stomp.
        RaycastHit2D hittop = Physics2D.BoxCast(new Vector2(transform.position.x, transform.position.y), new Vector2(1f, 0.1f), 0, new Vector2(0, 1));
        // Starts 0.35 units ahead in the walking direction, so the ray does not hit the enemy's
        // own collider.
        RaycastHit2D hitahead = Physics2D.Raycast(new Vector2(GetComponent<Transform>().position.x + ((0.35f) * xMoveDirection), transform.position.y), new Vector2(xMoveDirection, 0));
        if(hittop.distance < 0.5f && hittop.collider && hittop.collider.tag == "Player" && isDead == false && GetComponent<BoxCollider2D>().enabled == true)
        {
            isDead = true;
            // Holding Jump during the stomp gives a bounce of 20 instead of 15.
            if (!Input.GetButton("Jump"))
            {
                hittop.collider.GetComponent<Rigidbody2D>().velocity = new Vector2(hittop.collider.GetComponent<Rigidbody2D>().velocity.x, 15f);
            }
            if (Input.GetButton("Jump"))
            {
                hittop.collider.GetComponent<Rigidbody2D>().velocity = new Vector2(hittop.collider.GetComponent<Rigidbody2D>().velocity.x, 20f);
            }
        }
        if (isDead == false)
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(xMoveDirection * enemySpeed, gameObject.GetComponent<Rigidbody2D>().velocity.y);
        }
        
        // Any non-player collider within 0.15 ahead reverses the direction.
        if(hitahead.distance < 0.15f && hitahead.collider && hitahead.collider.tag != "Player" && isDead == false)
        {
            Flip();
        }
        if (GetComponent<Transform>().position.y < -10f)
        {
            Destroy(gameObject);
        }
        // After death, time is no longer reset, so removal at time > 1 comes 0.75 to 1 s after the
        // stomp, depending on the last frame advance.
        time += Time.deltaTime;
        if(time > 0.25 && isDead == false)
        {
            frame += 1;
            time = 0;
        }
        if(frame > 1)
        {
            frame = 0;
        }
        if(frame == 0 && isDead == false)
        {
            GetComponent<MeshRenderer>().material = walk1;
        }
        if(frame == 1 && isDead == false)
        {
            GetComponent<MeshRenderer>().material = walk2;
        }
        if(isDead == true)
        {
            GetComponent<MeshRenderer>().material = dead;
            GetComponent<Rigidbody2D>().velocity = new Vector2 (0, 0);
            GetComponent<Rigidbody2D>().isKinematic = true;
            // Disabling the collider also makes the stomp condition above false, so the kill
            // happens once.
            GetComponent<BoxCollider2D>().enabled = false;
            if(time > 1f)
            {
                Destroy(gameObject);
            }
        }
    }
    void Flip()
    {
        xMoveDirection = xMoveDirection * -1;
    }
}
