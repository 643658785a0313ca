/*
 * Runs a platform that starts to shake when the player or a pickup stands on top. After maxTimer
 * seconds of unbroken contact it falls, and maxResTimer seconds after that it resets to its start
 * position. Stepping off early resets the countdown. resTimer equal to maxResTimer marks the idle
 * state, and both collision handlers check it.
 */
using UnityEngine;

public class doughut : MonoBehaviour
{
    public float maxTimer;
    public float Timer;
    public Material MatNormal;
    public Material MatActive;

    public float maxResTimer;
    public float resTimer;
    public float startX;
    public float startY;
    public float fallspeed;

    public float shakespeed;
    public float shaketimer;
    public float shakeX;
    public bool shake;
    public int shakeframe;

    // Start is called before the first frame update
    void Start()
    {
        // The platform stays kinematic until it falls; gravity 0.25 sets how fast it drops once it
        // is released.
        GetComponent<Rigidbody2D>().gravityScale = 0.25f;
        gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
        startX = transform.position.x;
        startY = transform.position.y;
    }

    // Update is called once per frame
    void Update()
    {
        // Timer stays negative for the whole fall and is refilled only by the reset below.
        if (Timer < 0)
        {
            gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
            Debug.Log("DoughnutFall");
            gameObject.GetComponent<MeshRenderer>().material = MatActive;
            shake = false;
            shakeframe = 0;
            // On the first falling frame, the platform snaps back from its shake offset before it
            // drops.
            if (resTimer == maxResTimer)
            {
                transform.position = new Vector2(startX, startY);
            }
            resTimer -= Time.deltaTime;
        }
        if (resTimer < 0)
        {
            Timer = maxTimer;
            resTimer = maxResTimer;
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            transform.position = new Vector2(startX, startY);
            gameObject.GetComponent<MeshRenderer>().material = MatNormal;
        }
        // Over four steps of shakespeed seconds each, the platform moves through startX, +0.0625,
        // startX, -0.0625.
        if (shake)
        {
            shaketimer += Time.deltaTime;
            if (shaketimer >= shakespeed)
            {
                shakeframe += 1;
                shaketimer = 0;
            }
            if (shakeframe > 3)
            {
                shakeframe = 0;
            }
            if (shakeframe ==0)
            {
                shakeX = startX ;
            }
            if (shakeframe ==1)
            {
                shakeX = startX +0.0625f;
            }
            if (shakeframe ==2)
            {
                shakeX = startX ;
            }
            if (shakeframe ==3)
            {
                shakeX = startX -0.0625f;
            }
            GetComponent<Transform>().position = new Vector3(shakeX, transform.position.y, transform.position.z);
        }
        // The fall speed is capped at fallspeed.
        if (GetComponent<Rigidbody2D>().velocity.y < -fallspeed)
        {
            GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x,-fallspeed);
        }
    }
    void OnCollisionStay2D(Collision2D other)
    {
        if (other.transform.tag == "Player" || other.transform.tag == "pickup")
        {
            // Only a body whose position is at least 0.5 above the platform's counts as standing
            // on it. Contact during the fall or the respawn wait is ignored.
            if (other.transform.position.y - 0.5f >= transform.position.y && resTimer == maxResTimer)
            {
                Debug.Log("DoughnutActive");
                Timer -= Time.deltaTime;
                gameObject.GetComponent<MeshRenderer>().material = MatActive;
                if (GetComponent<Rigidbody2D>().isKinematic) 
                {
                    shake = true;
                }
            }
        }
    }
    void OnCollisionExit2D(Collision2D other)
    {
        if (other.transform.tag == "Player" || other.transform.tag == "pickup")
        {
            
                // A maxTimer of 1 therefore needs one continuous second on top; leaving sooner
                // refills it.
                if (resTimer == maxResTimer)
                {
                    Timer = maxTimer;
                
                    gameObject.GetComponent<MeshRenderer>().material = MatNormal;
                    shake = false;
                    shakeframe = 0;
                    transform.position = new Vector2(startX, startY);
                }
        }
    }
}
