using UnityEngine;
using System.Collections;

/// <summary>
/// Holds fixed-size pools that are filled once in Awake and reused. Objects are never destroyed.
/// Free pooled objects are parked at SpawnLocation, and Instances holds the three live power slots.
/// </summary>
[System.Serializable]
public class ObjectPoolManager : MonoBehaviour {

	public Vector3 SpawnLocation;			// Where to spawn objects
	public Transform[] SeedPool;			// Array of Transforms
	public Transform[] ClonePool;			// Array of Transforms
	public Transform[] ClonePoolRigify;		// Array of Transforms
	public Transform[] BlockPool;			// Array of Transforms
	public Transform[] TimePool;			// Array of Transforms
	public Transform[] JumpPool;			// Array of Transforms
	public Transform[] SoulPool;			// Array of Transforms
	public Transform[] CollectPool;			// Array of Transforms
	public Transform[] DeathPool;			// Array of Transforms
	
	// PREFABS
	public GameObject ClonePrefab;			// The original object (MaleClone)
	public GameObject SeedPrefab;			// The original object (Seed)
	public GameObject BlockPrefab;			// The original object (Block)
	public GameObject TimePrefab;			// The original object (TimeWeb)
	public GameObject JumpPrefab;			// The original object (JumpPad)
	public GameObject SoulPrefab;			// The original object (Soul)
	public GameObject DeathPrefab;			// The original object (Death)
	public GameObject CollectPrefab;		// The original object (Collect)
	/// <summary>
	/// Slot 0-2 per live power. Null means free. A killed slot holds Player instead, which keeps
	/// GetClone from reusing it until PlayerManager.RefillSeeds or KillAllInstances sets it to null.
	/// </summary>
	public Transform[] Instances;			// Array of Instaniated Objects (Clones)
	public UISlicedSprite myInstance;		// What are we spawning?
	
	// FOR CLONE
	public int CurrentClone;				// Index when picking from the ClonePool
	public int CurrentSeed;					// Index when picking from the SeedPool
	public Vector3 ClonePosition;			// Where do we spawn the Clone? Passed in from SeedScript	
	public Vector3 SeedPosition;			// Where do we spawn the Seed? Passed in from PlayerSeeds
	public Transform Player;				// Player Transform
	public Transform PlayerRigify;			// Rigify, used to pause control
	public PlayerManager PlayerManagerScript; // Player Manager
	public Vector3 JumpPadDirection;		// Direction of jump pad
	public SoulScript mySoulScript;			// Soul script reference
	public int killedClones;				// How many shall die?
	public int i;							// Loop counter
	public int j;							// Inner loop counter

	// Use this for initialization
	public void Awake() {
		// Off-screen parking spot for pooled objects that are not in use.
		SpawnLocation = new Vector3(1000,1000,0);
		Quaternion myQuaternion = Quaternion.LookRotation(Vector3.right);
		// Create Clones
		for (i = 0; i < 3; i++) {
			ClonePool[i] = ((GameObject)Instantiate(ClonePrefab, SpawnLocation, myQuaternion)).transform;
			ClonePoolRigify[i] = ClonePool[i].FindChild("FemaleCloneRigify").transform;
		}
		
		// Create Seeds, and inactive
		for (i = 0; i < 4; i++) {
			SeedPool[i] = ((GameObject)Instantiate(SeedPrefab, SpawnLocation, Quaternion.identity)).transform;
			SeedPool[i].gameObject.SetActive(false);
		}
		
		// Create Souls
		for (i = 0; i < 5; i++) {
			// Souls, Collect and Death effects share one index in SpawnSoul, so all three pools
			// need the same size (5).
			SoulPool[i] = ((GameObject)Instantiate(SoulPrefab, new Vector3(0,-50,0), Quaternion.identity)).transform;
			SoulPool[i].gameObject.SetActive(false);
		}
		
		for (i = 0; i < 5; i++) {
			CollectPool[i] = ((GameObject)Instantiate(CollectPrefab, new Vector3(0,-50,0), Quaternion.identity)).transform;
			CollectPool[i].gameObject.SetActive(false);
		}
		
		for (i = 0; i < 5; i++) {
			DeathPool[i] = ((GameObject)Instantiate(DeathPrefab, new Vector3(0,-50,0), Quaternion.identity)).transform;
			DeathPool[i].gameObject.SetActive(false);
		}

	}
	
	public void Start() {
		// Stays -1 until a seed is first taken. When all four seeds are active, GetSeed reuses the
		// last value.
		CurrentSeed = -1;
		Player = GameObject.FindGameObjectWithTag("Player").transform;
		PlayerRigify = Player.FindChild("FemaleCloneRigify");
		PlayerManagerScript = GameObject.FindGameObjectWithTag("PlayerManager").transform.GetComponent<PlayerManager>();	
		myInstance = GameObject.Find("SeedButton").transform.GetChild(0).GetComponent<UISlicedSprite>();
		
	}
	
