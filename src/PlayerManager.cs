using UnityEngine;

/// <summary>
/// Keeps the HUD power icons, seed ammo and sounds in step with the pool. Icon 0 is the master.
/// Icons 1-3 show pool slots 0-2, and label text slot+2 matches keys 2-4.
/// </summary>
[System.Serializable]
public class PlayerManager : MonoBehaviour {
	
	GameObject Master;				// Master Object
	GunAiming CrossAirs;			// Crossairs
	int ActiveInstances;			// How many clones are out?
	int NumberOfInstances;			// Doesn't appear to be used
	int MaximumInstances;			// Doesn't appear to be used
	int CurrentlyControlling;		// Doesn't appear to be used
	int i;							// For loop counter
	public UIButton[] myIcons;		// 4 slots, updated when a clone is spawned
	public UILabel[] myIconLabels;	// Numerical labels for our Clone icons
	public int labelSize;			// By default how big is our text?
	public int labelShrink;			// By how much to shrink our characters?
	public Vector3 MasterSpawnLocation; // Return the Master here when collected
	int myNumKey;					// Counter to store Num key pressed
	Transform myTransform;			// Not used
	Camera mainCamera;				// Main Camera
	public AudioClip killSound;		// Sound upon clone death
	public AudioClip addSound;		// Noticing this isn't used
	public AudioClip collectSound;	// Sound upon collecting
	ObjectPoolManager ObjectPool;	// Pool the data is retrieved from
	public int killedInstances;		// For the score screen
	public int TotalInstances; 		// For the score screen
	
	/// <summary>
	/// A button whose disabledColor equals deadColor marks a killed slot. CollectAllInstances and
	/// RefillSeeds use it as the state flag.
	/// </summary>
	public Color32 deadColor;		// Used to take note of a killed instance.
	public Color32 disabledColor;	// Grayed out icons after a clone is spawned
	
	public AudioSource myAudioSource;	// Play sounds
	
	
	PlayerSeeds PlayerSeedScript;	// Script that spawns FreshSeeds
	Transform PowerButtons;			// Lovely little power buttons that appear in game
	
	public GameManager myGameManager;	
	
	public bool ExpertMode;		// No free seeds
	
	// Use this for initialization
	public void Start () {
		ObjectPool = GameObject.Find("ObjectPool").transform.GetComponent<ObjectPoolManager>();
		Master = GameObject.FindGameObjectWithTag("Player");
		CrossAirs = GameObject.FindGameObjectWithTag("CrossAirs").transform.GetComponent<GunAiming>();
		
		mainCamera = Camera.main;
		
		ActiveInstances = 0;
		
		myTransform = transform;
		
		MasterSpawnLocation = Master.transform.position;
		
		PlayerSeedScript = Master.transform.GetComponent<PlayerSeeds>();
		
		PowerButtons = GameObject.Find("PowerButtons").transform;
		
		myIcons[0] = (PowerButtons.GetChild(0).gameObject.transform.GetComponent<UIButton>());
		myIcons[1] = (PowerButtons.GetChild(1).gameObject.transform.GetComponent<UIButton>());
		myIcons[2] = (PowerButtons.GetChild(2).gameObject.transform.GetComponent<UIButton>());
		myIcons[3] = (PowerButtons.GetChild(3).gameObject.transform.GetComponent<UIButton>());
		
		// Set them all to disabled state on start!
		myIcons[1].isEnabled = false;
		myIcons[2].isEnabled = false;
		myIcons[3].isEnabled = false;
		
		
		myIconLabels[0] = myIcons[0].gameObject.transform.GetChild(1).GetComponent<UILabel>();
		myIconLabels[1] = myIcons[1].gameObject.transform.GetChild(1).GetComponent<UILabel>();
		myIconLabels[2] = myIcons[2].gameObject.transform.GetChild(1).GetComponent<UILabel>();
		myIconLabels[3] = myIcons[3].gameObject.transform.GetChild(1).GetComponent<UILabel>();
		
		// Word labels are shrunk by labelShrink from this size. For example, a scale of 40 gives
		// 23 for READY or REFILL.
		labelSize = (int)myIconLabels[0].gameObject.transform.localScale.x;
		
		labelShrink = 17;
		myIconLabels[1].gameObject.transform.localScale = new Vector3(labelSize - labelShrink, labelSize - labelShrink, 1);
		myIconLabels[1].text = "READY";
		myIconLabels[2].gameObject.transform.localScale = new Vector3(labelSize - labelShrink, labelSize - labelShrink, 1);
		myIconLabels[2].text = "READY";
		myIconLabels[3].gameObject.transform.localScale = new Vector3(labelSize - labelShrink, labelSize - labelShrink, 1);
		myIconLabels[3].text = "READY";

		
		myAudioSource = transform.transform.GetComponent<AudioSource>();
		
		myGameManager = GameObject.Find("GameManager").transform.GetComponent<GameManager>();
		
		// WE'RE ON EXPERT MODE
		if (myGameManager.expertMode == 1) {
			ExpertMode = true;
			// Ammo comes from the saved seeds, and AmmoCheck shows only that many slots as READY.
			CrossAirs.myAmmo = myGameManager.expertSeeds; // How many seeds does the player have saved up?
			AmmoCheck();
		}
		
		// IF WE'RE ON THE TUTORIAL, AND WE'RE NOT ON HARD MODE.
		if (Application.loadedLevel == 1 && myGameManager.hardMode != 1) {
			for (i = 0; i < 3; i++) {
				myIcons[i+1].isEnabled = true;
				myIcons[i+1].disabledColor = deadColor;
				myIcons[i+1].isEnabled = false;
				myIconLabels[i+1].gameObject.transform.localScale = new Vector3(labelSize - labelShrink, labelSize - labelShrink, 1);
				myIconLabels[i+1].text = "REFILL";
				}
				
				CrossAirs.myAmmo = 0;
		}
		
		
		
	}
	
