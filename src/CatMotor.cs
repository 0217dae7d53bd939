using UnityEngine;

/// <summary>
/// Moves the cat through a CharacterController. Move takes a displacement, so the speeds below are
/// units per frame.
/// </summary>
public class CatMotor : MonoBehaviour
{
    private CharacterController characterController;
    private Vector3 moveVec = Vector3.zero;

    // Physics-related variables
    private Vector3 vertVel = Vector3.zero;
    /// <summary>
    /// Gravity is subtracted once per frame in the air, so a 0.5 jump reaches its peak after
    /// 0.5 / 0.02 = 25 frames.
    /// </summary>
    private Vector3 gravity = new Vector3(0f, 0.02f, 0f);

    // Motion-related variables
    private float moveSpeed = 0.25f;
    private float jumpSpeed = 0.5f;
    private float terminalVel = 15f;

    public bool shouldDelay = false;
    private float sitDelay = 3.0f;
    private float delayTimer = 0.0f;

    /// <summary>
    /// Must run before Update uses characterController; CatController.Start calls it.
    /// </summary>
    public void Init()
    {
        characterController = gameObject.GetComponent<CharacterController>();
    }

    public void SetJumpSpeed(float jump)
    {
        jumpSpeed = jump;
    }

    private void ProcessInput()
    {
        // Dead zone: axis values within ±0.01 are ignored.
        const float THRESH = 0.01f;

        // The move vector holds this frame's input only
        moveVec = Vector3.zero;

        // Check if W or S are pressed for forwards/backwards movement
        if (Input.GetAxis("Vertical") > THRESH || Input.GetAxis("Vertical") < -THRESH)
        {
            moveVec += new Vector3(0f, 0f, Input.GetAxis("Vertical"));
        }

        // Check if A or D are pressed for strafing
        if (Input.GetAxis("Horizontal") > THRESH || Input.GetAxis("Horizontal") < -THRESH)
        {
            moveVec += new Vector3(Input.GetAxis("Horizontal"), 0f, 0f);
        }
    }

    private void ProcessActionInput()
    {
        // A jump needs ground contact and a Space release. Range(0, 10) gives a 1-in-10 chance of
        // a meow.
        if (characterController.isGrounded && Input.GetKeyUp(KeyCode.Space))
        {
            vertVel.y = jumpSpeed;
            int rng = Random.Range(0, 10);
            if (rng == 0)
                CatSoundManager.instance.Meow();
        }

    }

    // Apply gravitational acceleration
    private void ApplyGravity()
    {
        // There is no gravity while grounded. In the air, vertVel.y falls by 0.02 per call until
        // it passes -15.
        if (characterController.isGrounded)
            return;
        else if (vertVel.y > -terminalVel)
            vertVel -= gravity;
    }

    /// <summary>
    /// The cat turns to face the camera before local input becomes world direction. The vector is
    /// normalised before scaling, so diagonals are no faster than 0.25 per frame. Vertical speed is
    /// added after scaling, so moveSpeed does not shrink jumps.
    /// </summary>
    private void ProcessMotion()
    {
        // Snap to forward-facing direction of main camera
        SnapAlignCatWithCamera();

        // Convert move vector from local to world space
        moveVec = transform.TransformDirection(moveVec);

        // Check for action input
        ProcessActionInput();

        // Normalize move vector if magnitude > 1
        if (moveVec.magnitude > 1f)
            moveVec = Vector3.Normalize(moveVec);

        // Apply desired movement speed
        moveVec *= moveSpeed;

        ApplyGravity();

        // Preserve vertical motion
        moveVec = new Vector3(moveVec.x, vertVel.y, moveVec.z);

        // Apply movement vector to the character controller
        characterController.Move(moveVec);
    }

    private void SnapAlignCatWithCamera()
    {
        if (moveVec.x != 0 || moveVec.z != 0)
        {
            // Match the cat's forward direction with the camera's 
            transform.rotation = Quaternion.Euler(transform.eulerAngles.x,
                                                Camera.main.transform.eulerAngles.y,
                                                transform.eulerAngles.z);
        }
    }

    private void Update()
    {
        // Nothing moves outside Playing, including while paused.
        if (GameController.Instance.State != GameState.Playing)
            return;
        
        ProcessInput();

        // After the cat sits, motion is skipped for 3 s. The timer then resets, so the next Sit
        // gets the full delay.
        if (shouldDelay)
        {
            if (delayTimer < sitDelay)
            {
                delayTimer += Time.deltaTime;
            }
            else
            {
                delayTimer = 0f;
                shouldDelay = false;
            }
        }
        else
        {
            ProcessMotion();
        }
    }
}
