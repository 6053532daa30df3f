/*
 * Drives a CharacterController from three on-screen NGUI buttons found by name in Start. Left and
 * right set the horizontal speed, and jump sets an upward velocity while grounded. Each frame the
 * button direction, the carried velocity and gravity are summed, scaled by frame time and passed
 * to Move. Velocity is cleared whenever the move ends on the ground. OnEndGame disables the
 * component, which stops Update.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class Controller : MonoBehaviour
{

    public VCButtonNgui VCJumpButton = null;
	public VCButtonNgui VCRightButton = null;
	public VCButtonNgui VCLeftButton = null;
    public float myGravity;
    public float forwardSpeed = 4;
    public float backwardSpeed = 4;
    public float jumpSpeed = 16;
    public float inAirMultiplier = 0.25f;
    public bool canControl;
    public bool jump;
    private bool canJump = true;
    public bool grounded = false;
    private Transform thisTransform;
    private CharacterController character;
    private Vector3 velocity;
	public CharacterMotorMovingPlatform movingPlatform = new CharacterMotorMovingPlatform();

    public void Start()
    {
        thisTransform = (Transform)GetComponent(typeof(Transform));
        character = (CharacterController)GetComponent(typeof(CharacterController));
        VCJumpButton = (VCButtonNgui)GameObject.Find("JumpButton").transform.GetComponent(typeof(VCButtonNgui));
        VCRightButton = (VCButtonNgui)GameObject.Find("btn_right").transform.GetComponent(typeof(VCButtonNgui));
        VCLeftButton = (VCButtonNgui)GameObject.Find("btn_left").transform.GetComponent(typeof(VCButtonNgui));
    }
    public void OnEndGame()
    {
        enabled = false;
    }

    public void Update()
    {
        Vector3 moveDirection = Vector3.zero;
        // If both buttons are held, left wins.
        if (VCLeftButton.Pressed)
        {
            moveDirection = Vector3.right * -backwardSpeed;
        }
        else if (VCRightButton.Pressed)
        {
            moveDirection = Vector3.right * forwardSpeed;
        }
       
        
        // jump is true exactly in frames where the character is grounded and the button is held,
        // so holding it jumps again on every landing.
        if (character.isGrounded)
        {
            jump = false;
            if (VCJumpButton.Pressed)
                canJump = true;

            if (VCJumpButton.Pressed)
            {
                jump = true;
                canJump = false;
            }

            if (jump)
            {
                // Starts from the controller's current velocity so horizontal motion carries into
                // the jump, then replaces y with jumpSpeed.
                velocity = character.velocity;
                velocity.y = jumpSpeed;
            }

        }
        else
        {
            // In the air, gravity scaled by myGravity builds up in velocity.y. Button steering is
            // cut by inAirMultiplier, so 4 × 0.25 gives 1 unit per second.
            velocity.y = velocity.y + (Physics.gravity.y * myGravity) * Time.deltaTime;
            moveDirection.x = moveDirection.x * inAirMultiplier;
        }
        
        moveDirection += velocity;
        // Plain Physics.gravity is added every frame as well, on top of any built-up velocity, so
        // the controller is pushed down even while standing.
        moveDirection += Physics.gravity;
        moveDirection *= Time.deltaTime;
        character.Move(moveDirection);

        if (character.isGrounded)
        {
            // Clearing velocity on the ground drops any leftover fall speed, so the next airborne
            // stretch starts from zero.
            velocity = Vector3.zero;
            grounded = true;
        }
        else
            grounded = false;
    }

}
