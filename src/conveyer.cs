/*
 * Animates a conveyor belt by cycling through eight materials and carries 2D bodies resting on top
 * of it leftward at speed. Non-player bodies have their horizontal velocity set to -speed while
 * their vertical velocity is kept. The player is instead moved by position each frame. On leaving
 * the belt, the player is given -speed as both its velocity and its moveX.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
 
public class conveyer : MonoBehaviour {
 
public float speed;
public float animspeed;

public Material mat1;
public Material mat2;
public Material mat3;
public Material mat4;
public Material mat5;
public Material mat6;
public Material mat7;
public Material mat8;
public int mat;
public float mattime;

    void Start () {
     
    }
     
    void Update () {
        mattime += Time.deltaTime;
        // Each time mattime passes animspeed, mat advances one step and wraps from 8 to 1; for
        // example, animspeed 0.1 gives a full cycle of about 0.8 seconds.
        if(mattime > animspeed){
        mat ++;
        mattime = 0;
        }
        if(mat > 8){
        mat = 1;
        }
        if(mat == 1){
            GetComponent<MeshRenderer>().material = mat1;
        
        }
        if(mat == 2){
            GetComponent<MeshRenderer>().material = mat2;
        }
        if(mat == 3){
            GetComponent<MeshRenderer>().material = mat3;
        
        }
        if(mat == 4){
            GetComponent<MeshRenderer>().material = mat4;
        
        }
        if(mat == 5){
            GetComponent<MeshRenderer>().material = mat5;
        
        }
        if(mat == 6){
            GetComponent<MeshRenderer>().material = mat6;
        
        }
        if(mat == 7){
            GetComponent<MeshRenderer>().material = mat7;
        
        }
        if(mat == 8){
            GetComponent<MeshRenderer>().material = mat8;
        
        }
    }
    void OnCollisionStay2D(Collision2D other) {
        if (other.rigidbody && other.collider.tag != "Player") {
            // Only bodies whose pivot is at least 0.9 units above this one count as on top, while
            // the player needs 1.4, so contacts from the side are ignored.
            if (other.transform.position.y >= transform.position.y + 0.9f) {
                other.transform.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-speed, other.rigidbody.velocity.y);
            }
        }
        if (other.rigidbody && other.collider.tag == "Player") {
            if (other.transform.position.y >= transform.position.y + 1.4f) {
                other.transform.GetComponent<Transform>().position = new Vector2(other.transform.position.x + -speed * Time.deltaTime, other.transform.position.y);
            }
        }
    }

    void OnCollisionExit2D(Collision2D other) {
        if (other.rigidbody && other.collider.tag == "Player") {
                other.transform.gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(-speed, other.rigidbody.velocity.y);
            other.transform.GetComponent<PlayerController>().moveX = -speed;
        }
    }
}
