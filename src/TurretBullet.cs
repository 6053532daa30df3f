/*
 * Moves a turret's shot toward its target, and on contact either kills what it hits or freezes it
 * for FreezeTime seconds. Each way the shot ends resets it to the turret's local origin,
 * deactivates it, and sends Recharge to the turret. Player and clone Transforms hit by a freeze
 * shot collect in TargetsHit until ThawCharacter sends each one ThawMe.
 */
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[System.Serializable]
public class TurretBullet : MonoBehaviour {
	public Transform Target;
	public Transform myTransform;
	public float mySpeed;
	public ParticleSystem myParticle;
	public GameObject PlayerManagerObj;
	public TurretShot myTurret;
	public AudioSource myAudioSource;
	public bool Freeze = false;
	public float FreezeTime;
	/// <summary>
	/// Holds the Transforms frozen by this shot; ThawCharacter empties it.
	/// </summary>
	public Array TargetsHit = new Array();
	/// <summary>
	/// While true, the shot stops homing and waits at the frozen target.
	/// </summary>
	public bool Hit = false;
	public int i = 0;
	public virtual void  Start (){
		myTransform = transform;
	
	
		PlayerManagerObj = GameObject.FindGameObjectWithTag("PlayerManager");
	}

	/// <summary>
	/// While in flight the shot homes on Target. If the target is deactivated first, the shot goes
	/// back to the turret and the turret recharges, thawing first whatever it holds frozen.
	/// </summary>
	public virtual void  Update (){
		if (Target != null) {
			if (Target.gameObject.activeInHierarchy) {
				if(!Hit){
					myTransform.LookAt(Target);
					myTransform.Translate(Vector3.forward * Time.deltaTime * mySpeed);
				}
			}
			// A freeze shot still holding others thaws them and goes back through ThawCharacter.
			else if (Hit) ThawCharacter();
			else {
				print("NotActive");
				Hit = false;
				Target = null;
				myTransform.localPosition = new Vector3(0,0,0);
				myTurret.SendMessage("Recharge");
				myTransform.gameObject.SetActive(false);
			}
		}
	}

	public virtual void OnTriggerEnter (Collider other){
		if (other.tag == "Player") {	
			// A freeze shot records the player, starts that player's freeze timer, and stops
			// moving. A normal shot kills every instance and the master through the PlayerManager.
			if(Freeze){
				TargetsHit.Add(other.gameObject.transform);
				StartCoroutine(FreezeCharacter(other.transform));
				Hit = true;
			}
			else {
				Reset();
				Recharge();
			}
		}
		if (other.tag == "Clone"){
			if(Freeze){
				TargetsHit.Add(other.gameObject.transform);
				StartCoroutine(FreezeCharacter(other.transform));
				Hit = true;
			}
			else {
				// A normal shot removes only the clone it hit, identified by the clone's myNumber.
				KillClone(other);
				Recharge();
			}
		}
		if (other.tag == "Level" || other.tag == "PushBlock" || other.transform.tag == "BlockInstance") {
			Recharge();
		}
	}

	public virtual void OnCollisionEnter(Collision other){
		// Does what Recharge does, except that Hit is not cleared here.
		if (other.transform.tag == "Level" || other.transform.tag == "PushBlock" || other.transform.tag == "BlockInstance") {
			myParticle.transform.position = myTransform.position;
			myParticle.Play();
			myAudioSource.Play();
			Target = null;
			myTransform.localPosition = new Vector3(0,0,0);
			myTurret.SendMessage("Recharge");
			myTransform.gameObject.SetActive(false);
		}
	}

	public virtual void  Recharge (){
		myParticle.transform.position = myTransform.position;
		myParticle.Play();
		myAudioSource.Play();
		Target = null;
		myTransform.localPosition = new Vector3(0,0,0);
		myTurret.SendMessage("Recharge");
		Hit = false;
		myTransform.gameObject.SetActive(false);
	}

	public virtual void  Reset (){
		PlayerManagerObj.SendMessage("KillAllInstances");
		PlayerManagerObj.SendMessage("KillMaster");
	}

	public virtual void  KillClone ( Collider other  ){
		int thisNumber = other.GetComponent<CloneScript>().myNumber;
		PlayerManagerObj.SendMessage("KillInstance2",thisNumber);
	}

	public virtual IEnumerator  FreezeCharacter ( Transform other  ){
		// The shot snaps to the target's position before FreezeMe is sent, and it stays there
		// because Hit stops the movement in Update.
		myTransform.position = other.position;
		other.SendMessage("FreezeMe");
		yield return new WaitForSeconds(FreezeTime);
		ThawCharacter();	
	}

	public virtual void  ThawCharacter (){
		Hit = false;
		for (i = 0; i < TargetsHit.length; i++)
		{
			var target = TargetsHit[i] as Transform;
			// Targets that were deactivated while frozen are skipped, so ThawMe reaches only
			// active objects.
			if(target.gameObject.activeInHierarchy) target.SendMessage("ThawMe");
		}
		TargetsHit.Clear();

		myParticle.transform.position = myTransform.position;
		myParticle.Play();
		myAudioSource.Play();
		Target = null;
		myTransform.localPosition = new Vector3(0,0,0);
		myTurret.SendMessage("Recharge");
		myTransform.gameObject.SetActive(false);
	}
}
