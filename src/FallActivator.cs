using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads LevelName when this object drops below Plane, which acts as a fall reset.
/// </summary>
public class FallActivator : MonoBehaviour
{
    public string LevelName;
    public float Plane;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (gameObject.transform.position.y < Plane)
        {
            SceneManager.LoadScene(LevelName);
        }
    }
}
