/*
 * Pairs this trigger with the CombinationDoor on ExitPosition as a teleporter. An armed, unlocked
 * door moves a Clone, BlockInstance, PushBlock or Player to the exit and disarms the exit, so the
 * arrival is not sent straight back. A locked door shows a three-digit code and accepts only
 * instance blocks whose number plus two matches the next digit. A wrong block or the player resets
 * progress. Both doors set each other's Active flag and effects to arm and disarm the pair.
 */
using UnityEngine;
using System;

[System.Serializable]
public class CombinationDoor : MonoBehaviour
{
	public int[] myCombination;
	public int myNumber;
	
	public bool Unique;
	public bool Repeated;
	
	public bool RandomCombination;
	
	public int currentNumber;
	public int otherNumber;
	
	public PlayerManager PlayerManagerScript;
	
	public bool Locked;
	
	public Transform[] myText;
	
	public Transform ExitPosition;
	
	public UnityScript.Lang.Array TransportList = new UnityScript.Lang.Array();
	
	public int i;
	public int j;
	
	public bool Active;
	
	public Animation[] ErrorAnimations;
	
	public GameObject myScreen;
	
	public AudioClip ErrorSound;
	public AudioClip UnlockSound;
	public AudioClip TransportSound;
	
	public AudioSource myAudio;
	
	public GameObject Effects;
	
	public GameObject myTransportObject;
	
	public CombinationDoor ExitCombination;

	// Use this for initialization
	public void Start() 
	{
		// Only locked doors build and show a code; unlocked ones hide the screen.
		if(Locked)
		{
			GetCombination();
			currentNumber = 0;
		}
		
		else
		{
			myScreen.SetActive(false);
		}
		
		myAudio = transform.GetComponent(typeof(AudioSource)) as AudioSource;
		// Needs a GameObject named PlayerManager and a CombinationDoor on ExitPosition.
		PlayerManagerScript = GameObject.Find("PlayerManager").transform.GetComponent(typeof(PlayerManager)) as PlayerManager;
		
		ExitCombination = ExitPosition.GetComponent(typeof(CombinationDoor)) as CombinationDoor;
	}
	
	public void Update()
	{
		// Once the teleported object is deactivated, both this door and the exit are re-armed with
		// their effects on.
		if(myTransportObject != null)
		{
			if(!myTransportObject.activeInHierarchy)
			{
				myTransportObject = null;
				print("face");
				
				Active = true;
							
				TransportList.Clear();
				
				ExitCombination.Active = false;
				Effects.SetActive(true);
				
				ExitCombination.Active = true;
				ExitCombination.Effects.SetActive(true);
			}
		}
	}
	
	public void OnTriggerEnter(Collider other)
	{
		if(Active)
		{		
			if(other.tag == "Clone" || other.tag == "BlockInstance" || other.tag == "PushBlock")
			{
				if(Locked)
				{
					otherNumber = (other.GetComponent(typeof(InstanceScript)) as InstanceScript).myNumber;
					
					// Instance numbers are offset by two from the digits, so instance 0 matches
					// digit 2. With code 3,2,4, instance 1 must enter first, then 0, then 2.
					if(otherNumber + 2 == myCombination[currentNumber])
					{
						((myText[currentNumber].GetComponent(typeof(TextMesh)) as TextMesh)).text = " ";
						
						currentNumber++;
						
						TransportList.Add(other.gameObject.transform);	
						
						ExitCombination.Active = false;
						ExitCombination.Effects.SetActive(false);
						
						TransportMe(other.gameObject.transform);
						
						// Three correct entries unlock the door and hide the screen.
						if(currentNumber == 3)
						{
							Locked = false;	
							myScreen.SetActive(false);
							
							myAudio.clip = UnlockSound;
						}
						
						else
						{
							myAudio.clip = TransportSound;
						}
					}
					
					else
					{
						// A wrong block restarts the sequence, has that instance killed and
						// restores all the blanked digits.
						AnimateError();
						
						myAudio.clip = ErrorSound;
						
						currentNumber = 0;
						
						PlayerManagerScript.SendMessage("KillInstance2", otherNumber);
						PopulateText();
					}
				}
				
				else
				{
					
					myAudio.clip = TransportSound;
					
					ExitCombination.Active = false;
					ExitCombination.Effects.SetActive(false);
					Effects.SetActive(false);
					
					TransportList.Add(other.gameObject.transform);	
					
					TransportMe(other.transform);
				}
			}
			
			if(other.tag == "Player")
			{
				if(!Locked)
				{
					myAudio.clip = TransportSound;
					
					ExitCombination.Active = false;
					ExitCombination.Effects.SetActive(false);
					
					TransportList.Add(other.gameObject.transform);	
					
					TransportMe(other.transform);
				}
			
				else
				{
					// The player at a locked door restarts progress, and the player manager is
					// sent CollectMaster.
					AnimateError();
					
					myAudio.clip = ErrorSound;
					
					TransportList.Clear();	
					currentNumber = 0;
					
					PlayerManagerScript.SendMessage("CollectMaster");
					PopulateText();
				}
			}
			
			// Stop then Play restarts whichever clip was chosen above, even if a sound is playing;
			// any other tag chose none.
			if(other.tag == "Clone" || other.tag == "BlockInstance" || other.tag == "PushBlock" || other.tag == "Player")
			{
				myAudio.Stop();
				myAudio.Play();
			}
		}
	}
	
