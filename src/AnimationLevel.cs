using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimationLevel : MonoBehaviour
{
    public string LevelName;
    public bool Load = false;

    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame, so the scene loads on the first frame Load is true.
        if (Load == true)
        {
            SceneManager.LoadScene(LevelName);
        }
    }
}
