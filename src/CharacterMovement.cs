/*
 * Player controller built on BaseStateMachine, with idle, walk, jump, grabbed and dead states
 * wired in Config. Callers feed it through ChangeHorizontalSpeed and TryToJump. Each state's
 * fixed-update handler reads those values and moves the transform through RefreshPosition,
 * checking CharacterCollisionDetector for floor, walls and ceiling. A fall reuses the jump state
 * with zero starting speed, and landing returns to the state held in resumeByJump.
 */
using UnityEngine;

public class CharacterMovement : BaseStateMachine
{
    public float ACCELERATION = 4f;
    public float DECELERATION = 3f;
    public float GRAVITY = -9.8f;
    public float JUMP_SPEED = 10f;
    public float maxHorizontalSpeed = 5f;
    public float horizontalSpeed;
    public float verticalSpeed;

    private bool jumpPressed;
    private bool isFalling;

    private Transform myTransform;
    private CharacterCollisionDetector characterCollision;
    private CheckpointSaver checkpointSaver;

    public bool jumpAscension;

    public bool haveToResetControl;

    public Direction currentUnitDirection;
    public Direction currentSide;

    public Direction grabSide;

    public Animation animationCaller;

    void Awake()
    {
        Initialize();
        myTransform = transform;
        characterCollision = GetComponent<CharacterCollisionDetector>();
        checkpointSaver = GetComponent<CheckpointSaver>();
        currentUnitDirection = Direction.none;
        horizontalSpeed = verticalSpeed = 0;
    }

    public void ResetHorizontalSpeed()
    {
        horizontalSpeed = 0;
    }  

    internal override void Config()
    {
        enterArray[(int)States.idle] = EnterIdle;
        fixedUpdateArray[(int)States.idle] = FixedUpdateIdle;
        exitArray[(int)States.idle] = ExitIdle;

        enterArray[(int)States.walk] = EnterWalk;
        fixedUpdateArray[(int)States.walk] = FixedUpdateWalk;
        exitArray[(int)States.walk] = ExitWalk;

        enterArray[(int)States.jump] = EnterJump;
        fixedUpdateArray[(int)States.jump] = FixedUpdateJump;
        exitArray[(int)States.jump] = ExitJump;

        enterArray[(int)States.grabbed] = EnterGrabbed;
        fixedUpdateArray[(int)States.grabbed] = FixedUpdateGrabbed;
        exitArray[(int)States.grabbed] = ExitGrabbed;


        enterArray[(int)States.dead] = EnterDead;
        fixedUpdateArray[(int)States.dead] = FixedUpdateDead;
        exitArray[(int)States.dead] = ExitDead;
    }

    void EnterIdle()
    {
        animationCaller.Play("idle");

    }

    void FixedUpdateIdle()
    {

        // The order makes a pending jump win over falling, and falling win over starting to walk.
        if (CheckJump())
            return;

        if (!characterCollision.WillBeOnTheGround())
        {
            StartFall();
            return;
        }
    
        if(horizontalSpeed != 0)
            ChangeState(States.walk);
    }

    void ExitIdle()
    {

    }

    void EnterWalk()
    {
        animationCaller.Play("corre");
    }

    void FixedUpdateWalk()
    {
        if (CheckJump())
            return;

        if (!characterCollision.WillBeOnTheGround())
        {
            StartFall();
            return;
        }

        if (horizontalSpeed == 0)
        {
            ChangeState(States.idle);
            return;
        }

        RefreshPosition();
    }

    void ExitWalk()
    {

    }

    /// <summary>
    /// isFalling marks an entry through StartFall: the fall starts at zero vertical speed instead
    /// of JUMP_SPEED, and the flag is cleared so the next jump launches normally.
    /// </summary>
    void EnterJump()
    {
        
        if(isFalling)
        {  
            verticalSpeed = 0;
            isFalling = false;
        }
        else
            verticalSpeed = JUMP_SPEED;
    }

    void FixedUpdateJump()
    {

        // Hitting a ceiling while rising zeroes the upward speed and skips this step's move;
        // gravity then pulls the character down from the next step.
        if(verticalSpeed > 0 && characterCollision.IsUnderTheCeiling())
        {
            verticalSpeed = 0;
            return;
        }

        if(verticalSpeed < 0)
        {
            // Landing is checked only while descending, with a probe as long as this step's fall.
            // For example, with verticalSpeed -5, GRAVITY -9.8 and a 0.02 step, deltaY is -5.196
            // and the probe reaches about 0.104 beyond the base 0.15.
            float deltaY = (verticalSpeed + GRAVITY * Time.fixedDeltaTime);

            if(characterCollision.WillBeOnTheGround(-deltaY * Time.fixedDeltaTime))
            {
				
				// Moves the character down by the measured gap so the feet rest on the floor
				// instead of hovering above it.
				float delta = characterCollision.GetLastYDelta();
				if(delta > 0)
				{
					Vector3 position = myTransform.position;
					position.y -= delta;
					myTransform.position = position;
				}
				ChangeState(resumeByJump);
                return;
            }
        }

        verticalSpeed += GRAVITY * Time.fixedDeltaTime;

        

        RefreshPosition();

    }

