/*
 * A trigger wall that reports what passes through it, by message, to the object tagged
 * PlayerManager. A BlockInstance is reported with its InstanceScript number via CollectInstance,
 * and the Player triggers CollectMaster.
 */
using System;
using UnityEngine;

[Serializable]
public class SeedWall : MonoBehaviour
{
	private GameObject PlayerManagerObj;

	private int i;

	public virtual void Start()
	{
		PlayerManagerObj = GameObject.FindGameObjectWithTag("PlayerManager");
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "BlockInstance")
		{
			CollectInstance(other);
		}
		if (other.collider.tag == "Player")
		{
			PlayerManagerObj.SendMessage("CollectMaster");
		}
	}

	public virtual void KillClone(Collider other)
	{
		int myNumber = ((InstanceScript)other.GetComponent(typeof(InstanceScript))).myNumber;
		PlayerManagerObj.SendMessage("KillInstance2", myNumber);
	}

	public virtual void CollectInstance(Collider other)
	{
		// Requires an InstanceScript on the collider's object; its myNumber tells the manager
		// which instance to collect.
		int myNumber = ((InstanceScript)other.GetComponent(typeof(InstanceScript))).myNumber;
		PlayerManagerObj.SendMessage("CollectInstance", myNumber);
	}

	public virtual void Main()
	{
	}
}
