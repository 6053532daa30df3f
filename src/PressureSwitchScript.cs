/*
 * Acts as a trigger-driven switch that holds a target activated while any collider tagged Clone,
 * Player, PushBlock or BlockInstance rests on it. Each qualifying entrant is recorded in
 * whoAreYouList, and exits remove it. Once the list empties, Update sends "DeActivate", raises the
 * block and plays a low-pitched sound.
 */
using System;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class PressureSwitchScript : MonoBehaviour
{
	public GameObject Target;

	public Transform Block;

	public GameObject whoAreYou;

	public bool Activated;

	public AudioSource myAudioSource;

	/// <summary>
	/// Holds the qualifying objects currently counted as pressing; the switch releases only when
	/// this is empty.
	/// </summary>
	public Array whoAreYouList;

	public int i;

	public virtual void Start()
	{
		Block = transform.FindChild("Cube");
		myAudioSource = (AudioSource)transform.GetComponent(typeof(AudioSource));
	}

	public virtual void Update()
	{
		if (Activated)
		{
			// Objects disabled in the hierarchy raise no OnTriggerExit, so they are pruned here
			// instead.
			for (i = 0; i < whoAreYouList.length; i++)
			{
				whoAreYou = (GameObject)whoAreYouList[i];
				if (!whoAreYou.activeInHierarchy)
				{
					whoAreYouList.Remove(whoAreYou);
				}
			}
			if (whoAreYouList.length == 0)
			{
				Target.SendMessage("DeActivate");
				Block.gameObject.SetActive(true);
				myAudioSource.pitch = 0.5f;
				myAudioSource.Play();
				Activated = false;
				Block.localPosition = new Vector3(0f, 0f, 0f);
			}
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (Activated)
		{
			// While already pressed, new arrivals are only recorded, so the switch stays down
			// until every one leaves.
			if (other.tag == "Clone" || other.tag == "Player" || other.tag == "PushBlock" || other.tag == "BlockInstance")
			{
				Activated = true;
				whoAreYouList.Add(other.gameObject);
			}
			return;
		}
		if (other.tag == "Clone" || other.tag == "Player" || other.tag == "PushBlock" || other.tag == "BlockInstance")
		{
			Activated = true;
			Target.transform.SendMessage("Activate");
			myAudioSource.pitch = 1f;
			myAudioSource.Play();
			// Sinks the visible block by 0.9 units; release puts it back at the local origin.
			Block.localPosition = new Vector3(0f, -0.9f, 0f);
			whoAreYouList.Add(other.gameObject);
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		if (other.tag == "Clone" || other.tag == "Player" || other.tag == "PushBlock" || other.tag == "BlockInstance")
		{
			whoAreYouList.Remove(other.gameObject);
		}
	}

	public virtual void Main()
	{
	}

	public PressureSwitchScript()
	{
		// Allocated here so the list exists before any trigger adds to it.
		whoAreYouList = new Array();
	}
}