	public void Update() {
		
		// Key 1 collects everything and returns the master. Keys 2-4 collect slots 0-2.
		if (Input.GetKeyDown("1"))
			
			CollectMaster();
				
        if (Input.GetKeyDown("2")) {
			myNumKey = 0;
			CollectInstance(myNumKey);

		}
		if (Input.GetKeyDown("3")) {
			myNumKey = 1;
			CollectInstance(myNumKey);
			
		}
		if (Input.GetKeyDown("4")) {
			myNumKey = 2;
			CollectInstance(myNumKey);
			
		}
		
	}
	
	public void AddInstance(int CloneNumber) {
		
		myIcons[CloneNumber+1].isEnabled = true;
		ActiveInstances++;
		myIconLabels[CloneNumber+1].gameObject.transform.localScale = new Vector3(labelSize, labelSize, 1);
		myIconLabels[CloneNumber+1].text = (CloneNumber+2).ToString();

	
	}
	
	public void TurnOnMaster () {
		
		// Change from CLONE state to MALE state
		myIcons[0].isEnabled = true;

		CrossAirs.transform.GetComponent<GunAiming>().canShoot = true;
		
		
	}
	
	public void TurnOffMaster () {
		CrossAirs.transform.GetComponent<GunAiming>().canShoot = false;
	}
	
	/// <summary>
	/// Does nothing with no active instances. Otherwise ammo resets to a fixed 3 whatever was lost.
	/// The pool skips slots that are empty, inactive or lost, and every slot is freed.
	/// </summary>
	public void KillAllInstances () {
		if (ActiveInstances > 0) {
			// Del all Clones
			for (i = 0 ; i < 3 ; i++) {
				ObjectPool.SendMessage("KillInstance", i);
				ObjectPool.Instances[i] = null;
				myIcons[i+1].disabledColor = disabledColor;
				myIcons[i+1].isEnabled = false;
				myIconLabels[i+1].text = " ";

			}
			ActiveInstances = 0;
			
			// Refill 
			CrossAirs.myAmmo = 3;
			
			myAudioSource.pitch = 1;
			myAudioSource.clip = killSound;
			myAudioSource.Play();
			
			TurnOnMaster();
		}
		
	}
	
	public void KillInstance2 (int CloneToKill) {
		// Ammo is saved here and restored after the kill chain, so a kill never changes the ammo
		// count.
		int myAmmoCounter = CrossAirs.myAmmo;
		// Marks the slot as dead, so collecting skips it and only RefillSeeds restores it.
		myIcons[CloneToKill+1].disabledColor = deadColor;
		myIcons[CloneToKill+1].isEnabled = false;
		myIconLabels[CloneToKill+1].gameObject.transform.localScale = new Vector3(labelSize - labelShrink, labelSize - labelShrink, 1);
		myIconLabels[CloneToKill+1].text = "REFILL";
		
		ObjectPool.SendMessage("KillInstance", CloneToKill);
		
		myAudioSource.pitch = Random.Range(0.75f,1f);
		myAudioSource.clip = killSound;
		myAudioSource.Play();
		
		if (ActiveInstances > 0) {
			ActiveInstances--;
		}
		

		
		// AUTO SWITCH TO MASTER
		TurnOnMaster();
		
		if (myAmmoCounter != CrossAirs.myAmmo) {
			CrossAirs.myAmmo = myAmmoCounter;
		}
		
		killedInstances++;
		
		// FOR EXPERT MODE:
		if (ExpertMode) {
			myGameManager.expertSeeds = myGameManager.expertSeeds - 1;
			myGameManager.SendMessage("SaveSeeds");
		}
	}
	
