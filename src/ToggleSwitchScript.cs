/*
 * Turns a door, bridge or elevator on and off when a player or clone standing in its trigger
 * presses Action. ElevatorSwitch chooses which component on Target is driven, ExtensionBridge or
 * Bridge_Door_Script, and Activate or DeActivate forwards the matching message to it. Each press
 * clears AcceptAction, and Wait restores it half a second later, acting as a debounce.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ToggleSwitchScript : MonoBehaviour
{
	public GameObject Target;
	public bool AcceptAction=false;
	public bool Activated=false;
	public AudioSource myAudioSource;
	public Bridge_Door_Script TargetScript;
	public VCButtonNgui VCActionButton;
	public bool TargetLocked=false;
	public bool ElevatorSwitch=false;
	public ExtensionBridge ElevatorScript;
	public Transform myDude;
	
	// Use this for initialization
	public void Start ()
	{
		if (Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android) {VCActionButton = (VCButtonNgui)GameObject.Find ("ActionButton").transform.GetComponent(typeof(VCButtonNgui));}
		if (ElevatorSwitch)
		ElevatorScript=(ExtensionBridge)Target.transform.GetComponent(typeof(ExtensionBridge));
		else
		{
			TargetScript=(Bridge_Door_Script)Target.transform.GetComponent(typeof(Bridge_Door_Script));
			// A door that starts locked marks the switch as already activated.
			if (TargetScript.Locked==true)
			{
				Activated=true;
			}
		}
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if (AcceptAction==true)
		{
			if (!ElevatorSwitch)
			{
				if (myDude!=null)
				if (myDude.gameObject.activeInHierarchy==true)
				{
					// Each else binds to the nearest if: DeActivate runs when exactly one of the
					// target's Activated and StartShut is true, and Activate runs otherwise; for
					// example, Activated true with StartShut false gives DeActivate.
					if (Input.GetButtonUp ("Action"))
					if (TargetScript.Activated==true)
					if (TargetScript.StartShut==false)
					DeActivate ();
					else
					Activate ();
					else
					if (TargetScript.StartShut==false)
					Activate ();
					else
					DeActivate ();
					if (VCActionButton!=null)
					if (VCActionButton.Pressed==true)
					if (TargetScript.Activated==true)
					if (TargetScript.StartShut==false)
					DeActivate ();
					else
					Activate ();
					else
					if (TargetScript.StartShut==false)
					Activate ();
					else
					DeActivate ();
				}
				else
				{
					// A dude that has been deactivated while inside the trigger no longer counts,
					// so the switch stops accepting input until someone enters again.
					AcceptAction=false;
				}
			}
			else
			{
				if (myDude!=null)
				if (myDude.gameObject.activeInHierarchy==true)
				{
					// Elevators ignore StartShut and simply invert the elevator's own Activated
					// flag.
					if (Input.GetButtonUp ("Action"))
					if (ElevatorScript.Activated==true)
					DeActivate ();
					else
					Activate ();
					if (VCActionButton!=null)
					if (VCActionButton.Pressed==true)
					if (ElevatorScript.Activated==true)
					DeActivate ();
					else
					Activate ();
				}
				else
				{
					AcceptAction=false;
				}
			}
		}
	}
	
	public void OnTriggerEnter (Collider other)
	{
		if (other.tag=="Clone" || other.tag=="Player")
		{
			AcceptAction=true;
			myDude=other.transform;
		}
	}
	
	public void OnTriggerExit (Collider other)
	{
		if (other.tag=="Clone" || other.tag=="Player")
		{
			AcceptAction=false;
			myDude=null;
		}
	}
	
	public void Activate ()
	{
		AcceptAction=false;
		if (!ElevatorSwitch)
		TargetScript.SendMessage ("Activate");
		else
		ElevatorScript.SendMessage ("Activate");
		Activated=true;
		((AudioSource) this.transform.GetComponent(typeof(AudioSource))).Play();
		StartCoroutine ( Wait());
	}
	
	public void DeActivate ()
	{
		AcceptAction=false;
		if (!ElevatorSwitch)
		TargetScript.SendMessage ("DeActivate");
		else
		ElevatorScript.SendMessage ("DeActivate");
		Activated=false;
		((AudioSource) this.transform.GetComponent(typeof(AudioSource))).Play();
		StartCoroutine ( Wait());
	}
	
	public IEnumerator Wait()
	{	
		AcceptAction=false;
		// Input comes back only if the same dude is still in the trigger and active; one who left
		// in the meantime has set myDude to null.
		yield return new WaitForSeconds (0.5f);
		if (myDude!=null)
		if (myDude.gameObject.activeInHierarchy==true)
		AcceptAction=true;
	}
}
