/*
 * A one-shot pickup. The first touch by the player swaps in usedmat and plays the good sound, and
 * the used flag blocks any repeat. Other objects entering the trigger are only logged.
 */
using UnityEngine;

public class clothingend : MonoBehaviour {
	public bool used;
    public AudioSource source;
    public AudioClip goodsound;
    public Material usedmat;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("clothinghit");
        if (collision.transform.tag == "Player" && used == false)
        {
            // The flag is set before the effects run, so touches after the first one change
            // nothing.
            used = true;

                Debug.Log("+ swag");
                GetComponent<MeshRenderer>().material = usedmat;
                source.PlayOneShot(goodsound);
            
        }
    }
}
