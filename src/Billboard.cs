using UnityEngine;

public class Billboard : MonoBehaviour
{
    public GameObject player;
    // Update is called once per frame
    void Update()
    {
      transform.LookAt(player.transform.position, Vector3.up);
      // LookAt aims the forward axis at the player; the half turn makes the back face them
      // instead.
      transform.Rotate(Vector3.up * 180);
    }
}
