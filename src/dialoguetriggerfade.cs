/*
 * Once the DialougueTrigger on this object has shown all its sentences, shows the fade, counts
 * down five seconds from then and loads level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class dialoguetriggerfade : MonoBehaviour {

	public GameObject fade;
	public float timer;
	
	public string level;
	
    void Start()
    {
        timer = 5;
    }

    void Update()
    {
		if (GetComponent<DialougueTrigger> ().dialogue.sentences.Length == GetComponent<DialougueTrigger>().current) {
			fade.SetActive (true);
		}
		if (fade.activeSelf) {
			timer -= Time.deltaTime;
		}
		if (timer <= 0) {
			SceneManager.LoadScene (level);
		}
    }
}
