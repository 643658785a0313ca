/*
 * Drives the 2D player from input each frame. Horizontal velocity comes from the Horizontal axis,
 * faster while Run is held. Jumping has variable height, and a floor box cast sets isGrounded.
 * Tagged objects beside the player are picked up while LeftShift is held and dropped when it is
 * released. A Y scale of 2 or -2 gives the player's up direction, so jump impulses, jump force and
 * the floor cast flip sign with it. hasSwung suspends horizontal control until the next landing.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public float playerSpeed = 10f;
	public float playerRunSpeed = 15f;
    public float playerJumpPower;
    public float InitialJumpPower;
    public float jumpTime;
    public float jumpTimeCounter;

	public bool facingLeft = true;
    public bool stopJumping;
    public float moveX;
    public AudioSource source;

    public bool isGrounded;

    public float xPos, yPos;

    public bool isSwinging;
    public bool hasSwung;

    public Vector2 ropeHook;

    public bool isCrouching;

    public AudioClip jumpsound;

    public GameObject holding;
    // Use this for initialization
    void Start () {
        source = GetComponent<AudioSource>();
    jumpTimeCounter = jumpTime;
    }
	
	// Update is called once per frame
	void Update () {

        xPos = transform.position.x;
        yPos = transform.position.y;


        PlayerMove();


        if (Input.GetKeyUp(KeyCode.LeftShift) && holding != null)
        {
            // Places the held object at the carry offset before unparenting it, which keeps that
            // world position, then hands it back to physics.
            holding.transform.localPosition = new Vector3(0.5f, -0.125f, 0.1f);
            holding.transform.parent = null;
            holding.GetComponent<Rigidbody2D>().simulated = true;
            holding = null;
        }
   
    }

	void PlayerMove()
	{
		

		moveX = Input.GetAxis("Horizontal");

		// Flips only when input points away from the facing, e.g. moveX -0.3 while facingLeft is
		// false.
		if (moveX < 0.0f && facingLeft == false)
		{
			FlipPlayer();
		}
		else if (moveX > 0.0f && facingLeft == true)
		{
			FlipPlayer();
		}

        
        // Falling along the player's own up (the sign of its Y scale) while off the ground ends
        // the jump, so jumping cannot restart mid-air.
        if (GetComponent<Rigidbody2D>().velocity.y * Mathf.Sign(transform.localScale.y) < -0.1f && !isGrounded)
        {
            stopJumping = true;
        }

        // Jump sets the initial velocity on press; HoldJump keeps adding force while held until
        // jumpTimeCounter runs out.
        if (Input.GetButtonDown("Jump") && !stopJumping && jumpTimeCounter > 0)
        {
            Jump();
        }

        // On the press frame both Jump and HoldJump run, so that frame spends two deltaTimes of
        // the budget.
        if (Input.GetButton("Jump") && !stopJumping && jumpTimeCounter > 0)
        {
          HoldJump();
        }

        if (Input.GetButtonUp("Jump"))
        {
            jumpTimeCounter = 0;
            stopJumping = true;
        }



        // While hasSwung is set, horizontal velocity is left to physics, so swing momentum carries
        // until landing.
        if (hasSwung == false)
        {
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(moveX * playerSpeed, gameObject.GetComponent<Rigidbody2D>().velocity.y);

            // Run overwrites the walk velocity set just above: with default speeds, moveX 1 gives
            // 15 instead of 10.
            if (Input.GetButton("Run"))
            {
                gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(moveX * playerRunSpeed, gameObject.GetComponent<Rigidbody2D>().velocity.y);
            }
        }


        // A 0.9 by 0.1 box starts 0.9 times half the Y scale from the centre and is cast toward
        // the feet. With Y scale 2 it starts 0.9 below and casts down; with -2 it starts 0.9 above
        // and casts up.
        RaycastHit2D floorcheck = Physics2D.BoxCast(new Vector2(transform.position.x, transform.position.y + (-0.9f * (transform.localScale.y * 0.5f))), new Vector2(0.9f, 0.1f), 0, new Vector2(0, -1 * (transform.localScale.y * 0.5f)));

        RaycastHit2D ischildright = Physics2D.Raycast(new Vector2(xPos + 0.4f, yPos - 0.25f), new Vector2(1, 0));

        RaycastHit2D ischildleft = Physics2D.Raycast(new Vector2(xPos - 0.4f, yPos - 0.25f), new Vector2(-1, 0));

        // A pickup needs a non-kinematic Rigidbody2D within half a unit on the side the player
        // faces, and an empty hand.
        if (Input.GetKey(KeyCode.LeftShift) && ischildright.distance < 0.5f && ischildright.collider != null && ischildright.collider.GetComponent<Rigidbody2D>() && !ischildright.collider.GetComponent<Rigidbody2D>().isKinematic && ischildright.collider.gameObject != null)
        {   

            if (ischildright.collider.tag == "pickup" || ischildright.collider.tag == "shellPickup")
            {
                if (facingLeft == false && holding == null)
                {
                    holding = ischildright.collider.gameObject;
                    Pickup();
                }
            }
        }

        if (Input.GetKey(KeyCode.LeftShift) && ischildleft.distance < 0.5f && ischildleft.collider != null && ischildleft.collider.GetComponent<Rigidbody2D>() && !ischildleft.collider.GetComponent<Rigidbody2D>().isKinematic && ischildleft.collider.gameObject != null)
        {

            if (ischildleft.collider.tag == "pickup" || ischildleft.collider.tag == "shellPickup")
            {
                if (facingLeft == true && holding == null)
                {
                    holding = ischildleft.collider.gameObject;
                    Pickup();
                }
            }
        }


        // A zero distance, which also covers no hit at all, never grounds the player. If the hit
        // is closer than 0.1 but on an excluded tag, or exactly 0.1, neither reset below applies
        // and isGrounded keeps its previous value.
        if (floorcheck.distance < 0.1f && floorcheck.distance != 0 && floorcheck.collider.tag != "enemy" && floorcheck.collider.tag != "bounce" && floorcheck.collider.tag != "shellPickup" && floorcheck.collider.tag != "shell" && Time.timeScale == 1)
        {
            isGrounded = true;

            // A landing with Space held leaves the budget as it was, so holding the key does not
            // refill a new jump.
            if (!Input.GetKey(KeyCode.Space))
            {
                jumpTimeCounter = jumpTime;
            }
            stopJumping = false;
        }
        if (floorcheck.distance == 0)
        {
            isGrounded = false;
        }

		if (floorcheck.distance > 0.1f) {
			isGrounded = false;
		}
		
		if (isSwinging == true && isGrounded == false)
		{
			hasSwung = true;
		}

		if (hasSwung == true && isGrounded == true)
		{
			hasSwung = false;
		}


		


	}


    void Jump()
    {
        if (isGrounded)
        {
            source.PlayOneShot(jumpsound);

            // Only the exact Y scales 2 and -2 get a jump velocity; any other scale plays the
            // sound but adds no impulse.
            if (transform.localScale.y == 2)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, InitialJumpPower);
            }
      

            if (transform.localScale.y == -2)
            {
                GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, InitialJumpPower * -1);
            }
            isGrounded = false;
        }
        // Even when not grounded, pressing Jump detaches the player from any platform parent and
        // spends one frame of budget.
        transform.parent = null;
        isGrounded = false;
        jumpTimeCounter -= Time.deltaTime;
    }

    /// <summary>
    /// With jumpTime 0.3 at 60 fps, the held force lasts about 18 frames.
    /// </summary>
    void HoldJump()
    {
        transform.parent = null;

        if (transform.localScale.y == 2)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector3.up * playerJumpPower);
        }
 

        if (transform.localScale.y == -2)
        {
            GetComponent<Rigidbody2D>().AddForce(Vector3.down * playerJumpPower);
        }
        isGrounded = false;
        jumpTimeCounter -= Time.deltaTime;

    }

	void FlipPlayer()
	{
		facingLeft = !facingLeft;

		Vector3 theScale = gameObject.transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
		theScale.z = 1;
    }

    /// <summary>
    /// Stops the object's simulation and parents it to the player at the carry offset. The else
    /// path restores it if the parent assignment did not hold.
    /// </summary>
    void Pickup()
    {
        holding.GetComponent<Rigidbody2D>().simulated = false;
        holding.transform.parent = transform;
        if (holding.transform.parent == transform)
        {
            holding.transform.localPosition = new Vector3(0.5f, -0.125f, -0.2f);
        }
        else
        {
            holding.GetComponent<Rigidbody2D>().simulated = true;
            holding = null;
        }
    }

}