    void ExitJump()
    {
        verticalSpeed = 0;
    }

    void EnterGrabbed()
    {
        verticalSpeed = 0;
        horizontalSpeed = 0;
    }

    void FixedUpdateGrabbed()
    {
        if (CheckJump())
            return;

        // Turning away from the grabbed side lets go of the handle and starts a fall.
        if (currentSide != grabSide)
            StartFall();
    }

    void ExitGrabbed()
    {

    }

    void EnterDead()
    {

    }

    void FixedUpdateDead()
    {

    }

    void ExitDead()
    {

    }


    void StartFall()
    {
        isFalling = true;
        ChangeState(States.jump);
    }

    /// <summary>
    /// Consumes the flag that TryToJump set, so one press triggers one jump.
    /// </summary>
    bool CheckJump()
    {
        if (jumpPressed)
        {
            jumpPressed = false;
            ChangeState(States.jump);
            return true;
        }
        return false;
    }

    /// <summary>
    /// A wall within this step's travel cancels the horizontal move and zeroes horizontalSpeed; the
    /// vertical move is still applied.
    /// </summary>
    void RefreshPosition()
    {
        Vector3 position = myTransform.position;

        if (!characterCollision.WillBumpGround(horizontalSpeed * Time.fixedDeltaTime))
            position.x += horizontalSpeed * Time.fixedDeltaTime;
        else
            horizontalSpeed = 0;

        position.y += verticalSpeed * Time.fixedDeltaTime;

        myTransform.position = position;

    }

    public void TryToJump()
    {
        // Ignored while in jump, which also covers falling, so no jump can start in mid-air.
        if (currentState == States.jump)
            return;
        jumpPressed = true;
    }

    /// <summary>
    /// A grab succeeds only during jump and only on the side the character faces; otherwise the
    /// state stays unchanged.
    /// </summary>
    public void StartGrabbed(Direction grabDirection)
    {
        if (grabDirection != currentSide)
            return;

        if (currentState == States.jump)
        {
            grabSide = currentSide;
            ChangeState(States.grabbed);
        }
    }

    /// <summary>
    /// Speeds change by Time.deltaTime. With no direction, speed decays toward zero by DECELERATION
    /// without overshooting: 0.05 at DECELERATION 3 and dt 0.02 becomes 0. A direction accelerates
    /// by ACCELERATION up to ±maxHorizontalSpeed. Reversing does not reset the speed, so the
    /// character slows through zero at ACCELERATION.
    /// </summary>
    public void ChangeHorizontalSpeed(Direction unitDirection)
    {
        if (unitDirection == Direction.none)
        {
            if (horizontalSpeed == 0)
                return;

            if (horizontalSpeed > 0)
                horizontalSpeed = Mathf.Max(0, horizontalSpeed - DECELERATION * Time.deltaTime);
            else if (horizontalSpeed < 0)
                horizontalSpeed = Mathf.Min(0, horizontalSpeed + DECELERATION * Time.deltaTime);
        }
        else if (unitDirection == Direction.right)
        {
            horizontalSpeed = Mathf.Min(maxHorizontalSpeed, horizontalSpeed + ACCELERATION * Time.deltaTime);
            if(currentSide != unitDirection)
                animationCaller.transform.localScale = new Vector3(1,1,1);
            currentSide = unitDirection;
        }
        else if (unitDirection == Direction.left)
        {
            horizontalSpeed = Mathf.Max(-maxHorizontalSpeed, horizontalSpeed - ACCELERATION * Time.deltaTime);
            if(currentSide != unitDirection)
                animationCaller.transform.localScale = new Vector3(1, 1, -1);
            currentSide = unitDirection;
        }
        currentUnitDirection = unitDirection;
    }

    /// <summary>
    /// Acts only in dead state. It places the character at the newest checkpoint, facing right with
    /// no speed, and resumes idle.
    /// </summary>
    public void RegenerateByCheckpoint()
    {
        if (currentState != States.dead)
            return;

        horizontalSpeed = 0;
        verticalSpeed = 0;

        myTransform.position = checkpointSaver.GetLastCheckpointPosition();
        animationCaller.transform.localScale = new Vector3(1, 1, 1);
        ChangeState(States.idle);
    }
}
