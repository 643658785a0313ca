using UnityEngine;

public class breakableblock : MonoBehaviour
{
    public GameObject effect;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
      // Uses the other body's own speed above 8, not relative speed; that object must have a
      // Rigidbody2D.
      if (collision.transform.GetComponent<Rigidbody2D>().velocity.magnitude > 8)
      {
        // Destroy takes effect after the frame, so this transform is still usable below.
        Destroy(gameObject);
        Instantiate(effect, transform.position, transform.rotation, transform.parent);
      }
    }
}
