/*
 * Loads the scene named toLoad when any collider enters this trigger.
 */
using UnityEngine;

public class LevelLoaderScript : MonoBehaviour 
{
    public string toLoad;

    void OnTriggerEnter(Collider col) 
    {
        Application.LoadLevel(toLoad); 
	}
}
