using UnityEngine;

internal delegate void State();

/// <summary>
/// numStates must stay last as the count of states.
/// </summary>
public enum States {
	idle = 0,
	walk,
	jump,
	grabbed,
	dead,
	none,
	numStates
};
