/*
 * Each time the player enters the trigger, hands either EnterSeeds or ExitSeeds to the
 * SeedButtonScript. It then plays a sound and calls the button's OnClick to apply the chosen set.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SeedChange : MonoBehaviour
{
	public SeedButtonScript SeedButton;

	public bool[] EnterSeeds;

	public bool[] ExitSeeds;

	public bool Enter;

	public AudioSource myAudio;

	public virtual void Start()
	{
		myAudio = (AudioSource)transform.GetComponent(typeof(AudioSource));
		SeedButton = (SeedButtonScript)GameObject.Find("SeedButton").transform.GetComponent(typeof(SeedButtonScript));
	}

	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			yield return typeof(WaitForEndOfFrame);
			// Enter flips on every player entry, so the first entry applies EnterSeeds, the second
			// ExitSeeds, the third EnterSeeds again.
			if (!Enter)
			{
				SeedButton.Seeds = EnterSeeds;
				Enter = true;
			}
			else
			{
				SeedButton.Seeds = ExitSeeds;
				Enter = false;
			}
			myAudio.Play();
			SeedButton.OnClick();
		}
	}

	public virtual void Main()
	{
	}
}
