/*
 * Records this 3D body's speed each physics step. When it enters a trigger tagged "Slav" faster
 * than deadlyspeed, it disables that object's EnemyAI, BoxCollider, AudioSource and NavMeshAgent
 * and applies bones to its child mesh.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class physdeath : MonoBehaviour
{
    public float deadlyspeed;
    public float speed;

    public Material bones;

    private Vector3 lastPosition = Vector3.zero;
 

private void FixedUpdate()
    {
        // Direction does not matter here: velocity (3, 4, 0) gives 5.
        speed = GetComponent<Rigidbody>().velocity.magnitude;
            lastPosition = transform.position;
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Slav" && speed > deadlyspeed)
        {
            Debug.Log("Communist detected on american soil, lethal force engaged");
            
            other.GetComponent<EnemyAI>().enabled = false;

            other.GetComponent<BoxCollider>().enabled = false;

            other.GetComponent<AudioSource>().enabled = false;

            other.GetComponent<UnityEngine.AI.NavMeshAgent>().enabled = false;

            other.GetComponentInChildren<MeshRenderer>().material = bones;
         }
    }
}
