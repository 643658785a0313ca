using UnityEngine;

/// <summary>
/// Holds the body kinematic until timer runs out, then lets it fall.
/// </summary>
public class tnttimer : MonoBehaviour
{

    public float timer;

    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        if(timer <=0 && GetComponent<Rigidbody2D>().isKinematic ==true)
        {
            GetComponent<Rigidbody2D>().isKinematic = false;
        }
        if(transform.position.y <-5)
        {
            // Only logs once the body is below y = -5.
            Debug.Log("tnt");
        }
    }
}
