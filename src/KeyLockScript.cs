/*
 * Unlocks the Bridge_Door_Script on its parent when a Key-tagged object is in this trigger and the
 * Action button is pressed. On Android and iPhone, the on-screen action button also counts.
 * Unlocking lights the lock green, flashes the camera, deactivates one switch, clears the other,
 * sends UseKey to the key, disables this trigger and re-enables the switch after half a second. A
 * Player or Clone in the trigger without a key sets Error, and pressing Action then plays a
 * refusal sound and pulses the light. Triggers count only while Locked, which Start sets after a
 * half-second delay.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class KeyLockScript : MonoBehaviour
{
	public Transform myTarget;
	
	public Bridge_Door_Script TargetScript;
	public Transform myTransform;
	
	public bool Locked;
	
	public bool AcceptAction;
	
	public Transform myKey;
	
	public CameraEffects CamEffect;
	
	public VCButtonNgui VCActionButton;	
	
	public Transform mySwitch;
	public ToggleSwitchScript mySwitchScript;

	public Transform otherSwitch;
	public ToggleSwitchScript otherSwitchScript;
	
	public Transform myLockLight;
	
	public Material GreenMaterial;
	
	public AudioSource myAudioSource;
	
	public bool Error;
	
	public int i;
	
	// Use this for initialization
	public IEnumerator Start() 
	{
		myTransform = transform;
		// The parent must hold the Bridge_Door_Script that this lock releases.
		myTarget = myTransform.parent.transform;
		
		TargetScript = transform.parent.transform.GetComponent(typeof(Bridge_Door_Script)) as Bridge_Door_Script;
		
		mySwitchScript = mySwitch.GetComponent(typeof(ToggleSwitchScript)) as ToggleSwitchScript;
		otherSwitchScript = otherSwitch.GetComponent(typeof(ToggleSwitchScript)) as ToggleSwitchScript;
		
		myAudioSource = myTransform.GetComponent(typeof(AudioSource)) as AudioSource;
		CamEffect = Camera.main.transform.GetComponent(typeof(CameraEffects)) as CameraEffects;
		
		// The touch button is looked up only on Android and iPhone. Elsewhere it stays null and
		// its branches are skipped.
		if(Application.platform == RuntimePlatform.Android || 
			Application.platform == RuntimePlatform.IPhonePlayer)
		{
			VCActionButton = GameObject.Find("ActionButton").transform.GetComponent(typeof(VCButtonNgui)) as VCButtonNgui;
		}
		
		
		yield return new WaitForSeconds(0.5f);
		
		// Until this runs, Locked is false and trigger events are ignored. From here the switch
		// stays disabled until the lock opens.
		mySwitchScript.enabled =false;
		(mySwitch.GetComponent(typeof(BoxCollider)) as BoxCollider).enabled = false;
			
		Locked = true;
	}
	
	public void Update()
	{	
		if(AcceptAction)
		{
			if(Input.GetButtonDown("Action"))
			{
				(myLockLight.GetComponent(typeof(MeshRenderer)) as MeshRenderer).renderer.material = GreenMaterial;
				
				CamEffect.SendMessage("GlowFlash");
				
				mySwitchScript.SendMessage("DeActivate");
				otherSwitchScript.Activated = false;
				
				AcceptAction = false;
				
				TargetScript.Locked = false;
				
				Locked = false;
				
				// The key is sent UseKey only if it is still active in the scene.
				if(myKey.gameObject.activeInHierarchy)
					(myKey.GetComponent(typeof(KeyScript)) as KeyScript).SendMessage("UseKey");
				
				(myTransform.GetComponent(typeof(BoxCollider)) as BoxCollider).enabled = false;
				
				Error = false;
				
				StartCoroutine(TurnOnSwitch());
			}
			
			if(VCActionButton != null)
			{
				if(VCActionButton.Pressed)
				{
					(myLockLight.GetComponent(typeof(MeshRenderer)) as MeshRenderer).renderer.material = GreenMaterial;
					
					CamEffect.SendMessage("GlowFlash");
					
					mySwitchScript.SendMessage("DeActivate");
					otherSwitchScript.Activated = false;
					
					AcceptAction = false;
					
					TargetScript.Locked = false;
					
					Locked = false;
					
					if(myKey.gameObject.activeInHierarchy)
						(myKey.GetComponent(typeof(KeyScript)) as KeyScript).SendMessage("UseKey");
					
					(myTransform.GetComponent(typeof(BoxCollider)) as BoxCollider).enabled = false;
					
					Error = false;
					
					StartCoroutine(TurnOnSwitch());
				}
			}
		}
		
		if(Error)
		{
			// The isPlaying check ignores further presses until the sound ends, so the light pulse
			// does not restart mid-sound.
			if(Input.GetButtonDown("Action") && !myAudioSource.isPlaying)
			{
				myAudioSource.Play();
				StartCoroutine(TwitchLockLight());
			}
			
			if(VCActionButton != null)
			{
				if(VCActionButton.Pressed && !myAudioSource.isPlaying)
				{
					myAudioSource.Play();
					StartCoroutine(TwitchLockLight());
				}
			}
		}
	}
	
	public IEnumerator TurnOnSwitch()
	{
		yield return new WaitForSeconds(0.5f);
		
		mySwitchScript.enabled = true;
		(mySwitch.GetComponent(typeof(BoxCollider)) as BoxCollider).enabled = true;
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if(Locked)
		{
			if(other.tag == "Key")
			{
				AcceptAction = true;
				// With the key in place nobody is at the lock without one.
				Error = false;
				
				myKey = other.gameObject.transform;
			}
			
			else if(other.tag == "Player" || other.tag == "Clone")
			{
				// A body arriving while the key is already in place raises no error.
				if(!AcceptAction)
				{
					Error = true;
				}
			}
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		if(Locked)
		{
			if(other.tag == "Key")
			{
				AcceptAction = false;
			}
			
			else if(other.tag == "Player" || other.tag == "Clone")
			{
				// Leaving clears Error only while no key is accepted.
				if(!AcceptAction)
				{
					Error = false;
				}
			}
		}
	}
	
	public IEnumerator TwitchLockLight()
	{
		// Scales the light to 0.75 for 0.15 s, then back to 0.5.
		myLockLight.localScale = new Vector3(0.75f, 0.75f, 0.05f);

		yield return new WaitForSeconds(0.15f);

		myLockLight.localScale = new Vector3(0.5f, 0.5f, 0.05f);
	}
}
