/*
 * Shows on and bon and hides off and boff while something sits within distance above the plate,
 * and the reverse otherwise.
 */
using UnityEngine;

public class pressureplate : MonoBehaviour {

    public GameObject on;
    public GameObject off;
    public GameObject bon;
    public GameObject boff;
    public float distance;


	// Use this for initialization
	void Start () {
	
	}
	
    void Update()
    {

        RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y-(.375f)), new Vector2(0, 1f));
      
        // A miss leaves hit.distance at 0, which the second test rules out.
        bool push = distance > hit.distance && (hit.distance != 0);

        on.SetActive(push);
        off.SetActive(!push);
        bon.SetActive(push);
        boff.SetActive(!push);

    }
}
