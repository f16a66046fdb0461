/*
 * Fades the scene between lit and dark every frame. Lit restores the ambient and camera colours
 * saved at Start, eases deactivatedLighs toward intensity 0.5 and eases activatedLighs toward 0.
 * Dark fades both colours to black and swaps those two intensity targets. The Q and W keys force
 * dark and lit. LightOn and LightOff only choose the target.
 */
using UnityEngine;

public class MeccanicaBuio : MonoBehaviour {
	public Camera currCamera;
	Color ambientColor, cameraColor;
	public Light[] activatedLighs, deactivatedLighs;
	bool lighting = true;
	public float changeTime = 2.0f;

	/// <summary>
	/// Net count from LightActivatorScript triggers: it is lowered by exits that darken and raised
	/// by exits that light.
	/// </summary>
	public int weightActivators;

	void Start() {
		ambientColor = RenderSettings.ambientLight;
		cameraColor = currCamera.backgroundColor;
		weightActivators = 0;
	}

	void Update() {
		if (Input.GetKeyDown (KeyCode.Q)) {
			LightOff(false);
		}

		if (Input.GetKeyDown (KeyCode.W)) {
			LightOn(false);
		}

		if (lighting) {
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, ambientColor, changeTime * Time.deltaTime);
			currCamera.backgroundColor = Color.Lerp(currCamera.backgroundColor, cameraColor, changeTime * Time.deltaTime);
			for (int i = 0; i < deactivatedLighs.Length; i++) {
				deactivatedLighs[i].intensity = Mathf.Lerp(deactivatedLighs[i].intensity, 0.5f, changeTime * Time.deltaTime);
			}
			for (int i = 0; i < activatedLighs.Length; i++) {
				activatedLighs[i].intensity = Mathf.Lerp(activatedLighs[i].intensity, 0f, changeTime * Time.deltaTime);
			}
		} else {
			RenderSettings.ambientLight = Color.Lerp(RenderSettings.ambientLight, Color.black, changeTime * Time.deltaTime);
			currCamera.backgroundColor = Color.Lerp(currCamera.backgroundColor, Color.black, changeTime * Time.deltaTime);
			for (int i = 0; i < deactivatedLighs.Length; i++) {
				deactivatedLighs[i].intensity = Mathf.Lerp(deactivatedLighs[i].intensity, 0.0f, changeTime * Time.deltaTime);
			}
			for (int i = 0; i < activatedLighs.Length; i++) {
				activatedLighs[i].intensity = Mathf.Lerp(activatedLighs[i].intensity, 0.5f, changeTime * Time.deltaTime);
			}
		}
	}

	public void LightOn(bool isManual = false) {
		// A manual request is refused while the count is zero or more. Calls from triggers and
		// keys pass false and always apply.
		if (isManual && weightActivators >= 0) {
			return;
		}
		lighting = true;
	}

	public void LightOff(bool isManual = false) {
		if (isManual && weightActivators >= 0) {
			return;
		}
		lighting = false;
	}
}
