using UnityEngine;

public class clothingtravel : MonoBehaviour {
    public float speed;
    // Use this for initialization
    void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Moves in local space every frame, so speed is per frame, not per second.
        GetComponent<Transform>().Translate(-10 * speed, 1 * speed, 0);
        // Removed once its world x reaches 0 or less.
        if (transform.position.x <= 0)
        {
            Destroy(this.gameObject);
        }
    }
}
