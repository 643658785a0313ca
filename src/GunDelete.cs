/*
 * Handles a one-time gun pickup: touching the player hides the model, shows the held gun and a
 * message, then hides the message about four seconds later.
 */
using UnityEngine;

public class GunDelete : MonoBehaviour
{
    public GameObject visGun;
    public GameObject message;
    public GameObject model;
    public float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Zero means not yet collected; pickup sets 1, and the timer counts up to 5.
        if (timer != 0f && timer <5)
        {
            timer = timer + Time.deltaTime;
        }
        if (timer > 5f)
        {
            message.SetActive(false);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // The timer == 0 check keeps the pickup from repeating.
        if(other.gameObject.tag == "Player" && timer == 0f)
        {
            model.SetActive(false);
            Debug.Log("Gun End");
            visGun.SetActive(true);
            message.SetActive(true);
            timer = 1f;
        }
    }
}
