/*
 * Reloads the active scene on any frame in which no object tagged Player exists.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class playercheck : MonoBehaviour
{
    
    void Start()
    {
    }


    void Update()
    {
        if (GameObject.FindGameObjectsWithTag("Player").Length == 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }

    }
}
