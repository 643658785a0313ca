/*
 * Loops the renderer through mat1, mat2, mat3, mat2, whose materials DialogueManager sets for each
 * speaker.
 */
using UnityEngine;
 
public class dialogueimageanimate : MonoBehaviour {
 
public Material mat1;
public Material mat2;
public Material mat3;

public float timer;
public int frame;

 
    void Start () {
        timer = .5f;
        frame = 0;
    }
     
    void Update () {
        // The first frame holds for 0.5 seconds and each later frame for 0.25.
        if(timer > 0){
        timer -= Time.deltaTime;
        }
        if(timer < 0){
        timer = .25f;
        frame ++;
        }
        
        if(frame == 0){
        GetComponent<MeshRenderer>().material = mat1;
        }
        
        if(frame == 1){
        GetComponent<MeshRenderer>().material = mat2;
        }
        
        
        if(frame == 2){
        GetComponent<MeshRenderer>().material = mat3;
        }
        
        if(frame == 3){
        GetComponent<MeshRenderer>().material = mat2;
        }
        
        // Frame 4 is reset to 0 in the same update, so mat1 shows for a single step and the
        // four-step cycle repeats.
        if(frame == 4){
        GetComponent<MeshRenderer>().material = mat1;
        frame = 0;
        }
        
    }
}
