using UnityEngine;

public class bulletsound : MonoBehaviour
{
  public AudioClip shoot;
  public AudioSource source;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Plays for any collider entering the trigger, whatever its tag.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision) {
      source.PlayOneShot(shoot);
    }
}
