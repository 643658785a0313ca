/*
 * Ends the level when the player enters the trigger: it freezes time, plays a victory clip, then
 * shows text, fades and loads scenename on a 12-second real-time countdown.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class endball : MonoBehaviour
{
    public float timer;
    public bool win;
    public GameObject endscreen;
    public GameObject endfade;
    public GameObject text;
    public AudioSource source;
    public AudioClip clip;
    public string scenename;
    // Start is called before the first frame update
    void Start()
    {
        timer = 12f;
    }

    // Update is called once per frame
    void Update()
    {
        if(source == null)
        {
            // Falls back to the player's own AudioSource when none is assigned.
            source = GameObject.FindGameObjectWithTag("Player").GetComponent<AudioSource>();
        }
        if(win == true)
        {
            // Unscaled time is needed because timeScale is 0 after the win. The text appears 4 s
            // after the win, the fade at 9 s, and the load at 12 s.
            timer -= Time.unscaledDeltaTime;
            if (timer <= 0)
            {
                SceneManager.LoadScene(scenename);
                // Restores normal speed, since timeScale would otherwise stay at 0.
                Time.timeScale = 1f;
            }
            if(timer <= 8)
            {
                text.SetActive(true);
            }
            if(timer <= 3)
            {
                endfade.SetActive(true);
            }
        }
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            win = true;
            Debug.Log("LevelComplete!");
            Time.timeScale = 0f;
            source.Stop();
            // Moves the player to z = -5 and disables its PlayerHealth so nothing damages it
            // during the end screen.
            collision.GetComponent<Transform>().position = new Vector3(collision.transform.position.x, collision.transform.position.y, -5);
            collision.GetComponent<PlayerHealth>().enabled = false;
            endscreen.SetActive(true);
            source.clip = clip;
            source.loop = false;
            source.Play();
        }
    }
}
