/*
 * Clicking this object's collider loads the scene named main01.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {

	void OnMouseDown() {
		Application.LoadLevel("main01"); 
	}
}
