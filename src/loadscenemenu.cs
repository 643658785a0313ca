/*
 * While this object is below y = plane, shows the fade object and adds elapsed time to timer,
 * loading the scene once timer passes time. Falling faster than 0.5 units per second swaps in
 * fallingmat when one is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadscenemenu : MonoBehaviour
{
    public string scene;
    public GameObject fade;
    public float plane;
    public float time;
    public float timer;

    public Material fallingmat;



    void Start()
    {
        timer = 0;
    }


    void Update()
    {

        if (transform.position.y < plane)
        {
            print("load");
            fade.active = true;
            timer += Time.deltaTime;
        }

        if (timer > time)
        {
            SceneManager.LoadScene(scene);
        }

        if (GetComponent<Rigidbody2D>().velocity.y < -0.5f && fallingmat != null)
        {
            GetComponent<MeshRenderer>().material = fallingmat;
        }
        

    }
}
