using UnityEngine;

/// <summary>
/// Flicker that picks a random frame every 0.05 s.
/// </summary>
public class taser : MonoBehaviour
{

    public Material mat1;
    public Material mat2;
    public Material mat3;
    public Material mat4;
    public int frame;
    public float timer;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }

        if (timer <= 0)
        {
            // The upper bound is exclusive, giving 0 to 4. Frame 0 keeps the current material.
            frame = Random.Range(0, 5);
            timer = 0.05f;
        }

        if (frame == 1)
        {
            GetComponent<MeshRenderer>().material = mat1;
        }

        if (frame == 2)
        {
            GetComponent<MeshRenderer>().material = mat2;
        }

        if (frame == 3)
        {
            GetComponent<MeshRenderer>().material = mat3;
        }

        if (frame == 4)
        {
            GetComponent<MeshRenderer>().material = mat4;
        }
    }
}