	public void KillMaster () {
		
		KillAllInstances();
		
		myAudioSource.clip = collectSound;
		myAudioSource.Play();
				
		// Returns to the position recorded in Start.
		Master.transform.position = MasterSpawnLocation;
		
	}
	
	public void CollectMaster () {
		CollectAllInstances();
		
		myAudioSource.clip = collectSound;
		myAudioSource.Play();
		Master.transform.position = MasterSpawnLocation;
	
	}
	
	public void CollectAllInstances () {
		bool myContinue = true;
		if (ActiveInstances > 0) {
			myAudioSource.clip = collectSound;
			myAudioSource.pitch = 1;
			myAudioSource.volume = 0.7f;
			myAudioSource.Play();
		}
		for (i = 0 ; i < 3 ; i++) {
			// Collects only slots that are live, meaning enabled and not dead. Each one returns
			// one seed.
			if (myIcons[i+1].disabledColor != (Color)deadColor && myIcons[i+1].isEnabled == myContinue) {
				ObjectPool.SendMessage("CollectInstance", i);
				myIcons[i+1].isEnabled = false;
				myIconLabels[i+1].gameObject.transform.localScale = new Vector3(labelSize - labelShrink, labelSize - labelShrink, 1);
				myIconLabels[i+1].text = "READY";
				CrossAirs.myAmmo++;
				ActiveInstances--;
			}
		}
		TurnOnMaster();
		
		
	}
	
	public void CollectInstance (int CloneToCollect) {
		// Only a live slot, its icon enabled, is collected: an empty or killed one gives nothing.
		if (!myIcons[CloneToCollect+1].isEnabled) return;
		// Collecting returns one seed. The target is forced after TurnOnMaster so the final ammo
		// is the previous count plus 1.
		int myAmmoCounter = CrossAirs.myAmmo+1;
		myIcons[CloneToCollect+1].isEnabled = false;
		myIconLabels[CloneToCollect+1].gameObject.transform.localScale = new Vector3(labelSize - labelShrink, labelSize - labelShrink, 1);
		myIconLabels[CloneToCollect+1].text = "READY";
		ObjectPool.SendMessage("CollectInstance", CloneToCollect);
		myAudioSource.clip = collectSound;
		myAudioSource.volume = 0.7f;
		myAudioSource.pitch = 1;
		myAudioSource.Play();
		
		// Keeps the count from going below zero.
		if (ActiveInstances > 0) {
			ActiveInstances--;
		}
		


		// AUTO SWITCH TO MASTER
		TurnOnMaster();
		
		if (myAmmoCounter != CrossAirs.myAmmo) {
			CrossAirs.myAmmo = myAmmoCounter;
		}
	}
	
	public void RefillSeeds() {
		for (i = 0 ; i < 3 ; i++) {
			// Check if deadcolor, then respawn
			if (myIcons[i+1].disabledColor == (Color)deadColor) {
				myIcons[i+1].isEnabled = true;
				myIcons[i+1].disabledColor = disabledColor;
				myIcons[i+1].isEnabled = false;
				myIconLabels[i+1].gameObject.transform.localScale = new Vector3(labelSize - labelShrink, labelSize - labelShrink, 1);
				myIconLabels[i+1].text = "READY";
				// The killed slot held Player. Null makes it free again for GetClone.
				ObjectPool.Instances[i] = null;
				PlayerSeedScript.ShowSeed();
				CrossAirs.myAmmo++;
		}
		}
		
	}
	
    /// <summary>
    /// Marks all three slots REFILL, then marks the first expertSeeds of them READY. For example, 2
    /// saved seeds leave icons 1-2 READY and icon 3 REFILL.
    /// </summary>
    public void AmmoCheck () {
		for (i = 0 ; i < 3 ; i++) {
				myIcons[i+1].isEnabled = true;
				myIcons[i+1].disabledColor = deadColor;
				myIcons[i+1].isEnabled = false;
				myIconLabels[i+1].gameObject.transform.localScale = new Vector3(labelSize - labelShrink, labelSize - labelShrink, 1);
				myIconLabels[i+1].text = "REFILL";
		}
		for (i = 0 ; i < myGameManager.expertSeeds; i++) {
				myIcons[i+1].isEnabled = true;
				myIcons[i+1].disabledColor = disabledColor;
				myIcons[i+1].isEnabled = false;
				myIconLabels[i+1].gameObject.transform.localScale = new Vector3(labelSize - labelShrink, labelSize - labelShrink, 1);
				myIconLabels[i+1].text = "READY";
		}
		
		

		
	}




}
