using UnityEngine;
using UnityEngine.SceneManagement;

public class RussianHealthCare : MonoBehaviour {

    public bool dead;
    public string LevelName;




	// Use this for initialization
	void Start () {
	
	}

 

    /// <summary>
    /// This is the 3D trigger message. A collider tagged Slav sets dead, and the next Update loads
    /// LevelName.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Slav")
        {
            Debug.Log("tripa loski");
            dead = true;
        }

    }
	
	// Update is called once per frame
	void Update () {

        if (dead==true){
            SceneManager.LoadScene(LevelName);
        }
    }

}
