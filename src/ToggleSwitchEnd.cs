/*
 * Runs the final switch of a level: when a player or clone in the trigger presses Action, it fires
 * the target, freezes the player and plays a scripted ending. Update handles the press, EndIt
 * starts LerpTextSize, which chains into MoveRealCloneRight, and that coroutine finally sends
 * LevelComplete to the object tagged LevelManager. Once Activated is set, the trigger handlers
 * stop re-arming the switch, so the ending runs once. Start finds the player, its rig, text tip,
 * level manager and action button by name or tag, so they must be in the scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ToggleSwitchEnd : MonoBehaviour
{
	public GameObject Target;
	public bool AcceptAction=false;
	public bool Activated=false;
	public AudioSource myAudioSource;
	public GameObject Player;
	public Transform PlayerRigify;
	public Transform PlayerTextTip;
	public AudioClip deathAudio;
	public GameObject realClone;
	public AudioClip warpSound;
	public AudioClip ShutDown;
	public AudioClip NumberSound;
	public GameObject LevelManager;
	public VCButtonNgui VCActionButton;
	
	// Use this for initialization
	public void Start()
	{
		myAudioSource= (AudioSource)this.transform.GetComponent(typeof(AudioSource));
		Player=GameObject.FindGameObjectWithTag("Player");
		PlayerRigify=Player.transform.Find("FemaleCloneRigify");
		PlayerTextTip=Player.transform.Find("TextTip");
		this.LevelManager=GameObject.FindGameObjectWithTag("LevelManager");
		VCActionButton = (VCButtonNgui)GameObject.Find ("ActionButton").transform.GetComponent(typeof(VCButtonNgui));

	}
	
	// Update is called once per frame
	public void Update () 
	{
		if (AcceptAction==true)
		{
			if (Input.GetButtonDown ("Action"))
			{
				Target.SendMessage("Activate");
				// Clearing AcceptAction keeps the following frames' Update from starting the
				// ending again.
				AcceptAction=false;
				Activated=true;
				((AudioSource) this.transform.GetComponent(typeof(AudioSource))).Play();
				((CharacterMotor) Player.GetComponent(typeof(CharacterMotor))).canControl=false;
				((MixingCrossfade) PlayerRigify.GetComponent (typeof(MixingCrossfade))).enabled=false;
				((CharacterSounds) PlayerRigify.GetComponent (typeof(CharacterSounds))).enabled=false;
				((RotateMe) PlayerRigify.GetComponent (typeof(RotateMe))).enabled=false;
				((AudioSource) PlayerRigify.GetComponent (typeof(AudioSource))).enabled=false;
				((Animation) PlayerRigify.GetComponent (typeof(Animation))).Stop();
				EndIt();
			}
			// The virtual button path repeats the keyboard steps one for one, so a change to one
			// block has to be copied to the other.
			if (VCActionButton!=null)
			if (VCActionButton.Pressed==true)
			{
				Target.SendMessage("Activate");
				AcceptAction=false;
				Activated=true;
				((AudioSource) this.transform.GetComponent(typeof(AudioSource))).Play();
				((CharacterMotor) Player.GetComponent(typeof(CharacterMotor))).canControl=false;
				((MixingCrossfade) PlayerRigify.GetComponent (typeof(MixingCrossfade))).enabled=false;
				((CharacterSounds) PlayerRigify.GetComponent (typeof(CharacterSounds))).enabled=false;
				((RotateMe) PlayerRigify.GetComponent (typeof(RotateMe))).enabled=false;
				((AudioSource) PlayerRigify.GetComponent (typeof(AudioSource))).enabled=false;
				((Animation) PlayerRigify.GetComponent (typeof(Animation))).Stop();
				EndIt();
			}
		}
	}
	
	public void OnTriggerEnter (Collider other)
	{
		// After activation the switch ignores trigger events, so a clone walking through cannot
		// re-arm it.
		if (Activated==false)
		if (other.tag=="Clone" || other.tag=="Player")
		AcceptAction=true;
	}
	
	public void OnTriggerExit (Collider other)
	{
		if (Activated==false)
		if (other.tag=="Clone" || other.tag=="Player")
		AcceptAction=false;
	}
	
	public void EndIt ()
	{
		StartCoroutine ( LerpTextSize());
	}

	public IEnumerator LerpTextSize()
	{	
		((TextMesh)PlayerTextTip.GetComponent (typeof(TextMesh))).text=string.Empty;
		Animation playerAnimation =((Animation) PlayerRigify.GetComponent (typeof(Animation)));
		playerAnimation.Play ("Puzzled");
		
		yield return new WaitForSeconds (2.5f);
		
		// The tip is reset to size 0 before showing its new text so it can grow in from nothing.
		Camera.main.SendMessage ("ZoomToSlow",4);
		((TextMesh) PlayerTextTip.GetComponent (typeof(TextMesh))).characterSize=0;
		((TextMesh) PlayerTextTip.GetComponent (typeof(TextMesh))).text="0";
		myAudioSource.clip=NumberSound;
		myAudioSource.Play ();
		// MoveTowards returns exactly 0.5 once it is within one step, so the exact float
		// comparison ends; at 0.5 units per second the growth from 0 takes about one second.
		while(((TextMesh) PlayerTextTip.GetComponent (typeof(TextMesh))).characterSize!=0.5f)
		{
			((TextMesh) PlayerTextTip.GetComponent (typeof(TextMesh))).characterSize = Mathf.MoveTowards(((TextMesh) PlayerTextTip.GetComponent (typeof(TextMesh))).characterSize, 0.5f, 0.5f * Time.deltaTime);
			yield return null;
		}
		
		// After this pause the player's mesh is hidden and the real clone switches to its idle
		// animation, handing the scene over to it.
		yield return new WaitForSeconds(5.6f);
		myAudioSource.clip=deathAudio;
		myAudioSource.Play ();
		((TextMesh)PlayerTextTip.GetComponent (typeof(TextMesh))).text=string.Empty;
		
		((SkinnedMeshRenderer) PlayerRigify.FindChild("Cube").transform.GetComponent (typeof(SkinnedMeshRenderer))).enabled=false;
		((Animation) realClone.transform.FindChild("FemaleCloneRigify").transform.GetComponent(typeof(Animation))).CrossFade("Idle2");
		yield return new WaitForSeconds(1);
		// Started as a separate coroutine, so the clone's exit continues on its own after
		// LerpTextSize ends.
		StartCoroutine(MoveRealCloneRight());
	}
	public IEnumerator MoveRealCloneRight()
	{	
		((FollowCam) Camera.main.transform.GetComponent(typeof(FollowCam))).target=realClone.transform;
		
		yield return new WaitForSeconds (2);
		
		StartCoroutine(((FollowCam) Camera.main.transform.GetComponent(typeof(FollowCam))).ZoomTo(10, 10));
		((Animation) realClone.transform.FindChild("FemaleCloneRigify").transform.GetComponent(typeof(Animation))).CrossFade("Running");
		
		// The clone moves along x only, 6 units per second toward 135; from x=105 this takes about
		// five seconds, and MoveTowards lands exactly on 135, so the loop exits.
		while (realClone.transform.position.x!=135)
		
		{
			float newX=Mathf.MoveTowards(realClone.transform.position.x, 135,6*Time.deltaTime);
			Vector3 clonePosition=realClone.transform.position;
			clonePosition.x=newX;
			realClone.transform.position=clonePosition;
			yield return null;
		}
		((SkinnedMeshRenderer) realClone.transform.FindChild("FemaleCloneRigify").transform.FindChild("Cube").transform.GetComponent (typeof(SkinnedMeshRenderer))).enabled=false;
		// LevelComplete is sent only after the clone has reached x=135 and its mesh is hidden.
		this.LevelManager.SendMessage ("LevelComplete");
	
	}
}
