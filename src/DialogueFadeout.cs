/*
 * Counts timer down each frame, shows the fade object once under five seconds remain, and loads
 * the named scene when it reaches zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogueFadeout : MonoBehaviour {

    public float timer;
    public string scene;

    public GameObject fade;
	void Start () {
		
	}
	
	void Update () {

        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        if (timer < 5)
        {
            fade.SetActive(true);
        }
        if (timer <= 0)
        {
            SceneManager.LoadScene(scene);
        }
    }
}
