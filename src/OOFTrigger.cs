using UnityEngine;
using UnityEngine.SceneManagement;

public class OOFTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        
	}

    /// <summary>
    /// Any collider entering the trigger, of any tag, reloads this fixed scene.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        SceneManager.LoadScene("Level11FallShort");
    }






}
