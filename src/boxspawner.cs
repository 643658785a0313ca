/*
 * Respawns the box when something is above this switch: an upward ray toggles bon and boff, and
 * the first frame of a hit resets the box to its start.
 */
using UnityEngine;

public class boxspawner : MonoBehaviour
{
  public GameObject box;
  public GameObject bon;
  public GameObject boff;
  public float distance;
  bool active = false;
  Vector2 start;

  void Start()
  {
    start = box.transform.position;
  }

  void Update()
  {
    RaycastHit2D hit = Physics2D.Raycast(new Vector2(transform.position.x, transform.position.y - 0.375f), new Vector2(0,1));
    // A ray that hits nothing reports a distance of 0, so zero is excluded.
    bool result = (hit.distance < distance && hit.distance != 0.0f);
    bon.SetActive(result);
    boff.SetActive(!result);
    // Because of active, the reset happens once per press, and active clears only when the ray
    // stops hitting.
    if (result && !active)
    {
      box.transform.parent = null;
      box.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
      box.transform.position = start;
      box.GetComponent<Rigidbody2D>().simulated = true;
      box.transform.GetComponent<BoxCollider2D>().enabled = true;
      box.transform.GetComponent<CircleCollider2D>().enabled = true;
      active = true;
    }
    if (!result)
    {
      active = false;
    }
  }
}
