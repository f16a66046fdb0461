/*
 * Slides a handle horizontally between its resting point and a point extractionDeltaX away, to the
 * right or left according to rightSide. Extract and PullBack set the direction and enable the
 * component. FixedUpdate moves the handle at SPEED units per second, clamped to the range, and
 * disables the component on arrival so nothing runs while the handle is idle. The range comes from
 * the position in Awake, which is therefore the resting point.
 */
using UnityEngine;

public class HandleExtractor : MonoBehaviour
{
    // Velocità di Estrazione
    public float SPEED;
    // per dove sta la handle
    public bool rightSide;
    // estensione in X
    public float extractionDeltaX;

    private Transform myTransform;

    private bool extracted, isExtracting, isPullingBack;
	private float speedSign;
    private float minPosition, maxPosition;

	void Awake () 
    {
        // Stays disabled until Extract or PullBack is called, so FixedUpdate does not run before
        // then.
        enabled = false;
        myTransform = transform;
        extracted = isExtracting = isPullingBack = false;

        // Example: at x 3 with extractionDeltaX 2, a right-side handle moves between 3 and 5, and
        // a left-side one between 1 and 3.
        if (rightSide)
        {
            speedSign = +1;
            minPosition = myTransform.position.x;
            maxPosition = myTransform.position.x + extractionDeltaX;
        }
        else
        {
            speedSign = -1;
            maxPosition = myTransform.position.x ;
            minPosition = myTransform.position.x - extractionDeltaX;
        }
	}

    void FixedUpdate()
    {
        Vector3 position;
        if (isExtracting)
        {
            position = myTransform.position;
            if (rightSide)
            {
                // Clamping lands exactly on the end value, which lets the equality test below
                // finish the move.
                position.x = Mathf.Min(maxPosition, position.x + SPEED * Time.fixedDeltaTime);
                myTransform.position = position;
            }
            else
            {
                position.x = Mathf.Max(minPosition, position.x - SPEED * Time.fixedDeltaTime);
                myTransform.position = position;
            }

            // Stops once the position reaches the far end: maxPosition on the right, minPosition on the left.
            if (myTransform.position.x == (rightSide ? maxPosition : minPosition))
                { isExtracting = false; enabled = false; }
        }
        else if (isPullingBack)
        {
            position = myTransform.position;
            if (rightSide)
            {
                position.x = Mathf.Max(minPosition, position.x - SPEED * Time.fixedDeltaTime);
                myTransform.position = position;
            }
            else
            {
                position.x = Mathf.Min(maxPosition, position.x + SPEED * Time.fixedDeltaTime);
                myTransform.position = position;
            }

            // Stops back at the resting point: minPosition on the right, maxPosition on the left.
            if (myTransform.position.x == (rightSide ? minPosition : maxPosition))
            { isPullingBack = false; enabled = false; }
        }
    }

    public void PullBack()
    {
        // Setting one flag and clearing the other lets a new call reverse a move partway through.
        isPullingBack = true;
        isExtracting = false;
        if(!enabled)
            enabled = true;
    }

    public void Extract()
    {
        isExtracting = true;
        isPullingBack = false;

        if(!enabled)
            enabled = true;
    }
}
