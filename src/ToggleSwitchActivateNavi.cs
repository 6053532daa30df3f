/*
 * Lets a player or clone standing in the trigger press Action to release the Navi and finish the
 * level. Trigger enter and exit record who is in range, Update starts the Activate coroutine once,
 * and Activate runs a timed sequence: the camera shows the Navi, time slows, the clone found in
 * Awake is marked dead, and the LevelManager is told the level is complete. Awake finds every
 * collaborator by scene name, so those objects must exist when this component wakes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ToggleSwitchActivateNavi : MonoBehaviour
{
	public bool AcceptAction=false;
	public bool Activated=false;
	public AudioSource myAudioSource;
	public VCButtonNgui VCActionButton;
	public bool TargetLocked=false;
	public Transform myDude;
	public NaviScript Navi;
	public bool NaviOn=false;
	public Transform NaviTransform;
	public FollowCam myCameraZoomScript;
	public CameraEffects myCameraEffects;
	public Transform Cage;
	public LevelManager myLevelManager;
	public MixingCrossfade CloneToKill;
	
	// Use this for initialization
	public void Awake () 
	{
		NaviTransform=GameObject.Find("Navi").transform;
		Navi=(NaviScript)NaviTransform.GetComponent(typeof(NaviScript));
		Navi.enabled=false;
		// The virtual action button is looked up only on iPhone and Android; elsewhere it stays
		// null and Update skips it.
		if (Application.platform==RuntimePlatform.IPhonePlayer || Application.platform==RuntimePlatform.Android) {VCActionButton = (VCButtonNgui)GameObject.Find ("ActionButton").transform.GetComponent(typeof(VCButtonNgui));}
		myCameraZoomScript=(FollowCam)Camera.main.transform.GetComponent(typeof(FollowCam));
		myCameraEffects=(CameraEffects)Camera.main.transform.GetComponent(typeof(CameraEffects));
		myLevelManager=(LevelManager)GameObject.Find("LevelManager").transform.GetComponent(typeof(LevelManager));
		CloneToKill=(MixingCrossfade)GameObject.Find ("PlayerSourceLight").transform.Find("FemaleCloneRigify").transform.GetComponent (typeof(MixingCrossfade));
	}
	
	// Update is called once per frame
	public void Update () 
	{
		if (AcceptAction==true)
		if (myDude!=null)
		if (myDude.gameObject.activeInHierarchy==true)
		{
			// NaviOn is set at the start of Activate, so neither the keyboard nor the virtual
			// button can start the sequence a second time.
			if (Input.GetButtonUp ("Action"))
			if (NaviOn==false)
			StartCoroutine (Activate());
			if (VCActionButton!=null)
			if (VCActionButton.Pressed==true)
			if (NaviOn==false)
			StartCoroutine(Activate ());
		}
	}
	
	public void OnTriggerEnter (Collider other)
	{
		if (other.tag=="Clone" || other.tag=="Player")
		{
			AcceptAction=true;
			myDude=other.transform;
		}
	}
	
	public void OnTriggerExit (Collider other)
	{
		if (other.tag=="Clone" || other.tag=="Player")
		{
			AcceptAction=false;
			myDude=null;
		}
	}
	
	public IEnumerator Wait()
	{	
		yield return new WaitForSeconds (0.5f);
		if (myDude!=null)
		if (myDude.gameObject.activeInHierarchy==true)
		AcceptAction=true;
	}

	public IEnumerator Activate ()
	{
		StartCoroutine ( myCameraEffects.FOVTwitch());
		NaviOn=true;
		Navi.enabled=true;
		// The current camera target is kept so the camera can return to it after showing the Navi
		// for one second.
		Transform oriCameraTarget= myCameraZoomScript.target;
		myCameraZoomScript.target=NaviTransform;
		if (Cage!=null)
		((MeshRenderer)Cage.GetComponent(typeof(MeshRenderer))).enabled=false;
		yield return new WaitForSeconds (1);
		myCameraZoomScript.target=oriCameraTarget;
		yield return new WaitForSeconds (0.5f);
		// WaitForSeconds uses scaled time, so at 0.5 the next one-second wait lasts about two real
		// seconds before time is restored.
		Time.timeScale=0.5f;

		((MixingCrossfade)CloneToKill.GetComponent (typeof(MixingCrossfade))).Dead=true;
		StartCoroutine(myCameraEffects.FOVTwitch());
		StartCoroutine(myCameraZoomScript.ZoomTo(-6,1));
		StartCoroutine(myCameraZoomScript.ZoomTo(-6,1));
		yield return new WaitForSeconds (1);
		Time.timeScale=1;
		myLevelManager.LevelComplete();
	}
}
