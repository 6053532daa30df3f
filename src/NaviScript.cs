/*
 * Flies a companion around the Player. It picks a random point near target, steers toward it and
 * always moves forward, with speed tied to its distance from the Player. Every half to one second
 * it picks a new point. Its first child's SmoothLookAt keeps looking at the target.
 */
using UnityEngine;


[System.Serializable]
public class NaviScript : MonoBehaviour {
	
	private Transform Player;
	public Vector3 ToPosition;
	public float WaitTime;
	public Transform target;
	public bool Focusing;
	private Transform myTransform;
	public bool Moving;
	
	private SmoothLookAt NaviBodyScipt;
	public int damping;
	public bool smooth = true;
	
	public float mySpeed;
	public float myDistance;

		
	
	public virtual void Start ()
	{
		Player = GameObject.FindGameObjectWithTag("Player").transform; // Makes the object target the player
		target = Player;
		myTransform = transform;
		NaviBodyScipt = (SmoothLookAt)transform.GetChild(0).transform.GetComponent(typeof(SmoothLookAt));
		NaviBodyScipt.target = Player;
		
		GetNewPos();
		
	}
	
	public virtual void LateUpdate ()
	{
		if(!Focusing){
			// Does the actual focusing
			
				if (smooth)
				{// Look at and dampen the rotation
					// Smooth steering turns the object toward ToPosition, and the forward
					// Translate below then carries it there.
					Quaternion rotation = Quaternion.LookRotation(ToPosition - transform.position);
					myTransform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
					
				}
				else
					myTransform.LookAt(target); // Just look at the target
				
				
			
			
		}
		// New points are picked only after the wait expires, not when the object arrives.
		if(Time.time > WaitTime)
		{
				Moving = false;
			GetNewPos();	
		}
		
				myTransform.Translate(Vector3.forward * Time.deltaTime * mySpeed );
				
	}
	
	public virtual void ChangeFocus ()
	{
		if(target == Player)
		{
			NaviBodyScipt.target = Player;
		}else{
			NaviBodyScipt.target = target;
		}
	}
		
	
	public virtual void GetNewPos ()
	{
		
		if(target == Player){ 
		// Around the Player the point is 1 to 5.5 units up and 3 to 10 units ahead in z. Around
		// other targets it is higher and within 3 units in z.
		ToPosition.x = Random.Range(target.position.x -5, target.position.x + 5 );
		ToPosition.y = Random.Range(target.position.y + 1, target.position.y + 5.5f );
		ToPosition.z = Random.Range(target.position.z + 3, target.position.z + 10 );
		}else{
		ToPosition.x = Random.Range(target.position.x -5, target.position.x + 5 );
		ToPosition.y = Random.Range(target.position.y + 2, target.position.y + 10.5f );
		ToPosition.z = Random.Range(target.position.z -3, target.position.z + 3 );
		}
		
		WaitTime = Time.time + Random.Range (0.5f,1f);
		MoveToNewPos();
	}
	public virtual void MoveToNewPos ()
	{
		myDistance = Vector3.Distance(myTransform.position , Player.position);
		// Speed is half the distance to the Player: 8 units away gives 4 units per second.
		mySpeed = myDistance * 0.5f;
		Moving = true;
	}
	

	
	public virtual void ChangeSeed ()
	{
	}

}
