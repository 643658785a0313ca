/*
 * Spawns clothing in random lanes, and poles, once the zipline player is active, until the swag
 * score reaches 400. Update starts two repeating invokes once, guarded by active. Spawn checks the
 * score on swagtext at every call. At 400 or more it places an end item in all four lanes and
 * deactivates this spawner.
 */
using UnityEngine;

public class ziplinespawner : MonoBehaviour
{

    public int linelevel; // 1=line1, 2=line2 3=line3 4=line4
    public Vector3 line1;
    public Vector3 line2;
    public Vector3 line3;
    public Vector3 line4;
    public Vector3 newline;

    public GameObject article;
    public GameObject pole;
    public GameObject Player;

    public GameObject endclothing;
    public GameObject swagtext;

    public bool activate;
    public bool active;
    public int rand;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    //if the player joins start invoke ONCE
    void Update()
    {
        if(Player.gameObject.activeSelf == true)
        {
            activate = true;
        }

        // active keeps InvokeRepeating from being registered again every frame. Clothing spawns
        // after 2.5 s and then every 0.5 s. Poles spawn after 0.75 s and then every 2.5 s, always
        // at (40, -1, 1).
        if (activate == true && active == false)
        {
            active = true;
            InvokeRepeating("Spawn", 2.5f, 0.5f);
            InvokeRepeating("Polespawn", 0.75f, 2.5f);
        }



    }

    void Polespawn()
    {
        Instantiate(pole, new Vector3(40, -1, 1), transform.rotation);
    }

    void Spawn()
    {
        if (swagtext.GetComponent<frejaswagtracker>().swag < 400)
        {
            // The int overload excludes the upper bound, so rand is 1 to 4, one value per lane.
            // The spawner itself also moves to that lane.
            rand = Random.Range(1, 5);
            if (rand == 1)
            {
                transform.position = line1;
                newline = line1;
            }
            if (rand == 2)
            {
                transform.position = line2;
                newline = line2;
            }
            if (rand == 3)
            {
                transform.position = line3;
                newline = line3;
            }
            if (rand == 4)
            {
                transform.position = line4;
                newline = line4;
            }
            Debug.Log("spawn clothing");
            Instantiate(article, newline, transform.rotation);
        }
        // Deactivating the GameObject also stops Update, so activate is not set again from Player.
        if (swagtext.GetComponent<frejaswagtracker>().swag >= 400 && active == true)
        {
            Instantiate(endclothing, line1, transform.rotation);
            Instantiate(endclothing, line2, transform.rotation);
            Instantiate(endclothing, line3, transform.rotation);
            Instantiate(endclothing, line4, transform.rotation);
            activate = false;
            active = false;
            gameObject.SetActive(false);
        }
    }
}
