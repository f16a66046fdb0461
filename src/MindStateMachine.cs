/*
 * Table-driven state machine. Initialize sizes the enter, exit and update callback arrays to the
 * MindStates count, starts in IDLE and calls Config so a subclass can fill the slots. Initialize
 * must run before the first Update.
 */
using UnityEngine;

internal delegate void MindState();

public class MindStateMachine : MonoBehaviour {
	internal MindState[] exitArray;
	internal MindState[] enterArray;
	internal MindState[] updateArray;
	
	public MindStates currentState;
	public MindStates lastState;
	public MindStates lastActiveState;

	public void Initialize() {
		this.exitArray = new MindState[(int)MindStates.numStates];
		this.enterArray = new MindState[(int)MindStates.numStates];
		this.updateArray = new MindState[(int)MindStates.numStates];
		this.currentState = MindStates.IDLE;
		// numStates marks that there was no previous state. It lies outside exitArray, so the
		// first Update runs only IDLE's enter callback.
		this.lastState = this.lastActiveState = MindStates.numStates;
		this.Config ();
		this.enabled = true;
	}
	
	internal virtual void Config() {}
	
	
	internal virtual void FixedUpdateCommon() {}

	public void ChangeState(MindStates newState) {
		// Values outside the callback arrays, numStates included, are ignored.
		if ((int)newState < 0 || (int)newState >= updateArray.Length)
			return;

		this.lastActiveState = this.currentState;
		// ChangeState only records the request. The next Update runs the old state's exit, then
		// the new state's enter, then the current update callback. Changing to the state that is
		// already current runs no exit and no enter.
		this.currentState = newState;
	}
	
	void Update () {
		if (this.currentState != this.lastState) {
			if ((int)this.lastState < this.exitArray.Length && this.exitArray[(int)this.lastState] != null) {
				this.exitArray[(int)this.lastState]();
			}
			if (this.enterArray[(int)this.currentState] != null) {
				this.enterArray[(int)this.currentState]();
			}
			this.lastState = this.currentState;
		}
		if (this.updateArray[(int)currentState] != null) {
			this.updateArray[(int)currentState]();
		}
	}

}
