/*
 * Plays the door's open or close animation as a crossfade, with the matching sound, when a Player-
 * or Clone-tagged collider enters or leaves this trigger. The audio source is fetched in Start, so
 * the triggers rely on it being present.
 */
using UnityEngine;

[System.Serializable]
public class AutomaticDoor : MonoBehaviour
{
	public Transform Door;
	public AudioClip OpenSound;
	public AudioClip CloseSound;
	
	public AudioSource myAudioSource;

	public void Start() 
	{
		myAudioSource = transform.GetComponent(typeof(AudioSource)) as AudioSource;
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player" || other.tag == "Clone")
		{
			(Door.GetComponent(typeof(Animation)) as Animation).animation.CrossFade("RoundDoorOpen");
			myAudioSource.clip = OpenSound;
			myAudioSource.Play();
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		if(other.tag == "Player" || other.tag == "Clone")
		{
			(Door.GetComponent(typeof(Animation)) as Animation).animation.CrossFade("RoundDoorClose");
			
			myAudioSource.clip = CloseSound;
			myAudioSource.Play();
		}
	}
}