	public void OnTriggerExit(Collider other)
	{
		if(other.tag == "Clone" || other.tag == "BlockInstance" || other.tag == "Player" || other.tag == "PushBlock")
		{
			// When one of these tags leaves while this door's list is empty, both doors re-arm.
			// Objects sent here were added to the sending door's list, not to this one.
			if(TransportList.length == 0)
			{

				ExitCombination.Active = true;
				ExitCombination.Effects.SetActive(true);
				
				Effects.SetActive(true);
				
				Active = true;
				
				TransportList.Remove(other.gameObject.transform);	
			}
			
			TransportList.Remove(other.gameObject.transform);	
		}
	}
	
	public void TransportMe(Transform other)
	{
		// Disarms this door so the object is moved only once, and OnTriggerEnter ignores entries
		// while it is disarmed.
		if(Active)
		{
			Effects.SetActive(false);
			
			Active = false;
			myTransportObject = other.gameObject;
			other.position = ExitPosition.position;

		}
	}
	
	public void GetCombination()
	{
		if(RandomCombination)
		{
			myCombination[0] = 0;
			myCombination[1] = 0;
			myCombination[2] = 0;
			
				for(i = 0; i < myCombination.Length; i++)
				{
					Unique = false;
					
					while(!Unique)
					{
						// Range with int bounds excludes the upper bound, so each digit is 2, 3 or
						// 4.
						myNumber = UnityEngine.Random.Range(2,5);
						
						// Each pick must differ from slots 0 to 2, which were zeroed above, so a
						// three-slot code is a permutation of 2, 3 and 4, for example 4,2,3.
						if(myNumber != myCombination[0] && myNumber != myCombination[1] && myNumber != myCombination[2])
						{
							myCombination[i] = myNumber;
								
							(myText[i].GetComponent(typeof(TextMesh)) as TextMesh).text = myCombination[i] + "";
							
							Unique = true;
						}
					}
				}
		}
		
		else
		{
			for(i = 0; i < myCombination.Length; i++)
			{
				(myText[i].GetComponent(typeof(TextMesh)) as TextMesh).text = myCombination[i] + "";
			}
		}
		
	}
	
	public void PopulateText()
	{
		for(i = 0; i < myCombination.Length; i++)
		{
			((myText[i].GetComponent(typeof(TextMesh)) as TextMesh)).text = myCombination[i] + "";
		}
	}
	
	public void AnimateError()
	{
		for(i = 0; i < ErrorAnimations.Length; i++)
		{
			ErrorAnimations[i].Play();
		}
	}
	
	/// <summary>
	/// Clears both lists and hands the armed state to the exit door, leaving this one disarmed with
	/// its effects off.
	/// </summary>
	public void ResetBlock()
	{	
		TransportList.Clear();
		
		(ExitPosition.GetComponent(typeof(CombinationDoor)) as CombinationDoor).TransportList.Clear();
		
		Active = false;
		
		Effects.SetActive(false);
		
		(ExitPosition.GetComponent(typeof(CombinationDoor)) as CombinationDoor).Active = true;
		
		(ExitPosition.GetComponent(typeof(CombinationDoor)) as CombinationDoor).Effects.SetActive(true);
	}

}
