/*
 * Table-driven state machine: subclasses fill per-state delegate arrays for enter, exit, update
 * and fixed update in Config, and ChangeState only records the requested state. The exit and enter
 * handlers run at the next FixedUpdate, so if the state is set several times between physics
 * steps, only the last state's enter runs. Initialize must run before Update or FixedUpdate,
 * because both index the arrays it allocates.
 */
using UnityEngine;

public class BaseStateMachine : MonoBehaviour
{
    internal State[] exitArray;
    internal State[] enterArray;
    internal State[] updateArray;
    internal State[] fixedUpdateArray;

    public States currentState;
    public States lastState;
    public States lastActiveState;
	public States resumeByJump;

    public void Initialize()
    {
        // One slot per state index; ChangeState turns away any index outside them.
        exitArray = new State[(int)States.numStates];
        enterArray = new State[(int)States.numStates];
        updateArray = new State[(int)States.numStates];
        fixedUpdateArray = new State[(int)States.numStates];
        currentState = States.idle;
		resumeByJump = lastState = lastActiveState = States.none;
		Config();
		enabled = true;        
    }
	
    internal virtual void Config() { }
    internal virtual void FixedUpdateCommon() { }

    public void ChangeState(States newState)
    {
        if ((int)newState < 0 || (int)newState >= updateArray.Length)
            return;

        lastActiveState = currentState;

        // resumeByJump keeps the last state that was neither grabbed nor jump, so landing from a
        // jump returns to a ground state instead of back into the air.
        if(currentState != States.grabbed && currentState != States.jump)
            resumeByJump = currentState;

		currentState = newState;
    }

    void Update()
    {
        if (updateArray[(int)currentState] != null)
            updateArray[(int)currentState]();
    }

    void FixedUpdate()
    {
        if (currentState != lastState)
        {
            if ((int)lastState < exitArray.Length && exitArray[(int)lastState] != null)
                exitArray[(int)lastState]();

            if (enterArray[(int)currentState] != null)
                enterArray[(int)currentState]();

            lastState = currentState;
        }

        FixedUpdateCommon();

        if (fixedUpdateArray[(int)currentState] != null)
            fixedUpdateArray[(int)currentState]();
    }
}
