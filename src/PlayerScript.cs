/*
 * Reads the player's input each frame, from on-screen touch buttons on iOS and Android or from the
 * Jump button and Horizontal axis elsewhere. It turns that input into move and jump requests for
 * CharacterMotor, a direction for PlatformInputController, and a facing direction for RotateMe on
 * the animated child. Trigger events switch block pushing on and off and set the text tip over the
 * player. FreezeMe and ThawMe are meant to be called as a pair: FreezeMe saves the velocity and
 * animator speed, and ThawMe puts them back.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerScript : MonoBehaviour {
	/// <summary>
	/// Found as the child "FemaleCloneRigify"; its MixingCrossfade, RotateMe and Animator
	/// components are read and written throughout.
	/// </summary>
	private Transform myChild;
	private Transform myTextTip;
	private Transform myTransform;
	private VCButtonNgui VCJumpButton;
	private VCButtonNgui VCRightButton;
	private VCButtonNgui VCLeftButton;
	private CharacterMotor CharacterMotorScript;
	private PlatformInputController PlatformInputScript;
	private CharacterController CharacterControllerScript;
	private MixingCrossfade MixingCrossfadeScript;
	private RotateMe RotateMeScript;
	public float myAnimatorSpeed;
	/// <summary>
	/// Written by FreezeMe and read back by ThawMe, together with myAnimatorSpeed.
	/// </summary>
	public Vector3 mySavedVelocity;
	private GunAiming GunAimingScript;
	public int TimeWarps = 0;

	/// <summary>
	/// Set true only when the player is still inside a block trigger half a second after entering
	/// it; OnControllerColliderHit pushes only while it is set.
	/// </summary>
	public bool canPush;
	/// <summary>
	/// When true, every input below maps to the opposite side, so left input moves right and right
	/// input moves left.
	/// </summary>
	public bool Backwards;
	/// <summary>
	/// Remembers that the touch jump button is held, so that holding it sends a jump for one frame
	/// only.
	/// </summary>
	public bool cachedJump;
	public virtual void  Start (){
		myTransform = transform;

		// The three touch buttons are looked up only on these platforms; elsewhere they stay null,
		// and Update falls back to Input.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{		
			VCJumpButton = GameObject.Find("JumpButton").transform.GetComponent<VCButtonNgui>();
			VCRightButton = GameObject.Find("btn_right").transform.GetComponent<VCButtonNgui>();
			VCLeftButton = GameObject.Find("btn_left").transform.GetComponent<VCButtonNgui>();
		}	
		CharacterMotorScript = transform.GetComponent<CharacterMotor>();
		PlatformInputScript = transform.GetComponent<PlatformInputController>();
		CharacterControllerScript = myTransform.GetComponent<CharacterController>();
		myChild = transform.FindChild("FemaleCloneRigify");
		
		RotateMeScript = myChild.GetComponent<RotateMe>();
		
		MixingCrossfadeScript = myChild.GetComponent<MixingCrossfade>();
		myTextTip = transform.FindChild("TextTip");
		GunAimingScript = GameObject.Find("CrossAirs").transform.GetComponent<GunAiming>();
		CharacterControllerScript.isTrigger = true;
	}
	
	public virtual void  Update (){
		if (VCJumpButton != null) {
			// If the button is held for three frames, inputJump is true, then false, then false;
			// releasing it clears cachedJump so that the next press jumps again.
			if(VCJumpButton.Pressed){
				if (!cachedJump){
					cachedJump = true;
					CharacterMotorScript.inputJump = true;
				}
				else CharacterMotorScript.inputJump = false;
			}
			if(!VCJumpButton.Pressed){
				cachedJump = false;
				CharacterMotorScript.inputJump = false;
			}
		} else {
			// GetButtonDown is true only on the frame of the press, which gives the same one-frame
			// jump as the touch path.
			if (Input.GetButtonDown ("Jump")) CharacterMotorScript.inputJump = true;
			else CharacterMotorScript.inputJump = false;
		}
				
		// VCRightButton is read only in this branch; Start finds all three buttons together.
		if(VCLeftButton != null){
			if(!Backwards){
				// Left is checked first and so wins when both buttons are held; while
				// MixingCrossfade reports Pushing, RotateMe faces back instead of left, and
				// forward instead of right.
				if(VCLeftButton.Pressed){
					CharacterMotorScript.inputMoveDirection = Vector3.left;
					PlatformInputScript.directionVector = Vector3.left;
					if(MixingCrossfadeScript.Pushing) RotateMeScript.directionVector = Vector3.back;
					else RotateMeScript.directionVector = Vector3.left;
				}
				else if(VCRightButton.Pressed){
					CharacterMotorScript.inputMoveDirection = Vector3.right;
					PlatformInputScript.directionVector = Vector3.right;
					if(MixingCrossfadeScript.Pushing) RotateMeScript.directionVector = Vector3.forward;
					else RotateMeScript.directionVector = Vector3.right;
				}
				else {
					CharacterMotorScript.inputMoveDirection = Vector3.zero;
					PlatformInputScript.directionVector = Vector3.zero;
				}
			}
			else {
				if(VCLeftButton.Pressed){
					CharacterMotorScript.inputMoveDirection = Vector3.right;
					PlatformInputScript.directionVector = Vector3.right;
					if(MixingCrossfadeScript.Pushing) RotateMeScript.directionVector = Vector3.forward;
					else RotateMeScript.directionVector = Vector3.right;
				}
				else if(VCRightButton.Pressed){
					CharacterMotorScript.inputMoveDirection = Vector3.left;
					PlatformInputScript.directionVector = Vector3.left;
					if(MixingCrossfadeScript.Pushing) RotateMeScript.directionVector = Vector3.back;
					else RotateMeScript.directionVector = Vector3.left;
				}
				else {
					CharacterMotorScript.inputMoveDirection = Vector3.zero;
					PlatformInputScript.directionVector = Vector3.zero;
				}
			}
		}
		else {
			if(!Backwards){
				// Only the sign of the axis counts: any positive value moves one full unit right
				// and any negative value moves one full unit left, unless Backwards is set.
				if(Input.GetAxis("Horizontal") > 0){
					CharacterMotorScript.inputMoveDirection = Vector3.right;
					PlatformInputScript.directionVector = Vector3.right;
					if(MixingCrossfadeScript.Pushing)RotateMeScript.directionVector = Vector3.forward;
					else RotateMeScript.directionVector = Vector3.right;
				}
				else if(Input.GetAxis("Horizontal") < 0){
					CharacterMotorScript.inputMoveDirection = Vector3.left;
					PlatformInputScript.directionVector = Vector3.left;
					if(MixingCrossfadeScript.Pushing)RotateMeScript.directionVector = Vector3.back;
					else RotateMeScript.directionVector = Vector3.left;
				}
				else {
					CharacterMotorScript.inputMoveDirection = Vector3.zero;
					PlatformInputScript.directionVector = Vector3.zero;
				}
			}
			else {
				if(Input.GetAxis("Horizontal") > 0){
					CharacterMotorScript.inputMoveDirection = Vector3.left;
					PlatformInputScript.directionVector = Vector3.left;
					if(MixingCrossfadeScript.Pushing) RotateMeScript.directionVector = Vector3.back;
					else RotateMeScript.directionVector = Vector3.left;
				}
				else if(Input.GetAxis("Horizontal") < 0){
					CharacterMotorScript.inputMoveDirection = Vector3.right;
					PlatformInputScript.directionVector = Vector3.right;
					if(MixingCrossfadeScript.Pushing) RotateMeScript.directionVector = Vector3.forward;
					else RotateMeScript.directionVector = Vector3.right;
				}
				else {
					CharacterMotorScript.inputMoveDirection = Vector3.zero;
					PlatformInputScript.directionVector = Vector3.zero;
				}
			}
		}	
		
		
		if(!CharacterMotorScript.jumping.jumping) MixingCrossfadeScript.Falling = false;
		else MixingCrossfadeScript.Falling = true;
		
		// This check runs after the jumping check and overwrites its result, so Falling ends each
		// frame as the inverse of grounded.
		if(!CharacterMotorScript.grounded) MixingCrossfadeScript.Falling = true;
		else MixingCrossfadeScript.Falling = false;
	}
	
	/// <summary>
	/// The pushing animation starts at once, but pushing force is allowed only after half a second,
	/// and only if the player has not left the block's trigger by then.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter ( Collider other  ){
		if(other.tag == "BlockTrigger")
		{
			myChild.GetComponent<MixingCrossfade>().Pushing = true;
			yield return new WaitForSeconds(0.5f);
			// OnTriggerExit sets Pushing to false, so if the player left during the wait, this
			// copies false into canPush.
			canPush = myChild.GetComponent<MixingCrossfade>().Pushing;
		}	
		if(other.tag == "ToggleSwitch" || other.tag == "Lock") 
		{
			// Inside a ToggleSwitch or Lock, the tip reads REFILL when the object's name contains
			// "Seed" and TOGGLE otherwise.
			if(other.gameObject.name.Contains("Seed"))myTextTip.GetComponent<TextMesh>().text = "REFILL";
			else myTextTip.GetComponent<TextMesh>().text = "TOGGLE";
		}
		// A ToggleSwitchEnd that is already Activated leaves the tip unchanged.
		if(other.tag == "ToggleSwitchEnd" && !other.gameObject.GetComponent<ToggleSwitchEnd>().Activated) myTextTip.GetComponent<TextMesh>().text = "ACTION";
	}

	public virtual void OnTriggerExit ( Collider other  ){
		if(other.tag == "BlockTrigger") 
		{
			myChild.GetComponent<MixingCrossfade>().Pushing = false;
			canPush = false;
		}	
		// Leaving any of the three tip-setting triggers clears the tip, whatever text it showed.
		if(other.tag == "ToggleSwitch" || other.tag == "Lock" || other.tag == "ToggleSwitchEnd") myTextTip.GetComponent<TextMesh>().text = string.Empty;
	}
	
	public virtual void  FreezeMe (){
		// The velocity is stored before the motor is zeroed, so that ThawMe can restore it.
		mySavedVelocity = CharacterControllerScript.velocity;
		print(mySavedVelocity);
		myAnimatorSpeed = myChild.GetComponent<Animator>().speed;
		CharacterMotorScript.canControl = false;
		CharacterMotorScript.movement.velocity = new Vector3(0,0,0);
		CharacterMotorScript.movement.maxFallSpeed = 0;
		// ThawMe treats this exact value as the frozen state, not as a speed to restore.
		myChild.GetComponent<Animator>().speed = 0.0001f;
		myChild.GetComponent<RotateMe>().enabled = false;
		GunAimingScript.canShoot = false;
	}

	public virtual void  ThawMe (){
		CharacterMotorScript.canControl = true;
		// The fall speed is reset to a fixed 50 and not to the value it had before FreezeMe.
		CharacterMotorScript.movement.maxFallSpeed = 50;
		// If FreezeMe runs twice before a thaw, the second call saves 0.0001 as the animator
		// speed, so this line restores 1 instead.
		if (myAnimatorSpeed != 0.0001f)	myChild.GetComponent<Animator>().speed = myAnimatorSpeed;
		else myChild.GetComponent<Animator>().speed = 1;
		myChild.GetComponent<RotateMe>().enabled = true;
		CharacterMotorScript.movement.velocity = mySavedVelocity;
		GunAimingScript.canShoot = true;
	}

	public virtual void  ResetMe (){
		// Clears the warp count, the tip text and Pushing; canPush is left unchanged.
		TimeWarps = 0;
		myTextTip.GetComponent<TextMesh>().text = string.Empty;
		MixingCrossfadeScript.Pushing = false;
	}

	public virtual void OnControllerColliderHit (ControllerColliderHit hit ){
		if(canPush)
		{
			var body = hit.collider.attachedRigidbody;
			if (body == null || body.isKinematic) return;
			// Hits pointing mostly downward are skipped. For example, moveDirection (0.8, -0.2,
			// 0.6) passes this check, but a y of -0.5 returns here.
			if (hit.moveDirection.y < -0.3f) return;
			var pushDir = new Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
			Vector3 velocity = body.velocity;
			// Only the body's x velocity is replaced, with twice the horizontal move direction:
			// 0.8 gives 1.6. The body keeps its y and z velocity.
			velocity.x = pushDir.x * 2.0f;
			body.velocity = velocity;
		}
	}
}
