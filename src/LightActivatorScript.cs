/*
 * When any collider leaves this trigger, sets the parent MeccanicaBuio's lighting according to the
 * side it left through, and moves the parent's weightActivators count by one.
 */
using UnityEngine;

public class LightActivatorScript : MonoBehaviour {

	public bool isLeftToRight;

	void OnTriggerExit(Collider col) {
		// With isLeftToRight, leaving to the right darkens and decrements, and leaving to the left
		// lights and increments. With false, the sides are mirrored. Each call passes false, so
		// the count check in MeccanicaBuio never blocks it.
		if (isLeftToRight) {
			if (col.transform.position.x > transform.position.x) {
				transform.parent.GetComponent<MeccanicaBuio>().LightOff(false);
				transform.parent.GetComponent<MeccanicaBuio>().weightActivators -= 1;
			} else {
				transform.parent.GetComponent<MeccanicaBuio>().LightOn(false);
				transform.parent.GetComponent<MeccanicaBuio>().weightActivators += 1;
			}
		} else {
			if (col.transform.position.x < transform.position.x) {
				transform.parent.GetComponent<MeccanicaBuio>().LightOff(false);
				transform.parent.GetComponent<MeccanicaBuio>().weightActivators -= 1;
			} else {
				transform.parent.GetComponent<MeccanicaBuio>().LightOn(false);
				transform.parent.GetComponent<MeccanicaBuio>().weightActivators += 1;
			}
		}
	}
}
