/*
 * Scrolls two background layers horizontally by shifting each layer's main texture offset every
 * frame at its own speed; an unassigned layer is skipped.
 */
using UnityEngine;

public class BackgroundScript : MonoBehaviour {
		
	public GameObject layer1, layer2;
	public float offsetLayer1 = 0.0f, offsetLayer2 = 0.0f;
	public float speedLayer1 = 0.2f, speedLayer2 = 0.3f;

	void Update() {
		MoveLayers();
	}
	
	private void MoveLayers() {
		if(layer1) {
			offsetLayer1 -= Time.deltaTime * speedLayer1;
			layer1.renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetLayer1, 0.0f));
		}
		if(layer2) {
			offsetLayer2 -= Time.deltaTime * speedLayer2;
			layer2.renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetLayer2, 0.0f));
		}
	}
}
