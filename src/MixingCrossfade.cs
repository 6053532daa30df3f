/*
 * Sets the character's Animator booleans each physics tick, for idle, walk, run, push, jump and
 * fall. The input comes from the on-screen buttons on Android and iOS, or from the Horizontal axis
 * and Jump button elsewhere. Start caches the parameter hashes, scene objects and components, and
 * FixedUpdate depends on all of them. The public Shooting flag starts Shoot, which freezes the
 * parent's CharacterMotor, fires, and restores it while acceptInput is off. RecordState keeps a
 * delayed copy of the current state hash, which is used to detect entering a fall. Light clones
 * skip sounds and effects, and on Dead they play a random death animation and disable this
 * component.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MixingCrossfade : MonoBehaviour
{

	public GameObject CrossAirs ;
	public Transform Parent ;
	public bool Pushing  = false;
	public bool Climbing  = false;
	public bool Jumping  = false;
	public int myNumber  = 0;
	public bool Falling  = false;
	public bool Shooting  = false;
	public Transform LeftFoot ;
	public Transform RightFoot ;
	public TrailRenderer LeftFootTR ;
	public TrailRenderer RightFootTR ;
	public VCButtonNgui VCJumpButton ;
	public VCButtonNgui VCRightButton ;
	public VCButtonNgui VCLeftButton ;
	public CharacterMotor CharacterMotorScript ;
	private Animator anim ;
	public int myLastState  = 0;
	public float animSpeed ;
	/// <summary>
	/// Seconds a direction must be held before walking turns into running, when AlwaysWalk is
	/// false.
	/// </summary>
	public float holdTime  = 0.25f;
	public float walkTime  = 0;
	public CharacterSounds Sounds ;
	public bool AlwaysWalk  = true;
	/// <summary>
	/// These ints hold Animator parameter and state hashes. They are zero until Start fills them.
	/// </summary>
	public int pushBoo  = 0;
	public int fallBoo  = 0;
	public int jumpBoo  = 0;
	public int shootBoo  = 0;
	public int idleBoo  = 0;
	public int runBoo  = 0;
	public int walkBoo  = 0;
	public int deadBoo  = 0;
	public int runFloat  = 0;
	public int fallState  = 0;
	public int Jump1State  = 0;
	public int Jump2State  = 0;
	public int idleState  = 0;
	public bool acceptInput  = true;
	public bool TouchControls  = false;
	/// <summary>
	/// Time the current fall was last marked as starting. The scream plays once more than one
	/// second has passed since then.
	/// </summary>
	public float myFallTime  = 0;
	public bool playScream  = false;
	public ParticleSystem FootParticle ;
	public ParticleSystem JumpParticle ;
	public bool LightClone  = false;
	public bool Dead  = false;
	public int randomDeath  = 1;
	/// <summary>
	/// Exclusive upper bound for the integer Random.Range in Death. A value of 10 gives death
	/// numbers 1 to 9, and 11 gives 1 to 10.
	/// </summary>
	public int myDeathSize  = 10;
	public int deadNumber  = 0;
	public Transform Navi ;
	public Transform lookTarget ;
	public float lookWeight ;

	public Transform myTransform ;
	public Transform FootTransform ;
	public Transform JumpTransform ;



	// Use this for initialization
	public virtual void Start (){


		acceptInput = true ;


	anim  = (Animator) transform.GetComponent(typeof(Animator)) ;

	pushBoo = Animator.StringToHash("Pushing");
	fallBoo = Animator.StringToHash("Falling");
	jumpBoo = Animator.StringToHash("Jump");
	shootBoo = Animator.StringToHash("Shoot");
	idleBoo = Animator.StringToHash("Idle");
	runBoo = Animator.StringToHash("Running");
	walkBoo = Animator.StringToHash("Walking");
	deadBoo = Animator.StringToHash("Dead");
	deadNumber = Animator.StringToHash("DeadNumber");
	runFloat = Animator.StringToHash("FootStep");


	// These state hashes use the Locomotion prefix. fallState is compared with the hash
	// RecordState stores in myLastState.
	fallState = Animator.StringToHash("Locomotion.Fall");
	Jump1State = Animator.StringToHash("Locomotion.RunningJump");
	Jump2State = Animator.StringToHash("Locomotion.StandingJump");



	Sounds = (CharacterSounds) transform.GetComponent(typeof(CharacterSounds)) ; 

	// The three buttons are found by name only on mobile. If any of them is missing, the
	// .transform access throws.
	if (Application.platform == RuntimePlatform.Android ||  Application.platform == RuntimePlatform.IPhonePlayer )
	{
		VCJumpButton = (VCButtonNgui) GameObject.Find("JumpButton").transform.GetComponent(typeof(VCButtonNgui)) ;
		VCRightButton = (VCButtonNgui) GameObject.Find("btn_right").transform.GetComponent(typeof(VCButtonNgui)) ;
		VCLeftButton = (VCButtonNgui) GameObject.Find("btn_left").transform.GetComponent(typeof(VCButtonNgui)) ;
		TouchControls = true ;
	}

	CrossAirs = GameObject.FindGameObjectWithTag("CrossAirs") ;

	// This object must have a parent, and the CharacterMotor is read from that parent.
	Parent = transform.parent.gameObject.transform ;
	CharacterMotorScript = (CharacterMotor) Parent.GetComponent(typeof(CharacterMotor)) ;

	// LeftFoot and RightFoot must be assigned in the inspector. Their trails start off and are
	// turned on only for jumps and falls.
	LeftFootTR = (TrailRenderer)LeftFoot.GetComponent(typeof(TrailRenderer)) ; 
	RightFootTR = (TrailRenderer) RightFoot.GetComponent(typeof(TrailRenderer)) ; 
	if (LeftFootTR != null) LeftFootTR.enabled = false ;
	if (RightFootTR != null) RightFootTR.enabled = false ;



	// Clones animate at half speed and widen the death range so that number 10 can be picked.
	if (LightClone)
	{
		anim.speed = 0.5f ;
		myDeathSize = 11 ;

	}

	Navi = GameObject.Find("Navi").transform ;



	myTransform = this.transform ;
	// FootParticle and JumpParticle must be assigned, or this line throws.
	FootTransform = FootParticle.gameObject.transform ;
	JumpTransform = JumpParticle.gameObject.transform ;


}

public virtual void FixedUpdate (){


// The touch branch reads jump input from the motor, not from a button.
bool InputJump = CharacterMotorScript.inputJump;

	// While a shot is in progress, the input block is skipped and the else branch forces idle.
	if (acceptInput)
	{
		if (TouchControls == true){

			if (Falling == false){
			
					// Landing clears the scream latch, so the next fall can scream again.
					playScream = false ;
					anim.SetBool(fallBoo, false);

			
					if (VCRightButton.Pressed == true || VCLeftButton.Pressed == true){
					

						anim.SetBool(idleBoo, false);

						

						if (Pushing == false){
								// Walk-then-run timing. walkTime resets only when neither walk nor
								// run is set. If the player presses at t=10.0, walk is set at
								// t=10.1 and run at t=10.3, and run stays for as long as the
								// button is held. At exactly holdTime neither branch fires, so the
								// bools keep their previous values.
								if (AlwaysWalk == false){
									if (anim.GetBool (walkBoo) == false && anim.GetBool (runBoo) == false){
										walkTime = Time.time ;
									}
									if (Time.time - walkTime < holdTime){
										anim.SetBool(walkBoo, true);
										anim.SetBool(runBoo, false);
									}
									if (Time.time - walkTime > holdTime){
										anim.SetBool(walkBoo, false);
										anim.SetBool(runBoo, true);
									}

								
						
									} else {
										// With AlwaysWalk on, only walk is set, and run keeps
										// whatever value it had before.
										anim.SetBool(walkBoo, true);}

									
									anim.SetBool(pushBoo, false);

								}else if(Pushing == true){

									// Pushing suppresses run but leaves walk unchanged.
									anim.SetBool(pushBoo, true);
									anim.SetBool(runBoo, false);
									
						
									}

					
					if (InputJump  == true){
							// Jumping latches, so holding jump plays the sound and particles once.
							// Releasing clears the latch.
							if (Jumping == false && Falling == false){
								anim.SetBool(jumpBoo, true) ;
								Jumping = true ;
									if (LightClone == false){
											Sounds.PlayJump() ;
								
										LeftFootTR.enabled = true ;
										RightFootTR.enabled = true ;
										JumpTransform.position = myTransform.position ;
										// The emitter is moved to the character first, so the
										// burst plays where the jump starts.
										JumpParticle.Simulate(0.00001f, true) ;
										JumpParticle.Play(true) ;
	
										}
									}

							}else if(InputJump == false){
								anim.SetBool(jumpBoo, false) ;	
								Jumping = false ;
								LeftFootTR.enabled = false ;
								RightFootTR.enabled = false ;
								
									}

							} else {
										// No direction pressed: go to idle and clear every
										// movement bool. The jump check below omits the Falling
										// test because this branch is already on the ground.
										anim.SetBool(idleBoo, true);
										anim.SetBool(pushBoo, false);
										anim.SetBool(runBoo, false);
										anim.SetBool(walkBoo, false);

								if (InputJump == true){

										if (Jumping == false){
											anim.SetBool(jumpBoo, true) ;
											Jumping = true ;
										if (LightClone == false){
												Sounds.PlayJump() ;
										
												LeftFootTR.enabled = true ;
												RightFootTR.enabled = true ;
												JumpTransform.position = myTransform.position ;
												JumpParticle.Simulate(0.00001f, true) ;
												JumpParticle.Play(true) ;
		
											}
									}


								}else if(InputJump == false){
										anim.SetBool(jumpBoo, false) ;	
										Jumping = false ;
										LeftFootTR.enabled = false ;
										RightFootTR.enabled = false ;
									
									}

							}
						} else {


									// The check after the input block overwrites this with
									// Time.time in the same tick, under the same condition.
									if (myLastState != fallState){
										myFallTime = Time.deltaTime ;
									}

									anim.SetBool(fallBoo, true) ;

								if (LightClone == false){
											 // The trails stay on for the whole fall.
											 LeftFootTR.enabled = true ;
											 RightFootTR.enabled = true ;
										}



						}



		}else if (TouchControls == false){


						if (Falling == false){
			
							playScream = false ;
							anim.SetBool(fallBoo, false);
			
						// The keyboard branch mirrors the touch branch, but reads the Horizontal
						// axis instead of the buttons.
						if (Input.GetAxis ("Horizontal") != 0){
					

								anim.SetBool(idleBoo, false);

						

								if (Pushing == false){
										if (AlwaysWalk == false){
											if (anim.GetBool (walkBoo) == false && anim.GetBool (runBoo) == false){
												walkTime = Time.time ;
											}
											if (Time.time - walkTime < holdTime){
												anim.SetBool(walkBoo, true);
												anim.SetBool(runBoo, false);
											}
											if (Time.time - walkTime > holdTime){
												anim.SetBool(walkBoo, false);
												anim.SetBool(runBoo, true);
											}

								
								
												} else {
													anim.SetBool(walkBoo, true);}

									
										anim.SetBool(pushBoo, false);

										}else if(Pushing == true){

											anim.SetBool(pushBoo, true);
											anim.SetBool(runBoo, false);
									
								
											}

					
								// The button is read as held, so a press is seen by the next tick,
								// and jumpBoo, Jumping and the trails clear only on release.
								if (Input.GetButton("Jump")){
									if (Jumping == false && Falling == false){
										anim.SetBool(jumpBoo, true) ;
										Jumping = true ;
										if (LightClone == false){
												LeftFootTR.enabled = true ;
												RightFootTR.enabled = true ;
												JumpTransform.position = myTransform.position ;
												JumpParticle.Simulate(0.00001f, true) ;
												JumpParticle.Play(true) ;
												Sounds.PlayJump() ;
		
											}
									}
								}else {
										anim.SetBool(jumpBoo, false) ;	
										Jumping = false ;
										LeftFootTR.enabled = false ;
										RightFootTR.enabled = false ;
								
										}

						} else {
										// Idle on the keyboard. This jump check also skips the
										// Falling test because it is already inside the on-ground
										// branch.
										anim.SetBool(idleBoo, true);
										anim.SetBool(pushBoo, false);
										anim.SetBool(runBoo, false);
										anim.SetBool(walkBoo, false);
										if (Input.GetButton("Jump")){
											if (Jumping == false){
												anim.SetBool(jumpBoo, true) ;
												Jumping = true ;
												if (LightClone == false){
													Sounds.PlayJump() ;
													LeftFootTR.enabled = true ;
													RightFootTR.enabled = true ;
													JumpTransform.position = myTransform.position ;
													JumpParticle.Simulate(0.00001f, true) ;
													JumpParticle.Play(true) ;
		
												}
											}
									}else {
											anim.SetBool(jumpBoo, false) ;	
											Jumping = false ;
											LeftFootTR.enabled = false ;
											RightFootTR.enabled = false ;
									
										}

								}
							} else {

									// Unlike the touch branch, the keyboard fall branch does not
									// touch myFallTime here.
									anim.SetBool(fallBoo, true) ;
									if (LightClone == false){

											LeftFootTR.enabled = true ;
											RightFootTR.enabled = true ;
										}


			


							}
			

	

		}
		// Shooting is a one-shot flag. Clearing it before the coroutine starts means Shoot runs
		// once. Because this check sits inside the acceptInput block, a new request waits until
		// Shoot has restored input.
		if (Shooting == true){
			Shooting = false ;
			anim.SetBool(shootBoo, true) ;

			acceptInput = false ;

			StartCoroutine(Shoot()) ;

			}else{
				anim.SetBool(shootBoo, false) ;
			}
	}else {
					anim.SetBool(idleBoo, true);
					anim.SetBool(pushBoo, false);
					anim.SetBool(runBoo, false);
					anim.SetBool(walkBoo, false);

				}



	if (LightClone == false){
			// The FootStep curve value passing about ±1 marks a footfall. 1.0 triggers a step and
			// 0.5 does not. The step repeats on every tick the value stays past the threshold.
			if (anim.GetFloat(runFloat) > 0.99f || anim.GetFloat(runFloat) < -0.99f ){
				Sounds.PlayFootStep() ;
				FootParticle.transform.position = this.transform.position ;
				FootParticle.Simulate(0.00001f, true) ;
				FootParticle.Play(true) ;

			}
		}




	// Until the delayed state shows Fall, myFallTime is refreshed every tick. The one-second
	// scream timer therefore counts from about when the Animator is recorded in the fall state.
	if (Falling == true && myLastState != fallState ){
		myFallTime = Time.time ;
		anim.SetBool(fallBoo, true) ;
		}

	if (LightClone == false){
		if (Falling && Time.time - myFallTime > 1){
				// playScream stops a repeat scream during the same fall.
				if (!playScream){
					playScream = true ;
					Sounds.PlayScream() ;
					}
			}
		}


	// A new RecordState starts every tick, and each one writes about 0.05 s later. With a 0.02 s
	// fixed step, around three run at the same time.
	StartCoroutine(RecordState()) ;


	// Only clones run Death. Death then disables this component, which stops further ticks.
	if (LightClone == true && Dead == true)
	{
		
			StartCoroutine(Death()) ;

	
	}
}



public IEnumerator RecordState (){

yield return new WaitForSeconds(0.05f) ;
myLastState = anim.GetCurrentAnimatorStateInfo(0).nameHash ;

}

/// <summary>
/// Saves the velocity, then halts the motor and stops falling for the half-second windup.
/// </summary>
public IEnumerator Shoot (){

	Vector3 myVelocity = CharacterMotorScript.movement.velocity ;

	CharacterMotorScript.canControl = false ;
	CharacterMotorScript.movement.velocity = new Vector3(0, 0, 0) ;
	CharacterMotorScript.movement.maxFallSpeed = 0 ;

	yield return new WaitForSeconds(0.5f) ;
	// SendMessage relies on something on CrossAirs and Sounds handling these method names.
	CrossAirs.SendMessage("FireProjectile") ;
	Sounds.SendMessage("PlayShoot") ;
	CharacterMotorScript.canControl = true ;

	// In the air the character gets an upward kick instead of its saved velocity. With any gravity
	// other than 75, it gets a small hop of 6 and a fall speed capped at 2. That cap stays until a
	// grounded shot sets it back to 50.
	if (Jumping == true || Falling == true){

					if (CharacterMotorScript.movement.gravity != 75){
						CharacterMotorScript.movement.maxFallSpeed = 2 ;
						CharacterMotorScript.movement.velocity.y = 6 ;
					}else{
						CharacterMotorScript.movement.velocity.y = 15 ;
						CharacterMotorScript.movement.maxFallSpeed = 50 ;
					}

	}else{
		CharacterMotorScript.movement.velocity = myVelocity ;
		CharacterMotorScript.movement.maxFallSpeed = 50 ;
	}

	// Input resumes only after the whole sequence has finished.
	acceptInput = true ;


}


public IEnumerator Death (){

	CharacterMotorScript.canControl = false ;
	// The integer Range excludes its upper bound, so the result runs from 1 to myDeathSize minus
	// one.
	randomDeath = Random.Range (1, myDeathSize) ;
	print (randomDeath) ;
	anim.SetInteger(deadNumber, randomDeath) ;


	// Dead is held true for a single frame and then cleared, so the Animator sees it once. The
	// motor's control is not restored here.
	anim.SetBool(deadBoo, true) ;
	anim.enabled = true ;

	yield return new WaitForEndOfFrame() ;

	anim.SetBool(deadBoo, false) ;

	((MixingCrossfade) transform.GetComponent(typeof(MixingCrossfade))).enabled = false;
	


}



}
