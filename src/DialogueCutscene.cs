/*
 * Plays a conversation through the scene's DialogueManager without a player trigger, starting once
 * timer runs out and letting Return advance only after a cooldown that roughly matches the typing
 * time. When every sentence has been passed, it activates next and disables itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DialogueCutscene : MonoBehaviour
{
    public Dialogue dialogue;
    public float timer;
    public bool activate;
    public float cooldown;
    public int current;
    public GameObject next;

    public GameObject actor;
    public Material emotion;

    public void Start()
    {
        
        if (actor != null && emotion != null)
        {
            actor.GetComponent<MeshRenderer>().material = emotion;
        }
    }

    public void Update()
    {
        if (timer > 0)
        {
            timer -= Time.deltaTime;
        }
        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;
        }
        if (cooldown < 0)
        {
            cooldown = 0;
        }
        if (!activate && timer <= 0 && !FindObjectOfType<DialogueManager>().open && cooldown == 0)
        {
            TriggerDialogue();
            // Example: a 20-character sentence gives 20 * 0.05 + 0.1 = 1.1 seconds; adding timer,
            // which is zero or slightly negative here, trims any overshoot.
            cooldown = dialogue.sentences[current].Length * 0.05f + 0.1f + timer;


            activate = true;
            print(dialogue.sentences.Length + "sentences");
        }
        else if (Input.GetKeyDown(KeyCode.Return) && FindObjectOfType<DialogueManager>().open && cooldown == 0)
        {
            // After the last sentence, this press makes current equal the length, and
            // DisplayNextSentence finds the queue empty and closes the box.
            current++;
            FindObjectOfType<DialogueManager>().DisplayNextSentence();
            if (current < dialogue.sentences.Length)
            {
                cooldown = dialogue.sentences[current].Length * 0.05f + 0.1f;
            }
            
        }
        else if(dialogue.sentences.Length == current)
        {
            if(next != null)
            {
                next.SetActive(true);
                gameObject.SetActive(false);
            }
            
        }
        
    }

    public void TriggerDialogue()
    {
        FindObjectOfType<DialogueManager>().StartDialogue(dialogue);
    }
}
