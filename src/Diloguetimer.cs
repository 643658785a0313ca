/*
 * Waits time seconds, then activates next and disables itself so that happens once. On start it
 * can swap the actor's material and play a clip. Any collision plays a hit clip and pauses the
 * music source.
 */
using UnityEngine;

public class Diloguetimer : MonoBehaviour
{
    public float time;
    public bool start;
    public GameObject next;
    public GameObject actor;
    public Material emotion;
    public AudioSource source;
    public AudioSource musicsource;
    public AudioClip startclip;
    public AudioClip hitclip;

    // Start is called before the first frame update
    void Start()
    {
        if (actor != null && emotion != null)
        {
            actor.GetComponent<MeshRenderer>().material = emotion;
        }
        if (source != null && startclip != null)
        {
            source.PlayOneShot(startclip);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (time > 0)
        {
            time -= Time.deltaTime;
        }

        // start stays true if next is null, and the component keeps running without acting.
        if (time <= 0)
        {
            start = true;
        }

        if (start == true && next != null) 
        {
            next.SetActive(true);
            start = false;
            // Disabling this component stops Update, so next is activated only once.
            GetComponent<Diloguetimer>().enabled = false;
        }
        
    }
    void OnCollisionEnter2D(Collision2D collision)
    {
        if (source != null && hitclip != null)
        {
            source.PlayOneShot(hitclip);
        }
        if (musicsource != null)
        {
            musicsource.Pause();
        }
    }
}
