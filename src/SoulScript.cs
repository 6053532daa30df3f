/*
 * Moves a soul effect that either rises and vanishes or homes in on the player. Awake caches the
 * trail, camera, player and the player's PlayerSeeds. killSoul places the object, rises to myMaxY
 * at mySpeed and then deactivates it. collectSoul flies toward the player at 20 units per second
 * and calls TurnMeOff within one unit, which calls ShowSeed and deactivates the object. The trail
 * is on only while it moves.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class SoulScript : MonoBehaviour
{
		public Transform myTransform ;
		public float mySpeed ;
		public int myPosX ;
		public int myPosZ ;
		public int myMaxY ;
		public TrailRenderer myTrail ;
		public Transform mainCamera ;
		public Transform Player ;
		public bool kill ;
		public PlayerSeeds PlayerSeedScript ;
		
		
		public  void  Awake (){

				myTransform = this.transform ;
				
				myTrail = (TrailRenderer) myTransform.GetComponent(typeof(TrailRenderer));
				
				mainCamera = Camera.main.transform ;

				// Both coroutines set the position before they enable the trail.
				myTrail.enabled = false ;

				Player = GameObject.FindGameObjectWithTag("Player").transform ;

				PlayerSeedScript = (PlayerSeeds) Player.transform.GetComponent(typeof(PlayerSeeds)) ;
				

				
		}



		
	public IEnumerator killSoul (Vector3 myStartPosition){

		myTransform.position = myStartPosition ;


		myTrail.enabled = true ;

		// If the start point is already at or above myMaxY, the loop is skipped and the object
		// turns off at once.
		while(myTransform.transform.position.y < myMaxY) 
		{
		myTransform.position = new Vector3(myTransform.position.x, Mathf.MoveTowards(myTransform.position.y, myMaxY, mySpeed * Time.deltaTime), myTransform.position.z);
    		yield return null; 
		} 

		myTrail.enabled = false ;


		myTransform.gameObject.SetActive(false) ;


		}



	public IEnumerator collectSoul (Vector3 myStartPosition){

		myTransform.position = myStartPosition ;

		mySpeed = 20 ;


		myTrail.enabled = true ;



		while (myTransform.gameObject.activeInHierarchy == true){

		myTransform.LookAt(Player) ;
		// The distance is measured before this frame's step. At 20 units per second and 60 frames
		// per second, each step is about 0.33 units.
		float distanceToPlayer = Vector3.Distance(myTransform.position, Player.position);
		// Translate uses local space, so after LookAt the forward step points at the player.
		myTransform.Translate ( Vector3.forward  * Time.deltaTime * mySpeed);
		if (distanceToPlayer < 1){
			TurnMeOff() ;
			break ;
			}


		yield return null;

		}

	
	}


	public  void  TurnMeOff (){

		myTrail.enabled = false ;

		PlayerSeedScript.ShowSeed() ;

		myTransform.gameObject.SetActive(false) ;

		}


}
