/*
 * Escape toggles pause by setting Time.timeScale to 0 or 1 and showing or hiding the menu. While
 * paused, R reloads the active scene and E loads "Menu". Both restore timeScale to 1, since the
 * scale carries over into the loaded scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class pause : MonoBehaviour
{
    public bool pauseToggle;

    public GameObject menu;

    void Start()
    {

        // Makes every scene start unpaused with the menu hidden.
        Time.timeScale = 1;

        menu.SetActive(false);
    }


    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (pauseToggle == true)
            {
                Time.timeScale = 1;
                menu.SetActive(false);
            }
            else
            {
                Time.timeScale = 0;
                menu.SetActive(true);
            }

            pauseToggle = !pauseToggle;

        }

        if (Time.timeScale == 0)
        {
            if (Input.GetKeyDown("r"))
            {
                
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                Time.timeScale = 1;
            }

            if (Input.GetKeyDown("e"))
            {
                
                SceneManager.LoadScene("Menu");
                Time.timeScale = 1;
            }

        }

    }
}
