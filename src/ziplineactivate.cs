using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Swaps the player for the zipline rider and points the camera at the rider.
/// </summary>
public class ziplineactivate : MonoBehaviour
{

    public GameObject Zip;
    public GameObject cam;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.SetActive(false);
            Zip.SetActive(true);
            cam.GetComponent<CameraSystem>().player =Zip;
        }

    }
}
