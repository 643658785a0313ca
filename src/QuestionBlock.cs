/*
 * Turns the block into a one-time bump box. Update casts a ray straight down, and when it finds a
 * Player within 0.75 units moving upward faster than 0.5, it swaps in usedmat and sets used. From
 * then on the item is shown and slides up until it rests one unit above the block, where its
 * collider is enabled. Meanwhile blockframe steps the block through a short bounce around startY.
 */
using UnityEngine;

public class QuestionBlock : MonoBehaviour {

    public GameObject item;
    public Material usedmat;
    public float itemY;
    public bool used;
    public float startY;
    public int blockframe;
    public float blockTime;


void Start () {
        startY = gameObject.transform.position.y;
        // The item starts hidden and not solid; its collider is turned on only once it has fully
        // risen.
        item.GetComponent<BoxCollider2D>().enabled = false;
        item.SetActive(false);
	
	}
	
	void Update () {

        RaycastHit2D hit = Physics2D.Raycast(gameObject.transform.position, new Vector2(0, -1 ));

        if (hit.collider != null && (hit.collider.tag == "Player" && hit.distance < .75f))
            {
            if (hit.transform.GetComponent<Rigidbody2D>().velocity.y > .5f)
            {
                gameObject.GetComponent<MeshRenderer>().material = usedmat;
                used = true;
            }
        }



        if (used == true)
        {

            // The item rises at 2 units per second, about 0.033 per frame at 60 fps, so an item
            // starting level with the block takes half a second.
            if (item.transform.position.y < gameObject.transform.position.y + 1)
            {
                item.GetComponent<Transform>().position = new Vector3(item.transform.position.x, item.transform.position.y + Time.deltaTime * 2, gameObject.transform.position.z + .1f);
            }
            item.SetActive(true);

            // Snaps the item to exactly one unit above the block, dropping the last step's
            // overshoot and lining its x up with the block.
            if (item.transform.position.y >= gameObject.transform.position.y + 1)
            {
                item.GetComponent<BoxCollider2D>().enabled = true;
                item.GetComponent<Transform>().position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y+1, gameObject.transform.position.z + .1f);
            }


            blockTime = blockTime + Time.deltaTime;

            // At 60 fps one frame (about 0.0167 s) is under 0.02, so blockframe advances every
            // second frame and the bounce takes about 12 frames; it stops at 6, which leaves the
            // block at startY.
            if (blockTime >= .02f && blockframe < 6) //shakes the box
            {
                blockTime = 0;
                blockframe = blockframe + 1;
            }



            // Assigning a Vector2 to the position also sets the block's z to 0.
            if (blockframe == 6) //6
            {
                gameObject.GetComponent<Transform>().position = new Vector2(gameObject.transform.position.x, startY);
            }
            if (blockframe == 0) //0
            {
                gameObject.GetComponent<Transform>().position = new Vector2(gameObject.transform.position.x, startY + 0.125f);
            }
            if (blockframe == 1) //1
            {
                gameObject.GetComponent<Transform>().position = new Vector2(gameObject.transform.position.x, startY + 0.1875f);
            }
            if (blockframe == 2) //2
            {
                gameObject.GetComponent<Transform>().position = new Vector2(gameObject.transform.position.x, startY + 0.25f);
            }
            if (blockframe == 3) //3
            {
                gameObject.GetComponent<Transform>().position = new Vector2(gameObject.transform.position.x, startY + 0.25f);
            }
            if (blockframe == 4) //4
            {
                gameObject.GetComponent<Transform>().position = new Vector2(gameObject.transform.position.x, startY + 0.1875f);
            }
            if (blockframe == 5) //5
            {
                gameObject.GetComponent<Transform>().position = new Vector2(gameObject.transform.position.x, startY + 0.125f);
            }

        }
    
    }

}
