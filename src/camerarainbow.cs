/*
 * Cycles the camera background through every hue at full saturation. Repeat wraps the hue into
 * 0..1, so a Speed of 0.1 completes one cycle every 10 s.
 */
using UnityEngine;

public class camerarainbow : MonoBehaviour {
    public float Speed;
    public float brightness;
    public Color back;
    public GameObject cam;
    // Update is called once per frame
    void Update () {
        back = Color.HSVToRGB(Mathf.Repeat(Time.time * Speed, 1), 1, brightness);
        cam.GetComponent<Camera>().backgroundColor = back;
    }
}
