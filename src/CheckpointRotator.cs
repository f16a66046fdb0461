/*
 * Spins two rings in place every frame, each about its own random unit axis picked once in Awake,
 * at its own speed in degrees per second.
 */
using UnityEngine;

public class CheckpointRotator : MonoBehaviour
{
    public Transform firstRing;
    public float firstRingSpeed;


    public Transform secondRing;
    public float secondRingSpeed;

    private Vector3 randomAxisFirst;
    private Vector3 randomAxisSecond;

    void Awake()
    {
        randomAxisFirst = Random.insideUnitSphere.normalized;
        randomAxisSecond = Random.insideUnitSphere.normalized;
    }

    void Update()
    {
        firstRing.RotateAround(firstRing.position,randomAxisFirst, firstRingSpeed * Time.deltaTime);
        secondRing.RotateAround(secondRing.position, randomAxisSecond, secondRingSpeed * Time.deltaTime);
    }
}
