/*
 * Keeps a companion object near a target: each axis eases toward the target plus a random offset
 * that is re-rolled every few seconds. Update reads left/right input and refreshes the offsets.
 * LateUpdate turns the object toward lookTarget, or sideways when there is none, and runs
 * CheckTargets once checkTime has passed. CheckTargets can switch target from the Player to an
 * entry in myTargets and back. The sign of width sets both the side offset and the facing used
 * when nothing is looked at.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class NaviAI : MonoBehaviour
{
	public Transform target;
	public float smoothTime = 0.5f;
	private Transform thisTransform;
	private Vector3 velocity;
	
	public int height;
	public int width ;
	public int depth ;
	public int floatTime;
	
	public float lookTime;
	public Transform lookTarget;
	public float damping = 6.0f;
	public bool smooth = true;
	
	public Transform Player;
	public Transform LevelFinish;
	public Quaternion rotation;
	
	public int Xdirection;
	public int randomY;
	public int randomZ;
	
	public Array myTargets = new Array();
	public float checkTime;
	public bool haveTarget = true;
	public FollowCam cameraTarget;
	
	public bool acceptAction = false;
	public MeshRenderer myCrossAirs;
	public Transform[] mySeeds;
	public Transform lastTarget;
	public int i;
	private VCButtonNgui VCRightButton;
	private VCButtonNgui VCLeftButton;
	
	public virtual void Start ()
	{
		thisTransform = transform;
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Touch buttons are found only on Android and iOS. Elsewhere they stay null and the
			// Horizontal axis is read instead.
			VCRightButton = (VCButtonNgui)GameObject.Find("btn_right").transform.GetComponent(typeof(VCButtonNgui));
			VCLeftButton = (VCButtonNgui)GameObject.Find("btn_left").transform.GetComponent(typeof(VCButtonNgui));
		}

		
		Player = GameObject.FindGameObjectWithTag("Player").transform;
		cameraTarget = (FollowCam)Camera.main.GetComponent(typeof(FollowCam));
		myCrossAirs = (MeshRenderer)GameObject.Find("CrossAirs").transform.GetComponent(typeof(MeshRenderer));
		mySeeds = ((ObjectPoolManager)GameObject.Find("ObjectPool").GetComponent(typeof(ObjectPoolManager))).SeedPool;
		target = Player;
	}
	
	
	public virtual void Update ()
	{
		if(acceptAction)
		{
			if(VCLeftButton != null)
			{
				// Left forces the offset negative and right forces it positive. Dropping the
				// Player as look target lets LateUpdate face that side. With no input, the Player
				// is looked at again.
				if(VCLeftButton.Pressed)
				{
					if(width >0){
							width *= - 1;
					}
					if(lookTarget == Player){
						lookTarget = null;
					}
					
				}else if (VCRightButton.Pressed)
				{
					if(width < 0)
						{
							width *= -1 ;
						}
						if(lookTarget == Player){
							lookTarget = null;
						}
				}else{
					if(lookTarget == null){
						lookTarget = Player;	
					}
				}
			}else{
				if(Input.GetAxis("Horizontal") > 0){
					if(width < 0)
					{
						width *= -1 ;
					}
					if(lookTarget == Player){
						lookTarget = null;
					}
					rotation = Quaternion.LookRotation(Vector3.right);
				
				}else if(Input.GetAxis("Horizontal") < 0)
					{
						if(width >0)
						{
							width *= - 1;
						}
						if(lookTarget == Player){
							lookTarget = null;
						}
						rotation = Quaternion.LookRotation(Vector3.left);
					
					}else{
						if(lookTarget == null){
							lookTarget = Player;	
						}
					}
			}
		}


		// SmoothDamp keeps a separate speed for each axis in velocity.
		float newPosX = Mathf.SmoothDamp(thisTransform.position.x, target.position.x + width, ref velocity.x, smoothTime);
		float newPosY = Mathf.SmoothDamp(thisTransform.position.y, target.position.y + height, ref velocity.y, smoothTime);
		float newPosZ = Mathf.SmoothDamp(thisTransform.position.z, target.position.z + depth , ref velocity.z, smoothTime);
		thisTransform.position = new Vector3(newPosX , newPosY , newPosZ);
		
		// floatTime is an int, so the next re-roll time is cut down to whole seconds. Integer
		// Random.Range excludes its maximum, so height is -1 to 6 and a positive width becomes 3
		// to 7.
		if(Time.time > floatTime){
			floatTime = (int)(Time.time + Random.Range(2f,4f));
			height = Random.Range(-1,7);
			if(width>0)
			{
				width = Random.Range(3,8);
			}else{
				width = Random.Range(-3,-8);
			}
			// Away from the Player, the object floats 3 or 4 units above the target. With
			// acceptAction set it sits straight overhead; otherwise it moves to the other side, so
			// a negative width becomes 7 to 9.
			if(target != Player)
			{
				height = Random.Range(3 , 5);
				if(acceptAction){
					width = 0;
				}else{
					height = Random.Range(6, -6);
					if(width < 0){
						width = Random.Range(7 ,10) ;
					}else{
						width = Random.Range(-10 , -7);
					}
				}
			}
			depth = Random.Range(4,7 ) ;
		}
		
		// An enabled crosshair overrides the look target. When it is disabled, the follow target
		// replaces it.
		if(myCrossAirs.enabled){
			lookTarget = myCrossAirs.transform;
		}else{
			if(lookTarget == myCrossAirs.transform){
			lookTarget = target;				
			}

		}

		}

	
	public virtual void LateUpdate ()
	{
		// Smooth turning covers Time.deltaTime * damping of the remaining angle each frame; at 60
		// fps and damping 6 that is a tenth.
		if (lookTarget)
			{
				if (smooth)
				{
					// Look at and dampen the rotation
					rotation = Quaternion.LookRotation( lookTarget.position- thisTransform.position);
					thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, rotation, Time.deltaTime * damping);
				}
				else
				{
					// Just look at
					thisTransform.LookAt(lookTarget);
				}
			}else{

				
				// When width is 0, the previous rotation is kept.
				if( width > 0)
				{
					rotation = Quaternion.LookRotation(Vector3.right);
				    lookTarget = null;
				}else if( width < 0)
				{
					rotation = Quaternion.LookRotation(Vector3.left);
					lookTarget = null;
				}
				thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, rotation, Time.deltaTime * damping);
				
			}
			
			if(Time.time > checkTime){
				CheckTargets();
			}
	}

	/// <summary>
	/// Targets 17 or more units from the camera's target send the object back to the Player. The
	/// first near target not already looked at is chosen and held for 3 seconds. Push then RemoveAt
	/// moves it to the end of the list, so near targets are taken in turn.
	/// </summary>
	public virtual void CheckTargets ()
	{
		if(acceptAction){
		checkTime = Time.time + 1;
		if(myTargets.length > 0){
			i=0;
			while ( i < myTargets.length)
			{
				if( (((Transform)myTargets[i]).position - cameraTarget.target.position).magnitude >= 17)
				{
					target = Player;
					lookTarget = null;
				}
			 	else if((Transform)myTargets[i] != lookTarget)
				{
					target = (Transform)myTargets[i];
					lookTarget = (Transform)myTargets[i];
					
					checkTime = Time.time + 3;
					width = 0;
					
					myTargets.Push(target);
					myTargets.RemoveAt(i);	
					break;
				}
				i++;
			}
			
		}else{
			target = Player;
			if(lookTarget != Player)
			{
				lookTarget = null;
			}
		}
	}
	}	
	
}
