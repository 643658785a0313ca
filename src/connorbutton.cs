/*
 * A trigger pad that counts as pressed while an object tagged canPickup is inside it. It swaps the
 * child's material between unlocked and locked and plays the press sound on entry.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
 
public class connorbutton : MonoBehaviour {
 
public bool pressed;
public GameObject child;
public Material unlocked;
public Material locked;
public AudioClip press;

    void Start () {
     
    }
     
    void Update () {
        
    }
    
    void OnTriggerEnter(Collider other){
    if(other.transform.tag == "canPickup"){
    pressed = true;
    child.GetComponent<MeshRenderer>().material = unlocked;
    GetComponent<AudioSource>().PlayOneShot(press);
    }
    }
    void OnTriggerExit(Collider other){
    if(other.transform.tag == "canPickup"){
    pressed = false;
    child.GetComponent<MeshRenderer>().material = locked;
    }
    }
}
