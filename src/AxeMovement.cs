/*
 * Rocks the object about the Z axis between +maximumRotation and -maximumRotation degrees and
 * reverses every completeSwingIn seconds. It is timed by DictateTime.fakeDeltaTime, so slow motion
 * also slows the swing.
 */
using UnityEngine;

public class AxeMovement : MonoBehaviour
{
    private Transform myTransform;
    private float totalRotation;
    private bool swingingLeft;

    private float timeCollector;

    public DictateTime dictate;

    public float completeSwingIn = 2f;
    public float maximumRotation = 30f;

    void Awake()
    {
        myTransform = transform;
        swingingLeft = false;
        myTransform.rotation = Quaternion.AngleAxis(-maximumRotation, Vector3.forward);
    }

    void Update()
    {
        timeCollector += dictate.fakeDeltaTime;
        int multiplier = (!swingingLeft) ? 1 : -1;
        // SmoothStep eases from one extreme to the other; with maximumRotation 30 and
        // timeCollector at half of completeSwingIn, the angle is 0.
        totalRotation = Mathf.SmoothStep(multiplier * maximumRotation, -multiplier * maximumRotation, (timeCollector) / completeSwingIn);
        myTransform.rotation = Quaternion.AngleAxis(totalRotation, Vector3.forward);

        if (timeCollector >= completeSwingIn)
        {
            swingingLeft = !swingingLeft;
            timeCollector = 0;
        }
    }
}
