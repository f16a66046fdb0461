/*
 * Each frame, eases the child named pali toward this object's Start position when closed, or
 * toward a point 2.48 lower when open. Open and Close only set the flag.
 */
using UnityEngine;

public class MeccanicaOstacolo : MonoBehaviour {
	Vector3 positionChild;
	Transform transformChild;
	public bool closed = true;
	float changeTime = 3.0f;
	
	void Start () {
		transformChild = transform.FindChild("pali");
		// The target is the parent's own position, not the child's, so a child that starts offset
		// is drawn onto its parent.
		positionChild = transform.position;
	}
	
	void Update () {
		if (closed) {
			transformChild.position = Vector3.Lerp (transformChild.position, positionChild, changeTime * Time.deltaTime);

		} else {
			Vector3 disattivoPositionChild = new Vector3(positionChild.x,positionChild.y-2.48f,positionChild.z); 
			transformChild.position = Vector3.Lerp (transformChild.position, disattivoPositionChild, changeTime * Time.deltaTime);
		}
	}
	
	public void Close() {
		closed = true;
	}
	
	public void Open() {
		closed = false;
	}
}