	public void GetSeed() {
		
		for (i = 0; i < 4; i++) {
			if (!SeedPool[i].gameObject.activeInHierarchy) {
				CurrentSeed = i;
				break;
			}
		}
		
		SeedPool[CurrentSeed].position = Player.position;
		SeedPool[CurrentSeed].gameObject.SetActive(true);
		// The seed carries the sprite name currently on the SeedButton, which is the selected
		// power to hatch.
		SeedPool[CurrentSeed].GetComponent<SeedScript>().WhatToSpawn = myInstance.spriteName;
		
	}
	
	/// <summary>
	/// Clears hatch state and warp count so the next GetSeed gets a fresh seed.
	/// </summary>
	public void ResetSeed(Transform Seed) {
		
			Seed.GetComponent<SeedScript>().hatched = false;
			Seed.GetComponent<SeedScript>().TimeWarps = 0;
			Seed.gameObject.SetActive(false);
			Seed.position = SpawnLocation;
	}
	
	/// <summary>
	/// The argument is an object because it arrives through SendMessage, and it is cast back to
	/// Vector3. Pool index i and slot index are chosen separately. For example, if ClonePool[0] is
	/// active and Instances[0] is null, ClonePool[1] fills slot 0.
	/// </summary>
	public void GetClone(object ClonePosition) {
		for (i = 0; i < 4; i++) {
			if (!ClonePool[i].gameObject.activeInHierarchy) {
				CurrentClone = i;
				for (j = 0; j < 3; j++) {
					if (Instances[j] == null) {
						// The first null slot wins. If no slot is null, the pool index is used as
						// the slot.
						CurrentClone = j;
						break;
					}
				}
				break;
			}
		}

		Instances[CurrentClone] = ClonePool[i];

		// PlayerManager lights icon slot+1 and labels it slot+2.
		PlayerManagerScript.SendMessage("AddInstance", CurrentClone);
		Instances[CurrentClone].GetComponent<InstanceScript>().myNumber = CurrentClone;
		Instances[CurrentClone].position = (Vector3)ClonePosition; // Get position from PlayerSeeds
		
		Instances[CurrentClone].gameObject.SetActive(true);
		Instances[CurrentClone].GetComponent<InstanceScript>().SendMessage("Spawn");
		

	}
	
	public void GetBlock(object ClonePosition) {
		for (i = 0; i < 4; i++) {
			if (!BlockPool[i].gameObject.activeInHierarchy) {
				CurrentClone = i;
				for (j = 0; j < 3; j++) {
					if (Instances[j] == null) {
						CurrentClone = j;
						break;
					}
				}
				break;
			}
		}

		Instances[CurrentClone] = BlockPool[i];

		PlayerManagerScript.SendMessage("AddInstance", CurrentClone);
		Instances[CurrentClone].GetComponent<InstanceScript>().myNumber = CurrentClone;
		Instances[CurrentClone].position = (Vector3)ClonePosition; // Get position from PlayerSeeds
		
		Instances[CurrentClone].gameObject.SetActive(true);
		Instances[CurrentClone].GetComponent<InstanceScript>().SendMessage("Spawn");


	}
	
	public void GetTimeWeb(object ClonePosition) {
		for (i = 0; i < 4; i++) {
			if (!TimePool[i].gameObject.activeInHierarchy) {
				CurrentClone = i;
				for (j = 0; j < 3; j++) {
					if (Instances[j] == null) {
						CurrentClone = j;
						break;
					}
				}
				break;
			}
		}

		Instances[CurrentClone] = TimePool[i];

		PlayerManagerScript.SendMessage("AddInstance", CurrentClone);
		Instances[CurrentClone].GetComponent<InstanceScript>().myNumber = CurrentClone;
		Instances[CurrentClone].position = (Vector3)ClonePosition; // Get position from PlayerSeeds
		
		Instances[CurrentClone].gameObject.SetActive(true);
		Instances[CurrentClone].GetComponent<InstanceScript>().SendMessage("Spawn");
		

	}
	
