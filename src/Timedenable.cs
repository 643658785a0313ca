using UnityEngine;

/// <summary>
/// Activates next 0.1 s after start, then keeps calling SetActive every frame.
/// </summary>
public class Timedenable : MonoBehaviour
{

    public GameObject next;
    public float time;

    // Start is called before the first frame update
    void Start()
    {
        // This overrides any value set in the Inspector.
        time = 0.1f;
    }

    // Update is called once per frame
    void Update()
    {
        if (time > 0)
        {
            time -= Time.deltaTime;
        }

        if (time <= 0)
        {
            next.SetActive(true);
        }
    }
}
