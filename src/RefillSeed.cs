/*
 * Lets a player standing in the trigger refill seeds by pressing the Action input, or the
 * on-screen action button on iOS and Android. Trigger enter and exit set myDude and AcceptAction.
 * Update then starts Activate, which plays a sound, calls RefillSeeds and blocks reuse for two
 * seconds.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class RefillSeed : MonoBehaviour
{
	public bool AcceptAction;

	public bool Activated;

	public VCButtonNgui VCActionButton;

	public PlayerManager PlayerManagerScript;

	public AudioSource myAudio;

	public Transform myDude;

	public virtual void Start()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			// Looked up only on mobile; elsewhere VCActionButton stays null and Update skips the
			// button check.
			VCActionButton = (VCButtonNgui)GameObject.Find("ActionButton").transform.GetComponent(typeof(VCButtonNgui));
		}
		PlayerManagerScript = (PlayerManager)GameObject.Find("PlayerManager").transform.GetComponent(typeof(PlayerManager));
		myAudio = (AudioSource)transform.GetComponent(typeof(AudioSource));
	}

	public virtual void Update()
	{
		// myDude must still be active, since a disabled player raises no OnTriggerExit.
		if (AcceptAction && !(myDude == null) && myDude.gameObject.activeInHierarchy)
		{
			if (Input.GetButtonUp("Action"))
			{
				StartCoroutine(Activate());
			}
			if (!(VCActionButton == null) && VCActionButton.Pressed)
			{
				StartCoroutine(Activate());
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			AcceptAction = true;
			myDude = other.transform;
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "Player")
		{
			AcceptAction = false;
			myDude = null;
		}
	}

	public virtual IEnumerator Activate()
	{
		myAudio.Play();
		PlayerManagerScript.RefillSeeds();
		// Cleared so held input cannot start further coroutines during the wait.
		AcceptAction = false;
		yield return new WaitForSeconds(2f);
		// Re-enables only if the player is still inside, because OnTriggerExit nulls myDude.
		if (myDude != null)
		{
			AcceptAction = true;
		}
	}

	public virtual void Main()
	{
	}
}
