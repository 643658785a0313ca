/*
 * On start, shows or hides actor per the flags; with both set, disable runs last and wins.
 */
using UnityEngine;
 
public class Dialogueaction : MonoBehaviour {
 
    public bool enable;
    public GameObject actor;
    public bool disable;
    
    void Start () {
        if(enable){
        actor.SetActive(true);
        }
        if(disable){
        actor.SetActive(false);
        }
     
    }
     
    void Update () {
        
    }
}
