using UnityEngine;

/// <summary>
/// Shows the count out of 420 and activates fademanager once it is reached.
/// </summary>
public class frejaswagtracker : MonoBehaviour
{
    public int swag;
    public GameObject fademanager;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The text is rebuilt every frame.
        GetComponent<TextMesh>().text = "Swag: " + swag + "/420";
        if (swag >= 420)
        {
            fademanager.SetActive(true);
        }
    }
}
