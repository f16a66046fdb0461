/*
 * Carries the character back to the last checkpoint over returnInSeconds. Return disables the
 * listed behaviours and records the start and end points. Update moves the transform in a straight
 * line between those points. On arrival it re-enables the behaviours and sets CharacterMovement to
 * idle with no horizontal speed.
 */
using UnityEngine;

public class ReturnToLastCheckpoint : MonoBehaviour
{
    CheckpointSaver checkpointSaver;
    bool returnToLast;
    Vector3 puntoDiPartenza;
    Vector3 puntoDiArrivo;

    public float returnInSeconds;
    float timeCollector;

    public MonoBehaviour[] toDisable;

    void Awake()
    {
        checkpointSaver = GetComponent<CheckpointSaver>();
        returnToLast = false;
    }

    void Update()
    {
        if (returnToLast)
        {
            timeCollector += Time.deltaTime;

            // Lerp clamps its fraction to 1, so a frame that overshoots returnInSeconds still ends
            // exactly on the checkpoint.
            transform.position = Vector3.Lerp(puntoDiPartenza, puntoDiArrivo, timeCollector / returnInSeconds);

            if (timeCollector >= returnInSeconds)
            {
                returnToLast = false;
                for (int k = 0; k < toDisable.Length; k++)
                {
                    toDisable[k].enabled = true;
                }
                GetComponent<CharacterMovement>().ChangeState(States.idle);
                GetComponent<CharacterMovement>().ResetHorizontalSpeed();
            }
        }
    }


    public void Return()
    {
        puntoDiPartenza = transform.position;
        puntoDiArrivo = checkpointSaver.GetLastCheckpointPosition();
        returnToLast = true;
        timeCollector = 0;

        for (int k = 0; k < toDisable.Length; k++)
        {
            toDisable[k].enabled = false;
        }
    }


}
