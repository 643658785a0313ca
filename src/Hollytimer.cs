/*
 * Counts a 60-second timer down on this object's TextMesh. At zero it swaps the open door for the
 * closed one, shows the fade object for five seconds, then loads the named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Hollytimer : MonoBehaviour
{
    public float time;

    public float fadetimer;

    public GameObject opendoor;
    public GameObject closedoor;

    public string scene;
    public GameObject fade;

	// Use this for initialization
	void Start ()
    {
        time = 60;

        opendoor.SetActive(true);
        closedoor.SetActive(false);

        fadetimer = 5f;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (time > 0)
        {
            time -= Time.deltaTime;
        }

        if (time < 0 || time == 0)
        {
            // Clamping to exactly zero is what lets the fade check below, which tests time == 0,
            // start.
            time = 0;
            opendoor.SetActive(false);
            closedoor.SetActive(true);
        }

        if (time == 0 && fadetimer > 0)
        {
            fadetimer -= Time.deltaTime;
            fade.SetActive(true);
        }


        if (fadetimer <= 0)
        {
            SceneManager.LoadScene(scene);
        }

        //updates the timer
        GetComponent<TextMesh>().text = "Time: " + Mathf.RoundToInt(time);

    }
}