	public void GetJumpPad(object ClonePosition) {
		for (i = 0; i < 4; i++) {
			if (!JumpPool[i].gameObject.activeInHierarchy) {
				CurrentClone = i;
				for (j = 0; j < 3; j++) {
					if (Instances[j] == null) {
						CurrentClone = j;
						break;
					}
				}
				break;
			}
		}

		Instances[CurrentClone] = JumpPool[i];

		PlayerManagerScript.SendMessage("AddInstance", CurrentClone);
		Instances[CurrentClone].GetComponent<InstanceScript>().myNumber = CurrentClone;
		Instances[CurrentClone].position = (Vector3)ClonePosition; // Get position from PlayerSeeds
		Instances[CurrentClone].gameObject.SetActive(true);
		// The pad faces opposite JumpPadDirection, flattened to the XY plane. For example, a
		// direction of (0,-1,0) gives forward (0,1,0).
		Instances[CurrentClone].forward = new Vector3(JumpPadDirection.x * -1, JumpPadDirection.y * -1, 0);
		Instances[CurrentClone].GetComponent<InstanceScript>().SendMessage("Spawn");
		

	}
	
	/// <summary>
	/// kill chooses the death effect over the collect effect. When all five souls are active,
	/// nothing spawns.
	/// </summary>
	public void SpawnSoul(Vector3 myPosition, bool kill)
	{
		for (i = 0 ; i < 5 ; i++) {
			if (!SoulPool[i].gameObject.activeInHierarchy) {
				SoulPool[i].gameObject.SetActive(true);
				if (kill) {
					SoulPool[i].GetComponent<SoulScript>().SendMessage("killSoul", myPosition);
					DeathPool[i].gameObject.SetActive(true);
					DeathPool[i].position = myPosition;
					// Resets the reused effect and its children to their start before playing it
					// again.
					DeathPool[i].GetComponent<ParticleSystem>().particleSystem.Simulate(0.00001f,true);
				DeathPool[i].GetComponent<ParticleSystem>().particleSystem.Play(true);
				}
				else {
					SoulPool[i].GetComponent<SoulScript>().SendMessage("collectSoul", myPosition);
					CollectPool[i].gameObject.SetActive(true);
					CollectPool[i].position = myPosition;
					CollectPool[i].GetComponent<ParticleSystem>().particleSystem.Simulate(0.00001f,true);
					CollectPool[i].GetComponent<ParticleSystem>().particleSystem.Play(true);
				}
				break;
			}
		}
	}
	
	public void KillInstance (int CloneToKill) {

		// Because objects have been kill manually from the object poll,
		// we have to check again if the instance exists. 
		if (Instances[CloneToKill] != null && Instances[CloneToKill] != Player && Instances[CloneToKill].gameObject.activeInHierarchy) {
			killedClones++;
			Instances[CloneToKill].GetComponent<InstanceScript>().SendMessage("KillInstance");
			
			// Spawn a soul based on instace
			if (Instances[CloneToKill] != null && Instances[CloneToKill].gameObject.activeInHierarchy) {
				
				SpawnSoul(Instances[CloneToKill].position, true);

					
				Instances[CloneToKill].GetComponent<InstanceScript>().SendMessage("Reset");
				Instances[CloneToKill].position = SpawnLocation;
				Instances[CloneToKill].gameObject.SetActive(false);
			}
			// Player, not null, marks the slot as lost. Only RefillSeeds or KillAllInstances free it
			// again.
			Instances[CloneToKill] = Player;
		}
		
	}
	
	public IEnumerator CollectInstance (int CloneToCollect) {
		
		if (Instances[CloneToCollect] != null && Instances[CloneToCollect] != Player && Instances[CloneToCollect].gameObject.activeInHierarchy) {
			Instances[CloneToCollect].GetComponent<InstanceScript>().SendMessage("KillInstance");
				SpawnSoul(Instances[CloneToCollect].position, false);
				
				// Clones are parked at once. Other kinds stay in place for 0.75 s first.
				if (Instances[CloneToCollect].gameObject.tag != "Clone")
				yield return new WaitForSeconds(0.75f);
			
			// If the instance has already been reset by another command, skip
			if (Instances[CloneToCollect] != null && Instances[CloneToCollect].gameObject.activeInHierarchy) {
				Instances[CloneToCollect].GetComponent<InstanceScript>().SendMessage("Reset");
				Instances[CloneToCollect].position = SpawnLocation;
				Instances[CloneToCollect].gameObject.SetActive(false);
			}
			// Null frees the slot at once, unlike a kill.
			Instances[CloneToCollect] = null;
		}
	}
	
	// Stops player control
	public void PauseControl () {
		// Both flags are needed: the motor stops movement and MixingCrossfade stops the animation
		// input.
		Player.GetComponent<CharacterMotor>().canControl = false;
		PlayerRigify.GetComponent<MixingCrossfade>().acceptInput = false;
	}
	
	// Resumes player control
	public void ResumeControl () {
		Player.GetComponent<CharacterMotor>().canControl = true;
		PlayerRigify.GetComponent<MixingCrossfade>().acceptInput = true;
	}


}
