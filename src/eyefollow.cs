using UnityEngine;

/// <summary>
/// Slides the eye sideways toward the player within the parent's space.
/// </summary>
public class eyefollow : MonoBehaviour
{
    public GameObject player = null;
    public float dif;
    public Vector2 localPosB;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
}

    // Update is called once per frame
    void Update()
    {
        localPosB = transform.parent.InverseTransformPoint(player.transform.position);
        dif = localPosB.x;
        // Shifts the eye by 20% of the player's offset, capped at ±0.4: a player 5 units to the
        // right gives 0.4.
        dif = Mathf.Clamp(dif*0.2f, -0.4f, 0.4f);
        GetComponent<Transform>().localPosition = new Vector3(dif, 0, -0.1f);
    }
}
