/*
 * Shows an interaction prompt while the player stands in this trigger, and lets the Return key
 * drive a DialogueManager found in the scene. The key starts the dialogue when the manager's open
 * flag is false and advances it when true. A cooldown derived from the current sentence's length
 * blocks the next press.
 */
using UnityEngine;

public class DialougueTrigger : MonoBehaviour
{
    public Dialogue dialogue;
    public GameObject prompt;
    /// <summary>
    /// Counts down only inside OnTriggerStay2D, so it pauses while the player is outside the
    /// trigger.
    /// </summary>
    public float cooldown;
    public int current;

    public void TriggerDialogue()
    {
        FindObjectOfType<DialogueManager>().StartDialogue(dialogue);
        
    }
    public void OnTriggerStay2D(Collider2D collision)
    {
        if (cooldown > 0)
        {
            cooldown -= Time.deltaTime;
        }
        // Clamping to exactly zero is what lets the cooldown == 0 tests below pass after a frame
        // overshoots.
        if (cooldown < 0)
        {
            cooldown = 0;
        }
        if (collision.transform.tag == "Player")
        {
            prompt.SetActive(true);

        }
        if (collision.transform.tag == "Player" && Input.GetKeyDown(KeyCode.Return) && FindObjectOfType<DialogueManager>().open == false && cooldown == 0)
        {
            TriggerDialogue();
            // A 40-character sentence gives 40 * 0.05 = 2 seconds before Return is accepted again.
            if (current < dialogue.sentences.Length) cooldown = dialogue.sentences[current].Length * 0.05f;
        }
        else if (collision.transform.tag == "Player" && Input.GetKeyDown(KeyCode.Return) && FindObjectOfType<DialogueManager>().open == true && cooldown == 0)
        {
            // current is advanced before it indexes sentences, so the cooldown uses the length of
            // the sentence now shown; after the last it reaches Length, so both reads are bounded.
            current += 1;
            FindObjectOfType<DialogueManager>().DisplayNextSentence();
            if (current < dialogue.sentences.Length) cooldown = dialogue.sentences[current].Length * 0.05f + 0.1f;
        }
    }
    /// <summary>
    /// current and cooldown are not reset on exit, so re-entering keeps the sentence index from
    /// before.
    /// </summary>
    public void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.transform.tag == "Player")
        {
            prompt.SetActive(false);
            FindObjectOfType<DialogueManager>().DisplayNextSentence();
            FindObjectOfType<DialogueManager>().DisplayNextSentence();
            FindObjectOfType<DialogueManager>().DisplayNextSentence();
            FindObjectOfType<DialogueManager>().DisplayNextSentence();
            FindObjectOfType<DialogueManager>().DisplayNextSentence();
            FindObjectOfType<DialogueManager>().DisplayNextSentence();
            FindObjectOfType<DialogueManager>().DisplayNextSentence();
            FindObjectOfType<DialogueManager>().DisplayNextSentence();
            FindObjectOfType<DialogueManager>().DisplayNextSentence();
            FindObjectOfType<DialogueManager>().DisplayNextSentence();
        }
    }
}
