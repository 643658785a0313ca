/*
 * Moves the menu camera along an L-shaped path. It scrolls vertically between floor and roof only
 * at x = 0, and horizontally between leftwall and rightwall only while resting on the floor.
 * Clamps snap it back into bounds at z -10. A left click on a collider tagged "Slav" that has a
 * Rigidbody2D flings it toward the target object.
 */
using UnityEngine;

public class menucamera : MonoBehaviour {

    public float roof;
    public float floor;
    public float position;
    public float speed;
    public float leftwall;
    public float rightwall;

   
    public float theSpeedAtWhichThoseObjBoysGetYeetedXD;
    public GameObject thingToGoToWhenYouYeetTheObjBoyXD;
    private Camera cam;
    
    // Use this for initialization
    void Start () {

        cam = GetComponent<Camera>();
        
        // Unlocks and shows the cursor so the click handling below can be used.
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

    }

    // Update is called once per frame
    void Update () {

        if(transform.position.x == 0)
        {
        //allows movement of camera
        float vertical = Input.GetAxis("Vertical") * speed * Time.deltaTime;

        transform.Translate(0, vertical, 0);
        }

        //makes sure the camera stays in bounds
        if (transform.position.y < floor)
        {
         
            transform.position = new Vector3(0, floor, -10);
        }
        if (transform.position.y > roof)
        {
            transform.position = new Vector3(0, roof, -10);
        }

        // Requires y to be exactly equal to floor, which the floor clamp above sets when the
        // camera overshoots downward.
        if (transform.position.y == floor)
        {
            float horizontal = Input.GetAxis("Horizontal") * speed * Time.deltaTime;

            transform.Translate(horizontal, 0, 0);
        }
        // The side clamps also force y to floor, since horizontal movement only happens there.
        if (transform.position.x < leftwall)
        {
            transform.position = new Vector3(leftwall, floor, -10);
        }
        if (transform.position.x > rightwall)
        {
            transform.position = new Vector3(rightwall, floor, -10);
        }

        // Keeps the two paths apart: a camera above the floor but off x = 0 is snapped to (0,
        // floor).
        if(transform.position.y > floor)
        {
            if(transform.position.x != 0)
            {
                transform.position = new Vector3(0, floor, -10);
            }
        }

        if(Input.GetMouseButtonDown(0))
        {
            Vector2 clickPos = cam.ScreenToWorldPoint(Input.mousePosition);
            // Gathers every collider within 0.1 world units of the click; the first one tagged
            // "Slav" is used.
            Collider2D[] colls = Physics2D.OverlapCircleAll(clickPos, 0.1f);

        
            GameObject clickedObj = null;
            foreach (Collider2D coll in colls)
            {
                if (coll.tag == "Slav")
                {
                    clickedObj = coll.gameObject;
                    break;
                }
            }

            if (clickedObj == null) return;

            Rigidbody2D rb = clickedObj.GetComponent<Rigidbody2D>();
            if (rb == null) return;
      
            // The offset is not normalized, so an object 4 units from the target gets twice the
            // impulse of one 2 units away.
            rb.AddForce((thingToGoToWhenYouYeetTheObjBoyXD.transform.position - clickedObj.transform.position) * theSpeedAtWhichThoseObjBoysGetYeetedXD, ForceMode2D.Impulse);
        }
    }
}
