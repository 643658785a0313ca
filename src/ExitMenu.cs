using UnityEngine;

/// <summary>
/// Once this object falls below plane, shows the fade and quits after time seconds.
/// </summary>
public class ExitMenu : MonoBehaviour
{
    public GameObject fade;
    public float plane;
    public float time;
    public float timer;
    // Start is called before the first frame update
    void Start()
    {
        timer = 0f;
    }

    // Update is called once per frame
    void Update()
    {
        if (transform.position.y < plane)
        {
            print("EXIT");
            fade.active = true;
            // The timer only advances while the object is below plane.
            timer = timer + Time.deltaTime;
        }
        if (timer > time)
        {
            Application.Quit();
        }

    }
}
