/*
 * The first time the player enters this trigger, it disables player input, stops horizontal speed
 * and starts this trigger's dialogue on the tagged DialogueManager. Jump presses then advance the
 * text. When GoForward reports the end, input is re-enabled and the trigger stays inert.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour 
{
    private InputControl input;
    private CharacterMovement movement;
    public string[] dialogueHere;
    public DialogueManager dm;
    bool walkedIn;
    void Awake() 
    {
        input = GameObject.FindGameObjectWithTag("Level").GetComponent<InputControl>();
        movement = GameObject.FindGameObjectWithTag("Stocazzo").GetComponent<CharacterMovement>();

        dm = GameObject.FindGameObjectWithTag("DialogueManager").GetComponent<DialogueManager>();
        walkedIn = false;
        // Update runs only after the trigger has been entered.
        enabled = false;
	}

    void Update()
    {
        if (Input.GetButtonDown("Jump"))
            if (!walkedIn)
                if(!dm.GoForward())
                {
                    input.enabled = true;
                    walkedIn = true;
                }
    }

    void OnTriggerEnter(Collider col)
    {   
        if (!walkedIn)
	    {
            enabled = true;
            input.enabled = false;
            movement.ResetHorizontalSpeed();
            dm.dialogue = dialogueHere;
            dm.StartDialogue();
        }
	}
}
