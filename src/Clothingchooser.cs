/*
 * Gives a pickup a random good or bad material on start. The first time the player touches it, the
 * material changes to a plus or minus version and a matching sound plays. The roll is kept in mat
 * so the trigger can tell which group was drawn, and used makes the pickup react only once.
 */
using UnityEngine;

public class Clothingchooser : MonoBehaviour {
    public Material good1;
    public Material good2;
    public Material good3;
    public Material good4;
    public Material good5;
    public Material bad1;
    public Material bad2;
    public Material bad3;
    public Material bad4;
    public Material bad5;
    public Material newmat;
    public Material plus5;
    public Material minus5;
    public Material plus99;
	public bool used;
    public AudioSource source;
    public AudioClip goodsound;
    public AudioClip badsound;
    public Material bondagebelt;
    public bool end;
    public int mat;
    // Use this for initialization
    void Start () {
        // Integer Random.Range excludes its upper bound, so the roll is 1 to 10, each with equal
        // chance. Rolls 1–5 pick a good material and 6–10 pick a bad one.
        mat = Random.Range(1, 11);
		if(mat == 1)
        {
            newmat = good1;
        }
        if (mat == 2)
        {
            newmat = good2;
        }
        if (mat == 3)
        {
            newmat = good3;
        }
        if (mat == 4)
        {
            newmat = good4;
        }
        if (mat == 5)
        {
            newmat = good5;
        }
        if (mat == 6)
        {
            newmat = bad1;
        }
        if (mat == 7)
        {
            newmat = bad2;
        }
        if (mat == 8)
        {
            newmat = bad3;
        }
        if (mat == 9)
        {
            newmat = bad4;
        }
        if (mat == 10)
        {
            newmat = bad5;
        }
        GetComponent<MeshRenderer>().material = newmat;
        // The end flag only replaces what is shown. The roll in mat still decides whether a touch
        // gives the plus or the minus result.
        if (end)
        {
            GetComponent<MeshRenderer>().material = bondagebelt;
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("clothinghit");
        // Other objects that enter the trigger are only logged.
        if (collision.transform.tag == "Player" && used == false)
        {
            used = true;
            // Exactly one of these two ranges matches any roll from Start, so each first touch
            // plays one sound.
            if (mat <= 5 && mat >= 1)
            {
                Debug.Log("+ swag");
                GetComponent<MeshRenderer>().material = plus5;
                source.PlayOneShot(goodsound);
            }
            if(mat >= 6 && mat <= 10)
            {
                Debug.Log("- swag");
                GetComponent<MeshRenderer>().material = minus5;
                source.PlayOneShot(badsound);
            }
        }
    }
}
