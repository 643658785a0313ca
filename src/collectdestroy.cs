using UnityEngine;

public class collectdestroy : MonoBehaviour {
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "target")
        {
            Debug.Log("clover");

        }
        // Any trigger contact destroys it. The tag only affects the log.
        Destroy(this.gameObject);
    }
}
