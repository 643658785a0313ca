/*
 * Moves the zipline rider between four lane positions with W and S, and changes the swag score on
 * text when the rider touches clothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Ziplineplayer : MonoBehaviour
{

    public int linelevel; // 1=line1, 2=line2 3=line3 4=line4
    public Vector3 line1;
    public Vector3 line2;
    public Vector3 line3;
    public Vector3 line4;

    

    public GameObject text;

    // Start is called before the first frame update
    void Start()
    {
        // Level 0 is an entry glide toward line1 at a slower rate. It becomes level 1 once x
        // passes 18.9, or earlier if W is pressed.
        linelevel = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // Once above 0, W and S keep the level within 1 to 4. S does nothing at 1 or 0.
        if (Input.GetKeyDown("w") && linelevel < 4)
        {
            linelevel++;
        }
        if (Input.GetKeyDown("s") && linelevel >1)
        {
            linelevel--;
        }

        //if move up or down lerp accordingly

        if(linelevel == 1)
        {
            // Lerping by deltaTime·10 closes that fraction of the remaining gap each frame, about
            // a sixth at 60 fps, which gives an eased approach.
            transform.position = Vector3.Lerp(transform.position, line1, Time.deltaTime * 10f);
        }
        if (linelevel == 2)
        {
            transform.position = Vector3.Lerp(transform.position, line2, Time.deltaTime * 10f);
        }
        if (linelevel == 3)
        {
            transform.position = Vector3.Lerp(transform.position, line3, Time.deltaTime * 10f);
        }
        if (linelevel == 4)
        {
            transform.position = Vector3.Lerp(transform.position, line4, Time.deltaTime * 10f);
        }

        if (linelevel == 0)
        {
            transform.position = Vector3.Lerp(transform.position, line1, Time.deltaTime * 2.5f);
        }
        if(transform.position.x>18.9 && linelevel ==0)
        {
            linelevel = 1;
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
       //if hit a thing
       if(collision.GetComponent<Clothingchooser>())
        {
            // mat 1 to 5 adds 5 and mat 6 to 10 subtracts 5. Other values change nothing. A
            // clothingend adds 99.
            if(collision.GetComponent<Clothingchooser>().mat<=5 && collision.GetComponent<Clothingchooser>().mat >= 1)
            {
                text.GetComponent<frejaswagtracker>().swag +=5;
            }
            if (collision.GetComponent<Clothingchooser>().mat >=6 && collision.GetComponent<Clothingchooser>().mat<= 10)
            {
                text.GetComponent<frejaswagtracker>().swag -=5;
            }
        }
       if(collision.GetComponent<clothingend>())
        {
            text.GetComponent<frejaswagtracker>().swag +=99;
        }
    }
}
