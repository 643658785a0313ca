/*
 * Each frame in LateUpdate, after all Update calls, copies sourceobject's rotation onto this
 * object.
 */
using UnityEngine;

public class Rotationcopy : MonoBehaviour {

    public GameObject sourceobject;

	// Use this for initialization
	void Start () {
	
	}

  
    
    void LateUpdate()
    {
        GetComponent<Transform>().rotation = sourceobject.GetComponent<Transform>().rotation;
    }
}
