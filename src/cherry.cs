using UnityEngine;

public class cherry : MonoBehaviour {
    public bool cutoff;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            if (cutoff == false)
            {
                Debug.Log("Chery");
                // Instantiating a component clones its whole GameObject.
                Instantiate(other);
                Destroy(this.gameObject);
                // Destroy is deferred, so this line still runs and blocks a repeat in the same
                // frame.
                cutoff = true;

            }
        }
    }
}
