/*
 * Starts its dialogue when the scene begins, advances it on each Jump press, and loads levelToLoad
 * once GoForward reports the end.
 */
using UnityEngine;

public class ForceStartDialogue : MonoBehaviour 
{
    public string[] dial;
    DialogueManager dm;
    public string levelToLoad;
	// Use this for initialization
	void Start () 
    {
        dm = GameObject.FindGameObjectWithTag("DialogueManager").GetComponent<DialogueManager>();
        dm.dialogue = dial;
        dm.StartDialogue();
	}

    void Update()
    {
        if (Input.GetButtonDown("Jump"))
            if (!dm.GoForward())
            {
                Application.LoadLevel(levelToLoad);
            }
    }
}
