using UnityEngine;

/// <summary>
/// Logs and sets Gun when it touches an object tagged "Gun".
/// </summary>
public class GunCollect : MonoBehaviour
{
    public bool Gun;
    // Start is called before the first frame update
    void Start()
    {
        Gun = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// This uses 3D physics callbacks, not the 2D ones.
    /// </summary>
    private void OnCollisionEnter(Collision coll)
    {
        if(coll.gameObject.tag == "Gun")
        {
            Debug.Log("Gun Collect");
            Gun = true;
        }
    }
}
