using UnityEngine;
using System.Collections;

/// <summary>
/// Drives a clone's CharacterMotor from the same input the player reads, so the clone walks and
/// jumps as the player does; Backwards swaps left and right. The pickups and time warps change its
/// motor, and ResetMe undoes all of that when the pool takes the clone back.
/// </summary>
[System.Serializable]
public class CloneScript : MonoBehaviour {
	public int myNumber;
	public int TimeWarps = 0;
	public bool Backwards;
	public float DissolveTime = 0.5f;

	private CharacterMotor CharacterMotorScript;
	private RotateMe RotateMeScript;
	private VCButtonNgui VCJumpButton;
	private VCButtonNgui VCRightButton;
	private VCButtonNgui VCLeftButton;
	private bool cachedJump;
	private Vector3 mySavedVelocity;
	// The motor's values as built, which ResetMe puts back.
	private float oriForwardSpeed;
	private float oriBackwardsSpeed;
	private float oriAirAcceleration;
	private float oriGravity;
	private float oriFallSpeed;

	// Awake, not Start: the pool sends DissolveIn right after activating the clone, before Start.
	public virtual void Awake () {
		CharacterMotorScript = GetComponent<CharacterMotor>();
		oriForwardSpeed = CharacterMotorScript.movement.maxForwardSpeed;
		oriBackwardsSpeed = CharacterMotorScript.movement.maxBackwardsSpeed;
		oriAirAcceleration = CharacterMotorScript.movement.maxAirAcceleration;
		oriGravity = CharacterMotorScript.movement.gravity;
		oriFallSpeed = CharacterMotorScript.movement.maxFallSpeed;
	}

	public virtual void Start () {
		RotateMeScript = transform.FindChild("FemaleCloneRigify").GetComponent<RotateMe>();
		// Touch buttons as the player finds them: only on iPhone and Android.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			VCJumpButton = GameObject.Find("JumpButton").transform.GetComponent<VCButtonNgui>();
			VCRightButton = GameObject.Find("btn_right").transform.GetComponent<VCButtonNgui>();
			VCLeftButton = GameObject.Find("btn_left").transform.GetComponent<VCButtonNgui>();
		}
	}

	public virtual void Update () {
		float horizontal = 0;
		bool jump;
		if(VCLeftButton != null) {
			if(VCLeftButton.Pressed) horizontal = -1;
			else if(VCRightButton.Pressed) horizontal = 1;
			// A held jump button jumps once, as for the player.
			jump = VCJumpButton.Pressed && !cachedJump;
			cachedJump = VCJumpButton.Pressed;
		}
		else {
			horizontal = Input.GetAxis("Horizontal");
			jump = Input.GetButtonDown("Jump");
		}
		if(Backwards) horizontal = -horizontal;

		if(horizontal > 0) CharacterMotorScript.inputMoveDirection = Vector3.right;
		else if(horizontal < 0) CharacterMotorScript.inputMoveDirection = Vector3.left;
		else CharacterMotorScript.inputMoveDirection = Vector3.zero;
		// The model turns the way the clone walks and keeps its facing when it stops.
		if(horizontal != 0) RotateMeScript.directionVector = CharacterMotorScript.inputMoveDirection;
		CharacterMotorScript.inputJump = jump;
	}

	public virtual void SlowDown () {
		CharacterMotorScript.movement.maxForwardSpeed = oriForwardSpeed * 0.5f;
		CharacterMotorScript.movement.maxBackwardsSpeed = oriBackwardsSpeed * 0.5f;
	}

	public virtual void SpeedUp () {
		CharacterMotorScript.movement.maxForwardSpeed = oriForwardSpeed * 2;
		CharacterMotorScript.movement.maxBackwardsSpeed = oriBackwardsSpeed * 2;
	}

	/// <summary>
	/// The clone materialises where it hatched and only then takes input.
	/// </summary>
	public virtual IEnumerator DissolveIn () {
		CharacterMotorScript.canControl = false;
		CharacterMotorScript.movement.velocity = Vector3.zero;
		yield return new WaitForSeconds(DissolveTime);
		CharacterMotorScript.canControl = true;
	}

	public virtual void DissolveOut () {
		CharacterMotorScript.canControl = false;
		CharacterMotorScript.inputMoveDirection = Vector3.zero;
		CharacterMotorScript.movement.velocity = Vector3.zero;
	}

	/// <summary>
	/// Back to the state it was built in: normal speed and gravity (a warp it was killed in never
	/// restores them), forwards, no warps counted.
	/// </summary>
	public virtual void ResetMe () {
		CharacterMotorScript.movement.maxForwardSpeed = oriForwardSpeed;
		CharacterMotorScript.movement.maxBackwardsSpeed = oriBackwardsSpeed;
		CharacterMotorScript.movement.maxAirAcceleration = oriAirAcceleration;
		CharacterMotorScript.movement.gravity = oriGravity;
		CharacterMotorScript.movement.maxFallSpeed = oriFallSpeed;
		CharacterMotorScript.movement.velocity = Vector3.zero;
		Backwards = false;
		TimeWarps = 0;
	}

	// A turret's freezing shot sends these to a clone as to the player.
	public virtual void FreezeMe () {
		mySavedVelocity = CharacterMotorScript.movement.velocity;
		CharacterMotorScript.canControl = false;
		CharacterMotorScript.movement.velocity = Vector3.zero;
		CharacterMotorScript.movement.maxFallSpeed = 0;
	}

	public virtual void ThawMe () {
		CharacterMotorScript.canControl = true;
		CharacterMotorScript.movement.maxFallSpeed = oriFallSpeed;
		CharacterMotorScript.movement.velocity = mySavedVelocity;
	}
}
