/*
 * Pulls a Player- or target-tagged object that enters this trigger into the hole. OnTriggerEnter2D
 * records the object, starts a five-second countdown and sets ending. Update then drags, spins and
 * shrinks the object each frame, shows the fade object once two seconds remain, and loads the
 * scene at zero.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Blackhole : MonoBehaviour
{
    public bool ending = false;
    public GameObject player;
    public float timer = 0f;
    public AudioSource source;
    public AudioClip sound;
    public GameObject fade;
    public string scene;
    // Start is called before the first frame update
    void Start()
    {
      timer = 0f;
      // An unset scene name falls back to the Menu scene.
      if (string.IsNullOrEmpty(scene))
      {
        scene = "Menu";
      }
    }

    // Update is called once per frame
    void Update()
    {
      if (ending)
      {
        player.GetComponent<Transform>().localPosition = Vector3.Lerp(player.transform.localPosition, transform.localPosition, 0.15f);
        player.GetComponent<Transform>().Rotate(new Vector3(0, 0, Time.deltaTime * 250));
        player.GetComponent<Transform>().localScale = Vector3.Lerp(player.transform.localScale, new Vector3(0, 0, 0), 0.1f);
        if (timer > 0f)
        {
          timer -= Time.deltaTime;
        }
        if (timer <= 2f)
        {
          fade.SetActive(true);
        }
        if(timer <= 0)
        {
          SceneManager.LoadScene(scene);
        }
      }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.transform.tag == "Player" || collision.transform.tag == "target")
        {
          if (ending == false)
          {
            // Kinematic stops physics from pushing the object back out while Update moves it.
            collision.transform.GetComponent<Rigidbody2D>().isKinematic = true;
            ending = true;
            player = collision.transform.gameObject;
            timer = 5f;
            source.PlayOneShot(sound);
            // Turning off the hole's collider, together with the ending check, stops a second
            // object from restarting the countdown.
            GetComponent<CircleCollider2D>().enabled = false;
          }
        }
    }
}
