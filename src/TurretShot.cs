/*
 * Fires a turret's single bullet at a target, then refills four warning lights one after another
 * before TurretVision may shoot again. Shoot and Recharge both write canShoot on myVision, and
 * that flag is what lets the turret fire.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TurretShot : MonoBehaviour {
	public Transform[] WarningLights;
	public int i = 0;
	public GameObject myBullet;
	public bool Recharging = false;
	public float RechargeRate;
	public TurretVision myVision;
	public AudioSource myAudioSource;
	public AudioClip ReChargeSound;
	public AudioClip ShotSound;
	public AudioClip ChargedSound;
	public CameraEffects myCamEffects;
	public Animation myLight;
	public virtual void  Start (){
		myAudioSource = transform.GetComponent<AudioSource>();
		myCamEffects = Camera.main.transform.GetComponent<CameraEffects>();

	}

	public virtual void  Shoot ( Transform Target  ){
		TurnLightsOff();
		myVision.canShoot = false;
		// The bullet is moved back to the origin and deactivated before it is activated again, so
		// each shot starts from the turret.
		myBullet.transform.localPosition = new Vector3(0,0,0);
		myBullet.SetActive(false);
		myLight.Play();
		myAudioSource.clip = ShotSound;
		myAudioSource.Play();
		myCamEffects.SendMessage("GlowFlash");
		myBullet.SetActive(true);
		myBullet.GetComponent<TurretBullet>().Target = Target;
	}

	public virtual void  TurnLightsOff (){
		// Needs at least four entries in WarningLights; the loop always uses indices 0 to 3.
		for (i = 0; i < 4 ; i++) {
			WarningLights[i].GetComponent<MeshRenderer>().enabled = false;
			Vector3 scale = WarningLights[i].localScale;
			scale.x = 0;
			scale.y = 0;
			WarningLights[i].localScale = scale;
		}
	}

	public virtual IEnumerator  Recharge (){
		// The light refill starts only after the current frame has ended.
		yield return new WaitForEndOfFrame();
		for (i = 0; i < 4 ; i++) {
			WarningLights[i].GetComponent<MeshRenderer>().enabled = true;
			while (WarningLights[i].localScale.x != 0.3f){
				Vector3 scale = WarningLights[i].localScale;
				// MoveTowards lands exactly on 0.3, so the while test ends. For example, with
				// RechargeRate 0.6 and a frame time of 0.02, each step is 0.012, and a light grows
				// from 0 to 0.3 in 25 frames.
				scale.x = Mathf.MoveTowards(scale.x, 0.3f, RechargeRate * Time.deltaTime); 
				scale.y = Mathf.MoveTowards(scale.y, 0.3f, RechargeRate * Time.deltaTime); 
				WarningLights[i].localScale = scale;
				yield return null;
			}
			// Each of the first three lights plays the recharge clip when it fills; the fourth
			// plays the charged clip.
			if(i == 3){
				myAudioSource.clip = ChargedSound;
				myAudioSource.Play();
			}
			else {		
				myAudioSource.clip = ReChargeSound;
				myAudioSource.Play();
			}
		}
		myVision.canShoot = true;
		myVision.SendMessage("ScaleUP");
		myCamEffects.SendMessage("GlowFlash");
		myBullet.transform.localPosition = new Vector3(0,0,0);
		myBullet.SetActive(false);
	}
}
