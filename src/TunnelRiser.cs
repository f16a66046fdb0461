/*
 * Moves this object between its Awake position and a point yRise higher over timeToRise seconds.
 * The position is driven by the time elapsed since the last switch of direction.
 */
using UnityEngine;

public class TunnelRiser : MonoBehaviour {

	public float yRise;
	public float timeToRise;
	private bool rising = false;
	private Vector3 basePosition;
	private Vector3 upPosition;
	/// <summary>
	/// Starts at infinity, so Lerp clamps to its end and the tunnel rests at its base position from
	/// the first frame.
	/// </summary>
	private float timeCollector = float.PositiveInfinity;

	// Use this for initialization
	void Awake () {
		basePosition = transform.position;
		upPosition = transform.position + Vector3.up*yRise;
	}
	
	// Update is called once per frame
	void Update () {
		timeCollector += Time.deltaTime;
		if(rising) transform.position = Vector3.Lerp(basePosition, upPosition, timeCollector/timeToRise);
		else transform.position = Vector3.Lerp(upPosition, basePosition, timeCollector/timeToRise);
	}

	public void Rise() {
		// Switching mid-move restarts from the mirrored time, so the object does not jump. For
		// example, 0.3 s into a 1 s descent, rising begins at 0.7. Calling Rise again while
		// already rising changes nothing.
		if(!rising) timeCollector = Mathf.Max(0, timeToRise - timeCollector);
		rising = true;
	}

	public void Descend() {
		if(rising) timeCollector = Mathf.Max(0, timeToRise - timeCollector);
		rising = false;
	}
}
