/*
 * Spins this object about the world Y axis at 50 degrees per second.
 */
using UnityEngine;

public class modelspin : MonoBehaviour
{

    void Start()
    {

    }

    void Update()
    {

        transform.Rotate(new Vector3(0, Time.deltaTime * 50, 0), Space.World);

    }
}
