/*
 * When a 3D collider tagged Player enters this trigger, loads the scene named by LevelName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class russiaendtrigger : MonoBehaviour {

    public string LevelName;


    void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("youescaped");
            SceneManager.LoadScene(LevelName);
        }
}
}
