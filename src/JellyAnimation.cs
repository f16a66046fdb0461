/*
 * Spins animableSphere in place about its own up axis at rotationPerSecond degrees per second.
 */
using UnityEngine;

public class JellyAnimation : MonoBehaviour 
{

    public Transform animableSphere;
    public float rotationPerSecond;

	void Update () 
    {
        animableSphere.RotateAround(animableSphere.position, animableSphere.up, rotationPerSecond * Time.deltaTime);
		
	}
}
