/*
 * Scrolls a material's texture in step with a camera's local position to create parallax. The
 * horizontal offset is local x × 0.01 × speed, so x 200 with speed 0.5 gives an offset of 1.
 * Vertical scrolling happens only when Vmov is set.
 */
using UnityEngine;

public class Camerascroll : MonoBehaviour {
    public GameObject Camera;
    public Material mat;
    public float speed;
    public float yspeed;
    public float position;
    public bool Vmov;
    public float yposition;
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Vmov)
        {
            yposition = Camera.transform.localPosition.y * .01f * yspeed;
        }
        position = Camera.transform.localPosition.x * .01f * speed;
        mat.mainTextureOffset = new Vector2(position, yposition);

    }
}
