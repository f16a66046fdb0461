/*
 * Raycast probes against the Ground layer plus trigger handling for handles, checkpoints and
 * hazards. CharacterMovement calls the probes every physics step. WillBeOnTheGround stores the
 * measured floor gap, which GetLastYDelta exposes so a landing can snap onto the floor. The
 * trigger callbacks pass grabs to CharacterMovement.StartGrabbed, record checkpoints in
 * CheckpointSaver, and on a Dead tag start the return to the last checkpoint.
 */
using UnityEngine;

public class CharacterCollisionDetector : MonoBehaviour
{
	public float characterHeight;
	public float characterWidth;
    public float grabVerticalPercentage;

	private Transform myTransform;
	private Ray ray;
	private int layerMaskGround;
    private int layerGround, layerHandle;

    private CharacterMovement characterMovement;
    private CheckpointSaver checkpointSaver;

    private Collider lastHandle;

	private float lastYDelta;
	private float lastXDelta;

	void Awake()
	{
        myTransform = transform;
        characterMovement = GetComponent<CharacterMovement>();
        checkpointSaver = GetComponent<CheckpointSaver>();
		ray = new Ray();
        lastHandle = null;

		layerGround = LayerMask.NameToLayer("Ground");
		layerHandle = LayerMask.NameToLayer("Handle");
		// Turns the layer index into a bit mask so the raycasts below hit only colliders on the
		// Ground layer.
		layerMaskGround = 1 << layerGround;
	}

	/// <summary>
	/// Casts upward rays from the right and left edges, each reaching 0.1 past the character's
	/// height; a hit by either ray means a ceiling is directly overhead.
	/// </summary>
	public bool IsUnderTheCeiling()
	{
		var  hit = new RaycastHit();

		Vector3 position = myTransform.position;
		position.x += characterWidth / 2;
		ray.origin = position;
		ray.direction = Vector3.up;


		if(Physics.Raycast(ray, out hit, characterHeight + 0.1f, layerMaskGround))
			return true;

		position = myTransform.position;
		position.x -= characterWidth / 2;
		ray.origin = position;
		ray.direction = Vector3.up;

		if(Physics.Raycast(ray, out hit, characterHeight + 0.1f, layerMaskGround))
			return true;

		return false;
	}

	/// <summary>
	/// Casts one ray sideways from mid-height at the edge that faces the movement, as long as this
	/// step's travel. A zero movement still probes 0.1 units, and because Mathf.Sign(0) is 1, that
	/// probe points right.
	/// </summary>
	public bool WillBumpGround(float xMovement)
	{
		int sign = (int)Mathf.Sign(xMovement);
		var hit = new RaycastHit();

		Vector3 position = myTransform.position;
		position.y += characterHeight / 2;
		position.x += characterWidth / 2 * sign;
		ray.origin = position;
		ray.direction = Vector3.right * sign;

		var deltaX = Mathf.Abs(xMovement);

		if(deltaX == 0)
			deltaX = 0.1f;
		
		bool res = Physics.Raycast(ray, out hit, deltaX, layerMaskGround);

		if(res)
            lastXDelta = hit.distance;

		return res;
	}

	public bool WillBeOnTheGround()
	{
		return WillBeOnTheGround (0);
	}

	/// <summary>
	/// Casts downward rays at 90% and then 10% of the width from the left edge, starting 0.05 above
	/// the feet and reaching deltaY + 0.15. lastYDelta removes that 0.05 lift, so a hit at distance
	/// 0.25 stores a gap of 0.2.
	/// </summary>
	public bool WillBeOnTheGround(float deltaY)
	{
		var  hit = new RaycastHit();

        Vector3 position = myTransform.position;
        position.y += 0.05f;
        position.x -= characterWidth / 2;
        position.x += characterWidth / 100 * 90;
        ray.origin = position;
        ray.direction = -Vector3.up;

        
		if(Physics.Raycast(ray, out hit, deltaY + 0.15f, layerMaskGround))
		{
			lastYDelta = hit.distance - 0.05f;
			return true;
		}

        position = myTransform.position;
        position.y += 0.05f;
        position.x -= characterWidth / 2;
        position.x += characterWidth / 100 * 10;
        ray.origin = position;
        ray.direction = -Vector3.up;

		if(Physics.Raycast(ray, out hit, deltaY + 0.15f, layerMaskGround))
		{
			lastYDelta = hit.distance - 0.05f;
			return true;
		}
		return false;
	}

	public float GetLastYDelta()
	{
		return lastYDelta;
	}

    void OnTriggerStay(Collider collider)
    {
        // Only one handle is held at a time. lastHandle is set only when the grab succeeds and is
        // cleared in OnTriggerExit, so a handle can be grabbed again only after leaving its
        // trigger.
        if(lastHandle == null)
        if (collider.gameObject.tag == "Handle")
        {
            Vector3 colliderBoundsSize = collider.bounds.size;
            Vector3 colliderPosition = collider.transform.position;

            Direction grabDirection = Direction.none;

            if (colliderPosition.x > myTransform.position.x)
                grabDirection = Direction.right;
            else
                grabDirection = Direction.left;


            // The grab point lies grabVerticalPercentage percent up the character and must fall in
            // the bottom 20% of the handle's bounds; a handle centred at y 5 with height 2 accepts
            // 4.0 to 4.4.
            float checkPosition = myTransform.position.y + characterHeight / 100 * grabVerticalPercentage;
            if (checkPosition >= colliderPosition.y - colliderBoundsSize.y / 2 && checkPosition <= colliderPosition.y - colliderBoundsSize.y / 2 + colliderBoundsSize.y / 100 * 20)
            {
                characterMovement.StartGrabbed(grabDirection);
                // StartGrabbed may refuse the grab, so the handle is remembered only if the state
                // actually became grabbed.
                if (characterMovement.currentState == States.grabbed)
                    lastHandle = collider;
            }
           
        }
    }

    void OnTriggerEnter(Collider collider)
    {
        if (collider.tag == "Checkpoint")
        {
            checkpointSaver.CheckpointTriggered(collider.gameObject);
        }
        else if (collider.tag == "Dead")
        {
            GetComponent<ReturnToLastCheckpoint>().Return();
            characterMovement.ChangeState(States.dead);
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider == lastHandle)
            lastHandle = null;
    }
}
