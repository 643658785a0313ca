/*
 * Loads the named scene when the key named by input is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class loadonbutton : MonoBehaviour
{
    public string input;
    public string scene;
    void Update()
    {
        if (Input.GetKeyDown(input))
        {
            Application.LoadLevel(scene);
        }
    }
}
