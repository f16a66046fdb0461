/*
 * Types a dialogue letter by letter across the LineToMesh components on this object's children,
 * one dialogue entry per child. StartDialogue resets and plays it. Update reveals one letter every
 * 1/letterPerSecond seconds, filling lines in order, then pauses when all lines are full or stops
 * at the end of the text. GoForward, driven by player input, turns to the next page after a pause
 * or stop and returns false once the entries have run out.
 */
using UnityEngine;

public class DialogueManager : MonoBehaviour
{
    public enum DialogueState { HasToBegin, Play, Pause, Stop };

    public DialogueState state { get; private set; }
    public string[] dialogue;

    int indexOffset;
    LineToMesh[] lines;

    public float letterPerSecond;
    private float timeCollector;

    private int currentlyWriting;

    public GameObject background;

    void Awake()
    {
        Transform myTransform = transform;
        lines = new LineToMesh[myTransform.childCount];
        for (int k = 0; k < lines.Length; k++)
            lines[k] = myTransform.GetChild(k).GetComponent<LineToMesh>();
    }

    void Initialize()
    {
        state = DialogueState.HasToBegin;
        currentlyWriting = 0;
        indexOffset = 0;
        Debug.Log (lines + " " + dialogue);
        for (int k = 0; k < lines.Length && k < dialogue.Length; k ++)
        {
            lines[k].toConvert = dialogue[k + indexOffset];
			lines[k].ResetMesh();
        }
    }

    public bool GoForward()
    {
        if (state == DialogueState.Pause || state == DialogueState.Stop)
        {
            Debug.Log(currentlyWriting + " " + indexOffset + " " + dialogue.Length);
            bool returnValue;


            // This check runs before advancing: once every entry has been shown, the background is
            // hidden and false tells the caller the dialogue is over.
            if (currentlyWriting + indexOffset >= dialogue.Length)
            {
                background.SetActive(false);
                returnValue = false;
            }
            else
            {
                Debug.Log ("NOT STOPPED " +indexOffset);
                returnValue = true;
            }

            currentlyWriting = 0;
            // Pages advance two entries at a time, and lines past the end are blanked; with two
            // children and five entries, the pages show 0–1, 2–3, then 4 and an empty line.
            indexOffset += 2;
            for (int k = 0; k < lines.Length; k ++)
            {
                 if (k + indexOffset < dialogue.Length)
                     lines[k].toConvert = dialogue[k + indexOffset];
                 else
                     lines[k].toConvert = string.Empty;

                 lines[k].ResetMesh();
            }

            state = DialogueState.Play;
            return returnValue;
        }
        return true;
    }
    public void StartDialogue()
    {
        Initialize();

        timeCollector = 0;
        state = DialogueState.Play;
        background.SetActive(true);
    }

    void Update()
    {
	    if( state == DialogueState.Play)
        {
            timeCollector += Time.deltaTime;

            if (timeCollector >= (1 / letterPerSecond))
            {
                // Skips finished lines. After the last line, the state becomes Pause if entries
                // remain beyond this page, and Stop otherwise.
                while (currentlyWriting < lines.Length && lines[currentlyWriting].isComplete)
                {
                    currentlyWriting++;
                    if (currentlyWriting == lines.Length)
                        if (currentlyWriting + indexOffset != dialogue.Length)
                            state = DialogueState.Pause;
                        else
                        {
                                Debug.Log("currently writing" + currentlyWriting);
                            state = DialogueState.Stop;
                        }
                }

                if(state == DialogueState.Play)
                    lines[currentlyWriting].ShowOneMore();
                // Keeps the leftover time so the pace stays even; only one letter appears per
                // frame, even if several intervals have passed.
                timeCollector %= 1 / letterPerSecond;
            }
        }
    }
}
