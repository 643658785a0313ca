/*
 * Steers a NavMeshAgent toward the player when a ray from the enemy reaches the player, or when
 * the player is within VisDistance. Otherwise it stops the agent at its own position.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAI : MonoBehaviour
{
    public Transform M_Player;
    public float Distance;
    public float VisDistance;
    public float RayDistance;

    private RaycastHit hit;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Distance = Vector3.Distance(M_Player.position, transform.position);
        // The ray is limited to RayDistance; if it hits nothing, the destination is left
        // unchanged.
        if (Physics.Raycast(transform.position, M_Player.position - transform.position, out hit, RayDistance))
            {
            if (hit.collider.tag == "Player" || Distance <= VisDistance)
            {
                GetComponent<NavMeshAgent>().destination = M_Player.position;
            }
            else
            {
                Debug.Log(hit.collider.tag);
                // Targeting its own position stops the agent.
                GetComponent<NavMeshAgent>().destination = transform.position;
            }
            }
    }
}
