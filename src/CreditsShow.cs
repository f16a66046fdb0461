/*
 * Toggles the go object on or off each time this object's collider is clicked.
 */
using UnityEngine;

public class CreditsShow : MonoBehaviour 
{

    public GameObject go;

	void OnMouseDown () 
    {
        go.SetActive(!go.activeSelf);
	}
	

}
