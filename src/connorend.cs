/*
 * Once hit by an object tagged canPickup, it stops its animation, becomes physics-driven and flies
 * toward the player. It loads the connorend scene either five seconds after the hit or on touching
 * the player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
 
public class connorend : MonoBehaviour {
 
public GameObject player;
public bool hit;
public float time;

public AudioClip hitsound;

public GameObject black;
    void Start () {
        time = 5;
     
    }
     
    void Update () {
        if(hit){
        time -= Time.deltaTime;
            // Velocity is five times the offset, so it moves faster when farther away and slows as
            // it nears the player.
            GetComponent<Rigidbody>().velocity = (player.transform.position - transform.position) * 5;
            if(time <= 0){
                SceneManager.LoadScene("connorend");
            }
        }
        
    }
    void OnCollisionEnter(Collision collision){
        if(collision.transform.tag == "canPickup" && !hit){
            hit = true;
            GetComponent<AudioSource>().PlayOneShot(hitsound);
            GetComponent<Animator>().enabled = false;
            GetComponent<Rigidbody>().isKinematic = false;
            GetComponent<Rigidbody>().velocity = (player.transform.position - transform.position) * 2.5f;
            
        }
        if(collision.transform.tag == "Player" && hit){
        black.SetActive(true);
            SceneManager.LoadScene("connorend");
        }
    }
}
