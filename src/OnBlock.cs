/*
 * Follows the static switchblock.on flag each frame. While it is true the block is solid with
 * onMat; while false it shows offMat with its BoxCollider2D off. offBlock does the reverse.
 */
using UnityEngine;

public class OnBlock : MonoBehaviour
{
    public Material onMat, offMat;

    void Start()
    {
        
    }


    void Update()
    {

        if (switchblock.on == true)
        {
            GetComponent<MeshRenderer>().material = onMat;
            GetComponent<BoxCollider2D>().enabled = true;
        }
 

        if (switchblock.on == false)
        {
            GetComponent<MeshRenderer>().material = offMat;
            GetComponent<BoxCollider2D>().enabled = false;
        }

    }
}
