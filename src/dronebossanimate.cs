/*
 * Loops a 12-frame material animation at 0.1 s per frame that plays mat through mat6 and back down
 * to mat1, a 1.2 s ping-pong.
 */
using UnityEngine;

public class dronebossanimate : MonoBehaviour
{
    public Material mat;
    public Material mat1;
    public Material mat2;
    public Material mat3;
    public Material mat4;
    public Material mat5;
    public Material mat6;
    public int frame;
    public float timer;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(timer > 0)
        {
            timer -= Time.deltaTime;
        }
        // With timer starting at 0, the first Update already moves to frame 1.
        if(timer <= 0)
        {
            frame += 1;
            timer = 0.1f;
        }
        // Wrapping at 12 makes frame 0 and frame 6 the only single appearances (mat and mat6); all
        // the others show twice per cycle.
        if(frame >= 12)
        {
            frame = 0;
        }
        if(frame == 0)
        {
            GetComponent<MeshRenderer>().material = mat;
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
        if (frame == 5)
        {
            GetComponent<MeshRenderer>().material = mat5;
        }
        if (frame == 6)
        {
            GetComponent<MeshRenderer>().material = mat6;
        }
        if (frame == 7)
        {
            GetComponent<MeshRenderer>().material = mat5;
        }
        if (frame == 8)
        {
            GetComponent<MeshRenderer>().material = mat4;
        }
        if (frame == 9)
        {
            GetComponent<MeshRenderer>().material = mat3;
        }
        if (frame == 10)
        {
            GetComponent<MeshRenderer>().material = mat2;
        }
        if (frame == 11)
        {
            GetComponent<MeshRenderer>().material = mat1;
        }
    }
}
