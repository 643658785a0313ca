/*
 * Shows one conversation at a time. StartDialogue copies the icons and name, opens the box through
 * the animator's IsOpen flag and queues every sentence. Each DisplayNextSentence call dequeues one
 * sentence and types it out at one character per 0.05 seconds, and closes the box once the queue
 * is empty. The open flag lets other scripts poll whether a conversation is showing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogueManager : MonoBehaviour
{
public TextMesh nameText;

public TextMesh dialogueText;

public dialogueimageanimate icon;

private Queue<string> sentences;

    public Animator anim;

    public bool open;

void Start ()
   {
       sentences = new Queue<string>();
    }

public void StartDialogue (Dialogue dialogue)
   {
    icon.mat1 = dialogue.icon1;
    icon.mat2 = dialogue.icon2;
    icon.mat3 = dialogue.icon3;
    open = true;
    anim.SetBool("IsOpen", true);
    Debug.Log("starting conv" + dialogue.name);
    nameText.text = dialogue.name;

    sentences.Clear();

    foreach (string sentence in dialogue.sentences)
    {
        sentences.Enqueue(sentence);
    }
    DisplayNextSentence();
   }
    public void DisplayNextSentence()
    {
    if (sentences.Count == 0)
    { 
        EndDialogue();
        return;
    }

    string sentence = sentences.Dequeue(); 
    // Stops the previous typing coroutine so that a skipped sentence does not keep appending
    // letters to the new one.
    StopAllCoroutines();
    StartCoroutine(TypeSentence(sentence));
    Debug.Log(sentence);
    }

    IEnumerator TypeSentence (string sentance)
    {
        dialogueText.text = string.Empty;
        foreach(char letter in sentance.ToCharArray())
        {
        dialogueText.text += letter;
        yield return new WaitForSeconds(0.05f);
        }
    }
    
    void EndDialogue()
    { 
    anim.SetBool("IsOpen", false);
    Debug.Log("ended conv");
    open = false;
    }
 
}
