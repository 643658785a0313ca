/*
 * Toggles between two materials at random intervals to make a flicker.
 */
using UnityEngine;

public class flickeringmaterial : MonoBehaviour
{
    public Material mat1;
    public Material mat2;
    public float timer;
    public bool on;

    // Update is called once per frame
    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        if (timer <= 0)
        {
            // Random.Range with ints excludes 50, so the gap is 0 to 0.49 s; a 0 gap toggles again
            // on the next frame.
            timer = (Random.Range(0, 50))* 0.01f;
            on = !on;
        }
        if (on == true)
        {
            GetComponent<MeshRenderer>().material = mat1;
        }
        if(on == false)
        {
            GetComponent<MeshRenderer>().material = mat2;
        }
    }
}
