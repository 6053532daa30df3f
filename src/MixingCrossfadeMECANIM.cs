/*
 * Another Animator driver that runs every frame from the on-screen buttons only. It uses string
 * parameter names and sets the parent CharacterMotor's walk or run speed. Start needs the objects
 * named JumpButton, btn_right and btn_left and a parent holding a CharacterMotor. Jump is set only
 * while the motor is jumping and the jump button is held. The Climbing flag is copied into the
 * matching Animator bool, and Shoot fires through CrossAirs.
 */
using UnityEngine;

#pragma warning disable 0219

[System.Serializable]
public class MixingCrossfadeMECANIM : MonoBehaviour
{

	public GameObject CrossAirs ;
	public Transform Parent ;
	public bool Pushing  = false;
	public int myNumber  = 0;
	public bool Climbing  = false;
	public bool Shooting  = false;
	public VCButtonNgui VCJumpButton ;
	public VCButtonNgui VCRightButton ;
	public VCButtonNgui VCLeftButton ;
	public float lookWeight ;
	public Transform lookTarget ;
	public float animSpeed ;
	public float lookSmoother ;
	
	/// <summary>
	/// These full-path state hashes are computed once, when the class first loads.
	/// </summary>
	public static int idleState  = Animator.StringToHash("Base Layer.Idle");
	public static int locoState  = Animator.StringToHash("Base Layer.Locomotion");
	public static int jumpState  = Animator.StringToHash("Base Layer.Jump");	
	public static int jumpDownState  = Animator.StringToHash("Base Layer.JumpDown");
	
	private Animator anim ;
	private AnimatorStateInfo currentBaseState ;					// a reference to the current state of the animator, used for base layer
	private AnimatorStateInfo layer2CurrentState ;				// a reference to the current state of the animator, used for layer 2

	private CapsuleCollider col ;

	public float holdTime  = 0.25f;
	public float walkTime  = 0;
	public CharacterMotor CharacterMotorScript ;
	public float RunSpeed ;
	public float WalkSpeed ;



	public virtual void Start (){



	anim  = (Animator) transform.GetComponent(typeof(Animator)) ;
	// animSpeed comes from the inspector. Left at 0, the Animator does not advance.
	anim.speed = animSpeed ;

	VCJumpButton = (VCButtonNgui) GameObject.Find("JumpButton").transform.GetComponent(typeof(VCButtonNgui)) ;
	VCRightButton = (VCButtonNgui) GameObject.Find("btn_right").transform.GetComponent(typeof(VCButtonNgui)) ;
	VCLeftButton = (VCButtonNgui) GameObject.Find("btn_left").transform.GetComponent(typeof(VCButtonNgui)) ;

	CrossAirs = GameObject.FindGameObjectWithTag("CrossAirs") ;

	Parent = transform.parent.gameObject.transform ;
	CharacterMotorScript = (CharacterMotor) Parent.transform.GetComponent(typeof(CharacterMotor)) ;




}



public virtual void Update (){


	if (VCRightButton.Pressed == true || VCLeftButton.Pressed == true){
					// While pushing or climbing, a pressed button changes neither the bools nor
					// the speeds. With the 0.25 s hold, the motor runs at WalkSpeed first and
					// switches to RunSpeed after that.
					if (Pushing == false && Climbing == false){
								if (anim.GetBool ("Walking") == false && anim.GetBool ("Running") == false){
									walkTime = Time.time ;
									}
								if (Time.time - walkTime < holdTime){
									anim.SetBool("Walking", true);
									anim.SetBool("Running", false);
									CharacterMotorScript.movement.maxForwardSpeed = WalkSpeed ;
									CharacterMotorScript.movement.maxBackwardsSpeed = WalkSpeed ;

								}
								if (Time.time - walkTime > holdTime){
									anim.SetBool("Walking", false);
									anim.SetBool("Running", true);
									CharacterMotorScript.movement.maxForwardSpeed = RunSpeed ;
									CharacterMotorScript.movement.maxBackwardsSpeed = RunSpeed ;
						
							}


						


					}
				
		} else {
	// With no direction pressed, the Animator is cleared but the motor keeps its last speed caps.
	anim.SetBool("Walking", false);
	anim.SetBool("Running", false);
}

	if (CharacterMotorScript.jumping.jumping == true && VCJumpButton.Pressed == true && Climbing == false){
		anim.SetBool("Jump", true) ;
		
		}else {
		anim.SetBool("Jump", false) ;
		
		}

		if (Climbing == true){
		anim.SetBool("Climbing", true) ;
		
		}else {
		anim.SetBool("Climbing", false) ;
		
		}
		
	

	// Here the flag is only cleared. Firing happens only when Shoot is called.
	if (Shooting == true){
		Shooting = false ;



		}


}



public  void  Shoot (){

	CrossAirs.SendMessage("FireProjectile") ;

				} 

	
}
