using UnityEngine;

public class texureup : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // Runs after other updates and cancels any rotation inherited from the parent, so this
        // object stays upright.
        transform.rotation = Quaternion.identity;
    }
}
