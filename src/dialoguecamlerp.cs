/*
 * Each frame moves cam a fraction lerpmod of the way toward newpos, keeping its z, so the camera
 * eases in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class dialoguecamlerp : MonoBehaviour {

    public GameObject cam;

    public float lerpmod;

    public Vector2 newpos;

    void Start () {

    }

    void Update() {
        cam.transform.position = Vector3.Lerp(cam.transform.position, new Vector3(newpos.x, newpos.y, cam.transform.position.z), lerpmod);
    }
}
