/*
 * Turns this object into a trigger zone that slows what enters it and restores it on exit. Players
 * and clones get lower CharacterMotor limits and slower animation, seeds slow the gun's seed
 * speed, and push blocks get high rigidbody drag. Each slowed object is recorded in Targets. The
 * per-object TimeWarps counters let overlapping zones restore an object only when it leaves the
 * last one. ScaleUp grows the zone to its prefab scale. ScaleDn sets Dead, releases every recorded
 * target and shrinks the zone away, and Dead stops any ScaleUp still running.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TimeWarp : MonoBehaviour {
	public float mySpeed;
	public float oriSpeed;
	/// <summary>
	/// Awake overwrites any inspector value with 0.2, the factor used to scale velocity and to
	/// derive mySpeed.
	/// </summary>
	public float myScale;
	public GunAiming GunAimingScript;
	public float SeedSpeed; public bool Seed; public float SeedDistance; public float SeedOriSpeed;
	public Transform Core;
	public CameraEffects cameraEffect;
	public AudioClip EnterSound; public AudioClip ExitSound;public AudioSource myAudio;
	
	/// <summary>
	/// When set, Awake hides the zone at zero scale and deactivates it, and the volume fades are
	/// skipped.
	/// </summary>
	public bool Instance;
	public Transform myTransform;
	public Vector3 OriScale;
	
	/// <summary>
	/// Set by ScaleDn and cleared by ScaleUp; while true, enter and exit sounds are muted and a
	/// running ScaleUp loop stops.
	/// </summary>
	public bool Dead;
	
	/// <summary>
	/// Units of scale per second for both grow and shrink; at 0 the scale never changes and ScaleUp
	/// loops until Dead is set.
	/// </summary>
	public float mySpeedScale;
	
	/// <summary>
	/// Transforms currently inside the zone, added on trigger enter and removed on exit, so ScaleDn
	/// can release each one.
	/// </summary>
	public UnityScript.Lang.Array Targets = new UnityScript.Lang.Array();
	
	public Vector3 enterSpeed;
	/// <summary>
	/// Also serves as the loop index in ScaleDn.
	/// </summary>
	public int i; public TweenVolume myVolume;
	
	public virtual void Awake () {
		// An object named "CrossAirs" must exist in the scene, otherwise Find returns null and the
		// transform access throws.
		GunAimingScript = (GunAiming) GameObject.Find("CrossAirs").transform.GetComponent(typeof(GunAiming));
		myScale = .2f;
		myAudio = (AudioSource) transform.GetComponent(typeof(AudioSource));
		cameraEffect = (CameraEffects) Camera.main.transform.GetComponent(typeof(CameraEffects));
		// OriScale is captured here, before an Instance is zeroed on the next lines, so ScaleUp
		// has a nonzero target scale.
		myTransform = transform;OriScale = myTransform.localScale;
		myVolume = (TweenVolume) myTransform.GetComponent(typeof(TweenVolume));
		if(Instance) {myTransform.localScale = new Vector3(0,0,0); myTransform.gameObject.SetActive(false);}
	}

	/// <summary>
	/// A 0.1 second volume tween runs on becoming visible and a 2 second one on becoming invisible.
	/// </summary>
	public virtual void OnBecameVisible() {
		if(!Instance) {
			myVolume.duration = .1f;
			myVolume.Play(false);
		}
	}
	
	public virtual void OnBecameInvisible() {
		if(!Instance) {
			myVolume.duration = 2;
			myVolume.Play(true);
		}
	}
	
	public virtual IEnumerator ScaleUp() {
		((SphereCollider) myTransform.GetComponent(typeof(SphereCollider))).enabled = true;
		EnterEffect();
		Dead = false;
		
		// Only x is tested, so y and z must reach OriScale no later than x. For example, x from 0
		// to 10 at mySpeedScale 5 and deltaTime 0.02 moves 0.1 per frame and takes 100 frames.
		while(myTransform.localScale.x < OriScale.x){
			myTransform.localScale = myTransform.localScale  = new Vector3(Mathf.MoveTowards( myTransform.localScale.x, OriScale.x, mySpeedScale * Time.deltaTime),myTransform.localScale.y, myTransform.localScale.z);
			myTransform.localScale = myTransform.localScale  = new Vector3(myTransform.localScale.x,Mathf.MoveTowards( myTransform.localScale.y, OriScale.y, mySpeedScale * Time.deltaTime), myTransform.localScale.z);
			myTransform.localScale = myTransform.localScale  = new Vector3(myTransform.localScale.x, myTransform.localScale.y, Mathf.MoveTowards( myTransform.localScale.z, OriScale.z, mySpeedScale * Time.deltaTime));
			// Lets ScaleDn take over even when it starts mid-grow.
			if(Dead) { break; }
			yield return null;
		}
	}
	
	public virtual void OnTriggerEnter (Collider other){
		if(other.tag == "Clone" || other.tag == "Player") {
			// The counter is raised before EnterClone runs, and ExitClone lowers it, so nested
			// zones stack.
			if(other.tag == "Player") ((PlayerScript) other.transform.GetComponent(typeof(PlayerScript))).TimeWarps = ((PlayerScript) other.transform.GetComponent(typeof(PlayerScript))).TimeWarps + 1;
			if(other.tag == "Clone") ((CloneScript) other.transform.GetComponent(typeof(CloneScript))).TimeWarps = ((CloneScript) other.transform.GetComponent(typeof(CloneScript))).TimeWarps  +1;
			Targets.Add(other.gameObject.transform);
			EnterClone(other.transform); 
			EnterEffect();
		}
		
		if(other.transform.tag == "Seed"){
			Targets.Add(other.gameObject.transform);  EnterSeed();  EnterEffect();
		}
		
		// Blocks count warps like characters, and the drag change is undone only when that count
		// returns to zero.
		if(other.tag == "PushBlock" || other.tag == "BlockInstance"){
			((PushBlockScript) other.transform.GetComponent(typeof(PushBlockScript))).TimeWarps = ((PushBlockScript) other.transform.GetComponent(typeof(PushBlockScript))).TimeWarps + 1;
			 EnterRigidBody(other.transform);
			Targets.Add(other.gameObject.transform);
			EnterEffect();
		}
		
		if(other.tag == "Key"){
			
		}
	}
	
	
	
	public virtual void OnTriggerExit (Collider other){
		if(other.tag == "Clone" || other.tag == "Player") {
			ExitClone(other.transform);
			Targets.Remove(other.gameObject.transform);
			ExitEffect();
		}
		
		if(other.transform.tag == "Seed"){
			Targets.Remove(other.gameObject.transform);  ExitSeed();  ExitEffect();
		}
		
		if(other.tag == "PushBlock" || other.tag == "BlockInstance"){
			ExitBlock(other.transform);
			Targets.Remove(other.gameObject.transform);
			ExitEffect();
		}
	}
	
	 
	/// <summary>
	/// mySpeed is 10 × 0.2 = 2. A motor with velocity (5, 8) becomes (1, 1.6), and every speed
	/// limit and gravity becomes 2.
	/// </summary>
	public virtual void EnterClone(Transform other) {
		oriSpeed = ((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxForwardSpeed;
		mySpeed = 10*myScale;
		// 50 is the normal fall speed that ExitClone restores. A character already slowed to 2 by
		// another zone fails this test, so it is not slowed twice.
		if(((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxFallSpeed == 50) {
			((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.velocity.y = ((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.velocity.y * myScale;
			((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.velocity.x = ((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.velocity.x * myScale;
			((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxForwardSpeed  = mySpeed;
			((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxBackwardsSpeed  = mySpeed;
			((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxAirAcceleration   = mySpeed;
			((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxFallSpeed = mySpeed;
			((AnimationSpeed) other.FindChild("FemaleCloneRigify").GetComponent(typeof(AnimationSpeed))).SendMessage("SlowDown");
			((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.gravity = mySpeed;
		}
	}
	
	/// <summary>
	/// Only when the character's TimeWarps count reaches zero are the motor values set back to the
	/// fixed normals 10, 10, 75, 50 and 50.
	/// </summary>
	public virtual void ExitClone(Transform other) {
		if(other.tag == "Player") {
			((PlayerScript) other.transform.GetComponent(typeof(PlayerScript))).TimeWarps = ((PlayerScript) other.transform.GetComponent(typeof(PlayerScript))).TimeWarps - 1;
			if(((PlayerScript) other.GetComponent(typeof(PlayerScript))).TimeWarps == 0)  {
				((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxForwardSpeed  = 10; /*Sets the player back to normal at the end of a timewarp */
				((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxBackwardsSpeed  = 10;
				((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.gravity = 75;
				((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxAirAcceleration   = 50;
				((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxFallSpeed = 50;
				((AnimationSpeed) other.FindChild("FemaleCloneRigify").GetComponent(typeof(AnimationSpeed))).SendMessage("SpeedUp");
			}
		} else if(other.tag == "Clone") {
			((CloneScript) other.transform.GetComponent(typeof(CloneScript))).TimeWarps = ((CloneScript) other.transform.GetComponent(typeof(CloneScript))).TimeWarps - 1;
			if(((CloneScript) other.GetComponent(typeof(CloneScript))).TimeWarps == 0)  {
				((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxForwardSpeed  = 10; /*Sets the player back to normal at the end of a timewarp */
				((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxBackwardsSpeed  = 10;
				((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.gravity = 75;
				((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxAirAcceleration   = 50;
				((CharacterMotor) other.GetComponent(typeof(CharacterMotor))).movement.maxFallSpeed = 50;
				((AnimationSpeed) other.FindChild("FemaleCloneRigify").GetComponent(typeof(AnimationSpeed))).SendMessage("SpeedUp");
			}
		}
	}
	
	/// <summary>
	/// Seed speed falls from 40 to 4. Seeds have no counter, so the first exit from any zone
	/// restores the full 40.
	/// </summary>
	public virtual void EnterSeed () {
		SeedOriSpeed = 40;
		GunAimingScript.SeedSpeed = SeedOriSpeed * .1f;
	}
	
	public virtual void ExitSeed () {
		GunAimingScript.SeedSpeed = SeedOriSpeed;
	}
	
	/// <summary>
	/// Makes the block physics-driven with drag 20, so it moves sluggishly inside the zone.
	/// </summary>
	public virtual void EnterRigidBody (Transform other) {
		other.rigidbody.isKinematic = false;
		((Rigidbody) other.GetComponent(typeof(Rigidbody))).rigidbody.drag = 20;
	}
	
	
	/// <summary>
	/// Drag goes back to 0 only when the block has left every zone.
	/// </summary>
	public virtual void ExitBlock (Transform other) {
		((PushBlockScript) other.transform.GetComponent(typeof(PushBlockScript))).TimeWarps = ((PushBlockScript) other.transform.GetComponent(typeof(PushBlockScript))).TimeWarps - 1;
		if(((PushBlockScript) other.transform.GetComponent(typeof(PushBlockScript))).TimeWarps == 0)
		((Rigidbody) other.GetComponent(typeof(Rigidbody))).rigidbody.drag = 0;
	}
	

	/// <summary>
	/// Dead is set first so that ScaleUp stops and the releases below play no exit sounds.
	/// </summary>
	public virtual IEnumerator ScaleDn() {
		Dead = true;
		((SphereCollider) myTransform.GetComponent(typeof(SphereCollider))).enabled = false;

		for(i = 0; i < Targets.Count; i++) {
			Transform myTarget =  (Transform) Targets[i];
			// Inactive targets are skipped, so their counters and motor values are left as they
			// are.
			if(myTarget.gameObject.activeInHierarchy) if(myTarget.tag == "Player" || myTarget.tag == "Clone") ExitClone(myTarget); else if(myTarget.tag == "Seed") ExitSeed(); else if(myTarget.tag == "PushBlock" || myTarget.tag == "BlockInstance") ExitBlock(myTarget); else if(myTarget.tag == "Key") { }
		}
		// Cleared after the loop so that later OnTriggerExit calls find nothing to remove.
		Targets.Clear();
		
		
		// Unlike EnterEffect, these camera effects play even when the core is off screen.
		cameraEffect.SendMessage("GlowFlash");
		cameraEffect.SendMessage("FOVTwitch");
		((TimeWarpCoreEffect) Core.GetComponent(typeof(TimeWarpCoreEffect))).SendMessage("Activate");
		
		while(myTransform.localScale.x > 0) {
			myTransform.localScale = myTransform.localScale  = new Vector3(Mathf.MoveTowards( myTransform.localScale.x, 0, mySpeedScale * Time.deltaTime),myTransform.localScale.y, myTransform.localScale.z);
			myTransform.localScale = myTransform.localScale  = new Vector3(myTransform.localScale.x,Mathf.MoveTowards( myTransform.localScale.y, 0, mySpeedScale * Time.deltaTime), myTransform.localScale.z);
			myTransform.localScale = myTransform.localScale  = new Vector3(myTransform.localScale.x, myTransform.localScale.y, Mathf.MoveTowards( myTransform.localScale.z, 0, mySpeedScale * Time.deltaTime));
			// The zone also moves +1 in z every frame while it shrinks, so the total distance
			// depends on the frame count.
			myTransform.position = new Vector3(myTransform.position.x, myTransform.position.y, myTransform.position.z + 1);	
			yield return null;
		}
		
	}
	
	/// <summary>
	/// Sound is skipped while Dead, and the camera flash plays only when Core is visible, but the
	/// core effect is activated every time.
	/// </summary>
	public virtual void EnterEffect() {
		if(!Dead) {
			myAudio.clip = EnterSound;  myAudio.Play();	
		}
		if(Core.renderer.isVisible == true) {
			cameraEffect.SendMessage("GlowFlash");
			cameraEffect.SendMessage("FOVTwitch");
		}
		((TimeWarpCoreEffect) Core.GetComponent(typeof(TimeWarpCoreEffect))).SendMessage("Activate");
	}
	
	public virtual void ExitEffect() {
		if(!Dead) {
			myAudio.clip = ExitSound; myAudio.Play();
		}
		if(Core.renderer.isVisible == true) {
			cameraEffect.SendMessage("GlowFlash");
			cameraEffect.SendMessage("FOVTwitch");
		}
		((TimeWarpCoreEffect) Core.GetComponent(typeof(TimeWarpCoreEffect))).SendMessage("Activate");
	}
}
