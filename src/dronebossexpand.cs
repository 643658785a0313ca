/*
 * Slides this part up to local y 0.22 while open is true and back to 0 when it is false. Two
 * particle systems run only while it is fully open.
 */
using UnityEngine;

public class dronebossexpand : MonoBehaviour
{
    public bool open;
    public GameObject particle1;
    public GameObject particle2;
    
    // Start is called before the first frame update
    void Start()
    {
        open = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(open)
        {
            // 0.01 per Update call, not scaled by time, so a full move from 0 to 0.22 takes 22
            // frames.
            GetComponent<Transform>().localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(0f, 0.22f, -0.1f), 0.01f);
        }
        if (!open)
        {
            GetComponent<Transform>().localPosition = Vector3.MoveTowards(transform.localPosition, new Vector3(0f, 0f, -0.1f), 0.01f);
        }
        // Exact comparison works because MoveTowards lands exactly on the target once within one
        // step.
        if (transform.localPosition.y == 0.22f)
        {
            // Checking isStopped avoids restarting the particles every frame.
            if (particle1.GetComponent<ParticleSystem>().isStopped)
            {
                particle1.GetComponent<ParticleSystem>().Play();
            }
            if (particle2.GetComponent<ParticleSystem>().isStopped)
            {
                particle2.GetComponent<ParticleSystem>().Play();
            }
        }
        if (transform.localPosition.y == 0)
        {
            if (particle1.GetComponent<ParticleSystem>().isPlaying)
            { 
                particle1.GetComponent<ParticleSystem>().Stop();
            }
            if (particle2.GetComponent<ParticleSystem>().isPlaying)
            {
                particle2.GetComponent<ParticleSystem>().Stop();
            }
        }
    }
}
