/*
 * Drives the in-game HUD and the level-complete screen, built from NGUI panels, labels and tweens.
 * Awake resolves scene objects by name, and Start passes the starting seed flags to the seed
 * button. The other methods run only when called, the IEnumerator ones as coroutines. The fade
 * coroutines step the alpha of the first three myGameUI panels together and switch the aim panel
 * with them. The blink and alarm coroutines pulse PowerHighlight, and LevelComplete reveals the
 * score grid line by line with timed sounds, reading values from LevelManager and PlayerManager.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class GUIManager : MonoBehaviour
{
	public GameObject DPad;
	public GameObject ActionButtons;
	public GameObject PowerButtons;
	public GameObject AimPanel;
	public GameObject PowerHighlight;
	public GameObject SeedHighlight;
	
	/// <summary>
	/// Must hold at least three panels. Index 1 alone decides when the fade loops stop.
	/// </summary>
	public UIPanel[] myGameUI;
	/// <summary>
	/// Alpha units per second, so a value of 2 fades a panel fully in 0.5 s. It must be positive,
	/// or the fade loops never reach their target.
	/// </summary>
	public int fadeSpeed;
	public Transform myCamera;
	public Transform Navi;
	/// <summary>
	/// Camera target that turnOnGameUI gives back to FollowCam, then clears so a later call does
	/// not reapply it.
	/// </summary>
	public Transform oriCameraTarget;
	public bool TouchControls;
	
	public bool[] myStartSeeds;
	private SeedButtonScript mySeeds;
	public PlayerManager myPlayerManager;
	public UILabel UsedLabel;
	public UILabel KilledLabel;
	public int i;
	public string[] myTip;
	/// <summary>
	/// Index into myTip, kept between 0 and totalTips - 1 by NextTip.
	/// </summary>
	public int tipNumber;
	public int totalTips;
	public GameObject Menu;
	private ObjectPoolManager ObjectPool;
	public NaviAI myNavi;
	
	//LEVEL COMPLETE GRID
	public GameObject LevelCompleteScreen;
	public GameObject LevelCompleteScreen2;
	public GameObject ChamberCompleteLabel;
	public GameObject SessionLabel;
	public GameObject CriteriaLabel;
	public GameObject UsedTitle;
	public GameObject KilledTitle;
	public GameObject TimeTitle;
	public GameObject HardTitle;
	public GameObject ExpertTitle;
	public GameObject GradeTitle;
	public GameObject SaveContButton;
	public GameObject RestartButton;
	
	public UILabel UsedCriteria;
	public UILabel KilledCriteria;
	public UILabel TimeCriteria;
	
	public UILabel CompleteUsedLabel;
	public UILabel CompleteKilledLabel;
	public UILabel TimeLabel;
	public UILabel HardLabel;
	public UILabel ExpertLabel;
	public UILabel GradeLabel;
	
	public LevelManager myLevelManager;
	public AudioClip ScoreTallySound;
	public AudioClip TallyTitleSound;
	public AudioClip MenuAppearSound;
	public AudioClip[] IvanMessage;
	public AudioSource myAudioSource;
	
	//SCALING
	public TweenScale myTweenScale;
	public TweenRotation myTweenRot;
	public TweenPosition myTweenPosition;
	public AudioClip SeedAlarmSound;
	
	public GameObject CancelRight;
	public GameObject CancelLeft;
	
	//UIANCHORS
	public UIAnchor TopLeftAnchor;
	public UIAnchor TopRightAnchor;
	public UIAnchor BotLeftAnchor;
	public UIAnchor BotRightAnchor;

	
	/// <summary>
	/// GameObject.Find returns only active objects, so each named object must be active when Awake
	/// runs. If one is missing, the chained .transform or GetComponent call throws.
	/// </summary>
	public virtual new void  Awake ()
	{
		AimPanel = GameObject.Find("AimPanel");
		DPad = GameObject.Find("DPad");
		ActionButtons = GameObject.Find("ActionButtons");
		mySeeds = (SeedButtonScript)GameObject.Find("SeedButton").transform.GetComponent(typeof(SeedButtonScript));
		PowerButtons = GameObject.Find("PowerButtons") ;
		
		myCamera = Camera.main.transform;
		
		Navi = GameObject.Find("Navi").transform;
		
		myPlayerManager = (PlayerManager)GameObject.Find("PlayerManager").transform.GetComponent(typeof(PlayerManager));
		UsedLabel = (UILabel)GameObject.Find("UsedLabel").transform.GetComponent(typeof(UILabel));
		KilledLabel = (UILabel)GameObject.Find("KilledLabel").transform.GetComponent(typeof(UILabel));
		
		ObjectPool = (ObjectPoolManager)GameObject.Find("ObjectPool").transform.GetComponent(typeof(ObjectPoolManager));
				
		myNavi = (NaviAI)GameObject.Find("Navi").transform.GetComponent(typeof(NaviAI));
		
		myLevelManager = (LevelManager)GameObject.Find("LevelManager").transform.GetComponent(typeof(LevelManager));
		
		myAudioSource = (AudioSource)transform.GetComponent(typeof(AudioSource));
		
		//UI ANCHORS
		TopLeftAnchor.pixelOffset = new Vector2(0, -20);
		TopRightAnchor.pixelOffset = new Vector2(0, -20);
		// pixelOffset shifts each anchor from its screen edge, moving the two top anchors 20
		// pixels down and the two bottom anchors 5 pixels up.
		BotLeftAnchor.pixelOffset = new Vector2(0, 5);
		BotRightAnchor.pixelOffset = new Vector2(0, 5);
	}
	
	public virtual new void Start()
	{
		// Start runs after every Awake, so mySeeds is already resolved when it is used here.
		mySeeds.Seeds = myStartSeeds;
	}
	
	public virtual IEnumerator turnOffGameUI ()
	{
		// Mathf.MoveTowards lands exactly on 0 rather than overshooting, so this inequality ends
		// the loop. Panels 0 and 2 move at the same rate but are not checked, so a panel that
		// started above panel 1 can be switched off before it reaches zero.
		while (myGameUI[1].alpha != 0)
		{
			myGameUI[0].alpha =  Mathf.MoveTowards(myGameUI[0].alpha, 0, fadeSpeed * Time.deltaTime);
			myGameUI[1].alpha =  Mathf.MoveTowards(myGameUI[1].alpha, 0, fadeSpeed * Time.deltaTime);
			myGameUI[2].alpha =  Mathf.MoveTowards(myGameUI[2].alpha, 0, fadeSpeed * Time.deltaTime);
			yield return null;
		}
		
		myGameUI[0].gameObject.SetActive(false);
		myGameUI[1].gameObject.SetActive(false);
		myGameUI[2].gameObject.SetActive(false);
		
		// PowerButtons may be null if Find missed it in Awake, so it is guarded here and in
		// turnOnGameUI.
		if(PowerButtons != null) PowerButtons.SetActive(false);
		
		TurnOffAim(); 
	}
	
	public virtual IEnumerator TurnOffMenu()
	{
		// Waits until the end of the current frame, so the menu is switched off after this frame
		// has finished rendering.
		yield return new WaitForEndOfFrame();
		Menu.SetActive(false);
	}
	
	public virtual IEnumerator turnOnGameUI ()
	{
		// Panels are activated before fading in, because an inactive panel would not show its
		// alpha change.
		myGameUI[0].gameObject.SetActive(true);
		myGameUI[1].gameObject.SetActive(true);
		myGameUI[2].gameObject.SetActive(true);
		
		while (myGameUI[1].alpha != 1)
		{
			myGameUI[0].alpha =  Mathf.MoveTowards(myGameUI[0].alpha, 1, fadeSpeed * Time.deltaTime);
			myGameUI[1].alpha =  Mathf.MoveTowards(myGameUI[1].alpha, 1, fadeSpeed * Time.deltaTime);
			myGameUI[2].alpha =  Mathf.MoveTowards(myGameUI[2].alpha, 1, fadeSpeed * Time.deltaTime);
			yield return null;
		}
		
		// After the fade ends, the power buttons, highlights and camera target are reset one
		// frame-end later.
		yield return new WaitForEndOfFrame();
		
		if(PowerButtons != null) PowerButtons.SetActive(true);
		PowerHighlight.SetActive(false);
		SeedHighlight.SetActive(false);
		
		if(oriCameraTarget != null) ((FollowCam)myCamera.GetComponent(typeof(FollowCam))).target = oriCameraTarget;
		oriCameraTarget = null;
		
		TurnOnAim();
	}
	
	
	public virtual IEnumerator BlinkPower()
	{
		// After a 0.1 s delay, shows the power buttons and tweens PowerHighlight from its current
		// scale to 385x96 over 0.25 s.
		yield return new WaitForSeconds(0.1f);
		
		PowerButtons.SetActive(true);
		PowerHighlight.SetActive(true);
		TweenScale.Begin(PowerHighlight, 0.25f, new Vector3 (385, 96, 1));
	}
	
	public virtual IEnumerator  SeedAlarm ()
	{
		// The guard ignores calls while a pulse is running, because the highlight stays active
		// until the last line, about 2.25 s after the start. It also skips the alarm while
		// BlinkPower has left the highlight showing. The scale is snapped to 600x300 before the
		// return tween, so the shrink always starts from full size.
		if(!PowerHighlight.activeInHierarchy)
		{
		PowerHighlight.SetActive(true);
		PowerHighlight.transform.localScale = new Vector3 (385, 96, 1);
		TweenScale.Begin(PowerHighlight, 0.25f, new Vector3 (600, 300, 1));
		myAudioSource.clip = SeedAlarmSound;
		myAudioSource.Play();
		yield return new WaitForSeconds(0.25f);
		PowerHighlight.transform.localScale = new Vector3 (600, 300, 1);
		TweenScale.Begin(PowerHighlight, 0.25f, new Vector3 (385, 96, 1));
		yield return new WaitForSeconds(2);
		PowerHighlight.SetActive(false);
		}
	} 
	
	public virtual IEnumerator BlinkOne()
	{
		// Same pulse pattern as SeedAlarm, going from 96x96 to 400x400 and back over 0.5 s each
		// way. The highlight hides 3.5 s after the start.
		if(!PowerHighlight.activeInHierarchy)
		{
		PowerHighlight.SetActive(true);
		PowerHighlight.transform.localScale = new Vector3 (96, 96, 1);
		TweenScale.Begin(PowerHighlight, 0.5f, new Vector3 (400, 400, 1));
		yield return new WaitForSeconds(0.5f);
		PowerHighlight.transform.localScale = new Vector3 (400, 400, 1);
		TweenScale.Begin(PowerHighlight, 0.5f, new Vector3 (96, 96, 1));
		yield return new WaitForSeconds(3);
		PowerHighlight.SetActive(false);
		}
	}
	
	public virtual IEnumerator BlinkSeed()
	{
		// Fades in only panel 0, and shows SeedHighlight only once that panel is fully opaque.
		while (myGameUI[0].alpha != 1)
		{
			myGameUI[0].alpha =  Mathf.MoveTowards(myGameUI[0].alpha, 1, fadeSpeed * Time.deltaTime);
			yield return null;
		}

		SeedHighlight.SetActive(true);
	}
	
	public virtual void  TurnOnAim ()
	{
		AimPanel.SetActive(true);
	}
	
	public virtual void  TurnOffAim ()
	{
		AimPanel.SetActive(false);
	}
	
	public virtual void  RefreshStats()
	{
		// Copies PlayerManager's two counters into the in-game labels. It must be called again
		// whenever they change.
		UsedLabel.text = myPlayerManager.TotalInstances.ToString();
		KilledLabel.text = myPlayerManager.killedInstances.ToString();
	}
	
	public virtual IEnumerator LevelComplete()
	{
		// Reveals the grid one row at a time. Each title is activated and given NGUI's
		// TypewriterEffect, added by component name, with TallyTitleSound. Each value follows with
		// ScoreTallySound. With every wait counted, the buttons appear 7.8 s of scaled time after
		// the start.
		LevelCompleteScreen.SetActive(true);
		LevelCompleteScreen2.SetActive(true);
		
		// Pitch is reset so every cue below plays at normal speed.
		myAudioSource.pitch = 1;
		myAudioSource.clip = MenuAppearSound;
		myAudioSource.Play();
		
		yield return new WaitForSeconds(0.75f);
		
		
		myAudioSource.clip = TallyTitleSound;
		myAudioSource.Play();
		
		((UILabel)ChamberCompleteLabel.transform.GetComponent(typeof(UILabel))).text = "Level " + myLevelManager.myLevelNumber.ToString() + " Complete";
		// The heading text was built just above from myLevelNumber, for example "Level 3
		// Complete".
		ChamberCompleteLabel.SetActive(true);
		ChamberCompleteLabel.gameObject.AddComponent("TypewriterEffect");
		
		yield return new WaitForSeconds(0.35f);
		
		myAudioSource.clip = TallyTitleSound;
		myAudioSource.Play();
		
		SessionLabel.SetActive(true);
		SessionLabel.gameObject.AddComponent("TypewriterEffect");
		CriteriaLabel.SetActive(true);
		CriteriaLabel.gameObject.AddComponent("TypewriterEffect");
		
		yield return new WaitForSeconds(0.5f);
		
		myAudioSource.clip = TallyTitleSound;
		myAudioSource.Play();
		
		UsedTitle.SetActive(true);
		UsedTitle.gameObject.AddComponent("TypewriterEffect");
		
		yield return new WaitForSeconds(0.35f);
		
		myAudioSource.clip = ScoreTallySound;
		myAudioSource.Play();
		
		CompleteUsedLabel.gameObject.SetActive(true);
		CompleteUsedLabel.text = myPlayerManager.TotalInstances.ToString();
		
		yield return new WaitForSeconds(0.35f);
		
		// Play without a new clip replays ScoreTallySound, the clip set for the value before it,
		// for each criteria line. The same holds at the time criteria and the buttons.
		myAudioSource.Play();
		UsedCriteria.gameObject.SetActive(true);
		UsedCriteria.text = myLevelManager.UsedCriteria.ToString();
		
		yield return new WaitForSeconds(0.5f);
		
		myAudioSource.clip = TallyTitleSound;
		myAudioSource.Play();
		
		KilledTitle.SetActive(true);
		KilledTitle.gameObject.AddComponent("TypewriterEffect");
		
		yield return new WaitForSeconds(0.35f);
		
		myAudioSource.clip = ScoreTallySound;
		myAudioSource.Play();
		
		CompleteKilledLabel.gameObject.SetActive(true);
		CompleteKilledLabel.text = myPlayerManager.killedInstances.ToString();
		
		yield return new WaitForSeconds(0.35f);
		
		myAudioSource.Play();
		KilledCriteria.gameObject.SetActive(true);
		KilledCriteria.text = myLevelManager.KilledCriteria.ToString();
		
		yield return new WaitForSeconds(0.5f);
		
		myAudioSource.clip = TallyTitleSound;
		myAudioSource.Play();
		
		TimeTitle.SetActive(true);
		TimeTitle.gameObject.AddComponent("TypewriterEffect");
		
		yield return new WaitForSeconds(0.35f);
		
		myAudioSource.clip = ScoreTallySound;
		myAudioSource.Play();
		
		TimeLabel.gameObject.SetActive(true);
		TimeLabel.text = myLevelManager.displayTime;
		
		yield return new WaitForSeconds(0.35f);
		
		myAudioSource.Play();
		TimeCriteria.gameObject.SetActive(true);
		TimeCriteria.text = myLevelManager.TimeCriteriaString;
		
		yield return new WaitForSeconds(0.5f);
		
		myAudioSource.clip = TallyTitleSound;
		myAudioSource.Play();
		
		HardTitle.SetActive(true);
		HardTitle.gameObject.AddComponent("TypewriterEffect");
		ExpertTitle.SetActive(true);
		ExpertTitle.gameObject.AddComponent("TypewriterEffect");
		
		yield return new WaitForSeconds(0.35f);
		
		myAudioSource.clip = ScoreTallySound;
		myAudioSource.Play();
		
		HardLabel.gameObject.SetActive(true);
		ExpertLabel.gameObject.SetActive(true);
		// The two mode flags are shown as the fixed words "On" or "Off" rather than as values.
		if(myLevelManager.hardScore) HardLabel.text = "On"; else HardLabel.text = "Off";
		if(myLevelManager.expertScore) ExpertLabel.text = "On"; else ExpertLabel.text = "Off";
		
		yield return new WaitForSeconds(0.75f);
		
		myAudioSource.clip = TallyTitleSound;
		myAudioSource.Play();
		
		GradeTitle.SetActive(true);
		GradeTitle.gameObject.AddComponent("TypewriterEffect");
		
		yield return new WaitForSeconds(0.75f);
		
		myAudioSource.clip = ScoreTallySound;
		myAudioSource.Play();
		
		GradeLabel.gameObject.SetActive(true);
		GradeLabel.text = myLevelManager.LevelGrade;
		
		yield return new WaitForSeconds(0.75f);
		
		myAudioSource.Play();
		SaveContButton.SetActive(true);
		// The first two children of each button are activated explicitly, so the button shows
		// fully even if they were switched off.
		SaveContButton.transform.GetChild(0).gameObject.SetActive(true);
		SaveContButton.transform.GetChild(1).gameObject.SetActive(true);
		RestartButton.SetActive(true);
		RestartButton.transform.GetChild(0).gameObject.SetActive(true);
		RestartButton.transform.GetChild(1).gameObject.SetActive(true);
	}	
	
	public virtual void NextTip()
	{
		// Steps to the next of the totalTips tips in myTip and stays on the last.
		if(tipNumber < totalTips - 1) tipNumber++;
	}
	
	public virtual void  ShowCancelAim ()
	{
		// Tweens both cancel graphics back to identity rotation over 0.3 s.
		TweenRotation.Begin(CancelRight, 0.3f, Quaternion.identity);
		TweenRotation.Begin(CancelLeft, 0.3f, Quaternion.identity);
		
	}
	
	public virtual void  HideCancelAim ()
	{
		// Tweens each cancel graphic over 0.3 s to the fixed quaternion given here. ShowCancelAim
		// undoes this.
		TweenRotation.Begin(CancelRight, 0.3f, new Quaternion(0, 0, 270, 0));
		TweenRotation.Begin(CancelLeft, 0.3f, new Quaternion(0, 0, -90,-1));
	}
	
	public virtual void Main()
	{
	}
}
