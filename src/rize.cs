using UnityEngine;

public class rize : MonoBehaviour {

    public float speed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Moves along local y at speed units per second; a negative speed sinks it.
        transform.Translate(0.0f, speed * Time.deltaTime, 0.0f);
    }
}
