/*
 * At Start, spawns a copy of the ponte prefab beside this object. Every frame it eases the copy
 * toward a target pose: when enabled, its original colour and position with the collider on; when
 * disabled, fully transparent, 0.35 lower and with the collider off. ponteOn and ponteOff only set
 * the flag.
 */
using UnityEngine;

public class MeccanicaAcqua : MonoBehaviour {
	public GameObject ponte;
	/// <summary>
	/// Lerp rate per second; at 60 frames per second, each frame covers about a sixth of the
	/// remaining gap.
	/// </summary>
	float changeTime = 10.0f;
	private Vector3 positionPonte; 
	private Color colorPonte;
	private bool ponte_enabled = false;

	
	void Start () {
		// The prefab reference is replaced by the instance, so all later code works on the copy.
		ponte = Instantiate(ponte) as GameObject;
		ponte.transform.position = new Vector3 (transform.position.x-0.65f, transform.position.y+0.35f, transform.position.z);
		ponte.transform.parent = transform;

		positionPonte = ponte.transform.position;
		colorPonte = ponte.renderer.material.color;
	}

	void Update() {
		if (ponte_enabled) {
			ponte.renderer.material.color = Color.Lerp (ponte.renderer.material.color, colorPonte, changeTime * Time.deltaTime);
			ponte.transform.position = Vector3.Lerp (ponte.transform.position, positionPonte, changeTime * Time.deltaTime);
			ponte.collider.enabled = true;
		}
		else {
			Color disattivoColorPonte = new Vector4 (colorPonte.r, colorPonte.g, colorPonte.b, 0);
			ponte.renderer.material.color = Color.Lerp(ponte.renderer.material.color,disattivoColorPonte,changeTime * Time.deltaTime);
			Vector3 disattivoPositionPonte = new Vector3(positionPonte.x,positionPonte.y-0.35F,positionPonte.z); 
			ponte.transform.position = Vector3.Lerp (ponte.transform.position, disattivoPositionPonte, changeTime * Time.deltaTime);
			ponte.collider.enabled = false;
		}
	}

	public void ponteOn() {
		ponte_enabled = true;
	}

	public void ponteOff() {
		ponte_enabled = false;
	}
}
