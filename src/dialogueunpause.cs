/*
 * Resumes the paused audio source whenever this object becomes enabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class dialogueunpause : MonoBehaviour {

	public AudioSource source;
	
    void OnEnable()
    {
		source.UnPause();
    }

    void Update()
    {
		
    }
}
