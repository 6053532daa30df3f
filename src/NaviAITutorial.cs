/*
 * Moves a companion toward a target with per-axis SmoothDamp. Every 4 to 5 seconds it swaps sides
 * between offsets of +6 and -6, with a new height and depth. LateUpdate and CheckTargets turn it
 * and pick targets from myTargets, as the follower does in the main scene. Start sets neither
 * target nor Player, so both have to be set on the component before Update reads target.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class NaviAITutorial : MonoBehaviour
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
	
	public Rigidbody[] myRigidbodies;
	private VCButtonNgui VCRightButton;
	private VCButtonNgui VCLeftButton;

	public virtual void Start () 
	{
		thisTransform = transform;
		
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
		{
			VCRightButton = (VCButtonNgui)GameObject.Find("btn_right").transform.GetComponent(typeof(VCButtonNgui));
			VCLeftButton = (VCButtonNgui)GameObject.Find("btn_left").transform.GetComponent(typeof(VCButtonNgui));
		}
		
		// CheckTargets measures distances from this camera component's target.
		cameraTarget = (FollowCam)Camera.main.GetComponent(typeof(FollowCam));

		
		// Collects every active Rigidbody in the scene once, at start.
		myRigidbodies = (Rigidbody[])FindObjectsOfType(typeof(Rigidbody));
		
	}
	
	public virtual void Update () 
	{
		// Each axis eases toward the target position plus width, height and depth.
		float newPosX = Mathf.SmoothDamp(thisTransform.position.x, target.position.x + width, ref velocity.x, smoothTime);
		float newPosY = Mathf.SmoothDamp(thisTransform.position.y, target.position.y + height, ref velocity.y, smoothTime);
		float newPosZ = Mathf.SmoothDamp(thisTransform.position.z, target.position.z + depth , ref velocity.z, smoothTime);
		thisTransform.position = new Vector3(newPosX , newPosY , newPosZ);
				
		if(Time.time > floatTime){
			floatTime = (int)(Time.time + Random.Range(4f,5f));
			// Integer Random.Range excludes its maximum, so height is -1 or 0 and depth is 10 to
			// 19.
			height = Random.Range(-1,1);
			// width alternates sides on each re-roll, which also flips the facing LateUpdate uses
			// when there is no look target.
			if(width < 0)
			{
				width = 6;
			}else{
				width = -6;
			}

			depth = Random.Range(10,20 ) ;
		}
		
	}

	
	public virtual void LateUpdate ()
	{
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

				
				// When width is 0, the last rotation is kept.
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
			
			// While acceptAction is set, CheckTargets delays the next check by at least one
			// second. Otherwise it runs every frame and changes nothing.
			if(Time.time > checkTime){
				CheckTargets();
			}
	}

	public virtual void CheckTargets ()
	{
		if(acceptAction){
		checkTime = Time.time + 1;
		// A chosen target is appended and removed from its old index, so near targets are visited
		// in turn.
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
