/*
 * Acts as a checkpoint and cleanup trigger. Start records the position of each object in
 * ObjectsToReset; when the player enters, Reset collects all instances, moves the master spawn
 * point here and puts every listed object back, while clones, block instances and keys that enter
 * are collected or reset one by one.
 */
using UnityEngine;

[System.Serializable]
public class TriggerReset : MonoBehaviour
{
	GameObject PlayerManagerObj;
	public GameObject[] ObjectsToReset;
	/// <summary>
	/// Filled in Start by index from ObjectsToReset, so it must hold at least as many entries.
	/// </summary>
	public Vector3[] ObjectsPosition;

	int i=0;

	// Use this for initialization
	public void Start()
	{
		PlayerManagerObj=GameObject.FindGameObjectWithTag("PlayerManager");
		i=0;
		while (i<ObjectsToReset.Length)
		{
				ObjectsPosition[i]=ObjectsToReset[i].transform.position;
			i++;
		}
		
	}

	public void OnTriggerEnter(Collider other)
	{
	if (other.tag=="Player")
	Reset ();

	if (other.tag=="Clone")
	CollectInstance(other);

	if (other.tag=="BlockInstance")
	CollectInstance(other);
	
	if (other.tag=="Key")
	((KeyScript) other.transform.GetComponent(typeof(KeyScript))).SendMessage ("Reset");

	}
	
	public void Reset()
	{
		((AudioSource) this.transform.GetComponent(typeof(AudioSource))).Play();
		PlayerManagerObj.SendMessage("CollectAllInstances");
		((PlayerManager)PlayerManagerObj.GetComponent(typeof(PlayerManager))).MasterSpawnLocation=this.transform.position;
		
		i=0;
		while (i<ObjectsToReset.Length)
		{
		
			// Toggle switches and push blocks reset through their own scripts; any other object is
			// moved back to the position recorded in Start.
			if (ObjectsToReset[i].tag=="ToggleSwitch")
			{
				((ToggleSwitchScript) ObjectsToReset[i].transform.GetComponent(typeof(ToggleSwitchScript))).Target.SendMessage ("DeActivate");
				((ToggleSwitchScript) ObjectsToReset[i].transform.GetComponent(typeof(ToggleSwitchScript))).Activated=false;
			}
			else
			if (ObjectsToReset[i].tag=="PushBlock")
			((PushBlockScript) ObjectsToReset[i].transform.GetComponent(typeof(PushBlockScript))).SendMessage ("Reset");
			else
			ObjectsToReset[i].transform.position=ObjectsPosition[i];
			
			i++;
		}
		
		
	}
	
	public void KillClone(Collider other)
	{
			int instanceNumber=((InstanceScript) other.GetComponent(typeof(InstanceScript))).myNumber;
			
			PlayerManagerObj.SendMessage("KillInstance2",instanceNumber);

	}
	
	public void CollectInstance(Collider other)
	{
			// The instance's myNumber tells PlayerManager which instance to collect.
			int instanceNumber=((InstanceScript) other.GetComponent(typeof(InstanceScript))).myNumber;
			
			PlayerManagerObj.SendMessage("CollectInstance",instanceNumber);
	}
}
