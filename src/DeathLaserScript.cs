/*
 * Casts a ray along the object's forward axis on each physics step while visible. It stretches a
 * line renderer, a particle and a box collider to the first hit on layerMask. Whatever the beam
 * hits first is acted on by its tag: clones are killed by number, the player is collected, seeds
 * hatch and keys reset. Visibility callbacks enable and disable the script and tween its volume.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class DeathLaserScript : MonoBehaviour
{

	public LayerMask layerMask;
	
	RaycastHit hit;
	
	LineRenderer myLineRenderer;
	Transform myTransform;
	
	public GameObject LaserParitcle;
	
	PlayerManager PlayerManagerScript;
	
	public float TimeToWait;
	
	TweenVolume myVolume;
	
	float ShootTime;
	
	float Raylength;
	
	public Transform myCube;
	
	public BoxCollider myCubeCollider;
	
	public bool Active;
	
	public void Start()
	{
		myTransform = transform;
		
		myLineRenderer = transform.GetComponent(typeof(LineRenderer)) as LineRenderer;
		myLineRenderer.SetPosition(0, myTransform.position);
		
		myVolume = myTransform.GetComponent(typeof(TweenVolume)) as TweenVolume;
		
		PlayerManagerScript = GameObject.FindGameObjectWithTag("PlayerManager").transform.GetComponent(typeof(PlayerManager)) as PlayerManager;
		
		myCube = myTransform.FindChild("Cube");
		myCubeCollider = myCube.GetComponent(typeof(BoxCollider)) as BoxCollider;
		
		ShootTime = Time.time;
		TimeToWait = 0.05f;
		
		// Raylength starts at zero, so this sets up the beam unless the hit lies at distance zero.
		if(Physics.Raycast(myTransform.position, myTransform.forward, out hit, Mathf.Infinity, layerMask) && hit.distance != Raylength)
		{
			Raylength = hit.distance;
			
			// Puts the cube at the midpoint between origin and hit. For example, origin (0,0,0)
			// and hit (0,0,10) give a cube at (0,0,5) with collider depth 10.
			myCube.position = hit.point - (hit.point - myTransform.position) * 0.5f;
			
			var Dista = (hit.point - myTransform.position).magnitude;
			var Extents = myCubeCollider.size;
			Extents.z = Dista;
			myCubeCollider.size = Extents;
			
			myLineRenderer.SetPosition(1, hit.point);
			
			LaserParitcle.transform.position = hit.point;
		}
		
		// FixedUpdate stays off until OnBecameVisible runs.
		enabled = false;
	}
	
	
	
	public void FixedUpdate()
	{
		if(Physics.Raycast(myTransform.position, myTransform.forward, out hit, Mathf.Infinity, layerMask))
		{
			// Update laser position if it changes
			if(hit.distance != Raylength)
			{
				Raylength = hit.distance;
				
				myCube.position = hit.point - (hit.point - myTransform.position) * 0.5f;
				
				var Dista = (hit.point - myTransform.position).magnitude;
				var Extents = myCubeCollider.size;
				
				Extents.z = Dista;
				myCubeCollider.size = Extents;
				
				myLineRenderer.SetPosition(1, hit.point);
				LaserParitcle.transform.position = hit.point;
				
			}
			
			// Check for clone collision
			if(hit.collider.CompareTag("Clone"))
			{
				// The clone's number from CloneScript selects which instance the player manager
				// removes.
				var MyIndex = (hit.transform.GetComponent(typeof(CloneScript)) as CloneScript).myNumber;
				PlayerManagerScript.KillInstance2(MyIndex);
			}
			// Check for the player hitting the laser.
			if(hit.collider.CompareTag("Player"))
				PlayerManagerScript.CollectMaster();
				
				
		
			// Only the nearest hit reacts, so anything in front of a seed or key shields it from
			// the beam.
			if(hit.collider.CompareTag("Seed"))
				hit.transform.gameObject.SendMessage("InstantHatch");
				
			if(hit.collider.CompareTag("Key"))
				hit.transform.gameObject.SendMessage("Reset");
		}
		
	}
	
	/// <summary>
	/// Waits until the end of the frame before killing the clone by its number.
	/// </summary>
	public IEnumerator KillClone(Transform CloneToKill)
	{
		yield return new WaitForEndOfFrame();
		
		var MyIndex = (CloneToKill.GetComponent(typeof(CloneScript)) as CloneScript).myNumber;
		
		PlayerManagerScript.KillInstance2(MyIndex);
	}
	
	public void OnBecameVisible()
	{
		enabled = true;
		// Becoming visible plays the volume tween over 1 s, and becoming hidden plays it the other
		// way over 2 s.
		myVolume.duration = 1.0f;
		myVolume.Play(false);
	}
	
	public void OnBecameInvisible()
	{
		myVolume.duration = 2.0f;
		myVolume.Play(true);
		
		enabled = false;
	}

}
