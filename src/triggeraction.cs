/*
 * Shows action while the player is inside this trigger. Once objectactive clears, it hides action
 * again unless keeponexit is set.
 */
using UnityEngine;

public class triggeraction : MonoBehaviour
{

    public GameObject action;

    public bool objectactive;
    public bool keeponexit;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            Debug.Log("owo whats this");
            objectactive = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        Debug.Log("bye");
        // Any collider leaving clears the flag, not only the player.
        objectactive = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (objectactive)
        {
            action.SetActive(true);
        }

        if(!objectactive && keeponexit==false)
        {
            action.SetActive(false);
        }

    }
}
