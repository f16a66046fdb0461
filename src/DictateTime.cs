/*
 * Supplies a scaled frame delta, fakeDeltaTime, to objects such as AxeMovement; key A switches to
 * slowmodeMultiplier and key S back to standardMultiplier.
 */
using UnityEngine;

public class DictateTime : MonoBehaviour {

	public float fakeDeltaTime;
	private float oldTime;
	
	private float multiplier;
    public float standardMultiplier;
	public float slowmodeMultiplier;
	
	void Awake() {
        multiplier = standardMultiplier; oldTime = 0;
	}
	
	void Update() {
		if(Input.GetKeyDown(KeyCode.A))
			SlowTime();
		if(Input.GetKeyDown(KeyCode.S))
			StandardTime();
		
		// The delta is measured from Time.time between frames, so with multiplier 0.5 a
		// 0.02-second frame gives 0.01.
		fakeDeltaTime = ((Time.time - oldTime) * multiplier);
		oldTime = Time.time;
	}
	
	public void SlowTime() {
		multiplier = slowmodeMultiplier;
	}
	
	public void StandardTime() {
		multiplier = standardMultiplier;
	}
}
