using UnityEngine;

internal delegate void State();

/// <summary>
/// numStates must follow the last state as their count; none lies past it and has no slot.
/// </summary>
public enum States {
	idle = 0,
	walk,
	jump,
	grabbed,
	dead,
	numStates,
	none
};
