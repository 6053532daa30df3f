/*
 * Bobs a block up and down around its starting height, to random offsets and at random speeds.
 * Start records the start position, finds the Player-tagged object and begins a random first move.
 * Update starts the opposite move when the player is nearby and no move is running. Moving
 * prevents overlapping coroutines, and MaxPos and MinPos record which end was reached last.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MoveBlockUpDown : MonoBehaviour
{

	public Vector3 StartPos ;
	public float mySpeed  = 1.0f;
	public Transform myTransform ;
	public float myDeltaPos  = 15;
	public float myToYPos ;
	public float myFromYPos ;
	public bool MaxPos  = false;
	public bool MinPos  = false;
	public bool Moving  = false;
	public float RandomStart ;
	public Transform playerPos ;
	public float myDistance  = 0.5f;

public virtual void Start (){
	
	myTransform = transform ;

	StartPos = myTransform.position ;
	// These starting limits are replaced by random ones inside each coroutine.
	myToYPos = StartPos.y + 0.8f ;

	myFromYPos = StartPos.y - 0.8f ;


	// Values up to 5 start upward, which gives roughly even odds, 4.9 out of 9.9.
	RandomStart = Random.Range (0.1f, 10.0f) ;



	playerPos = GameObject.FindGameObjectWithTag ("Player").transform ;

	if (RandomStart <= 5){

		StartCoroutine(FromTo()) ;
		}else {

			StartCoroutine(ToFrom()) ;
		}


}





	// Update is called once per frame
	public virtual void Update (){
	

	// Trigger box. For a block at x=10 and y=2, the player must be within x 9 to 11 and y -2 to 6.
	if (playerPos.position.x <= myTransform.position.x + 1){
			if (playerPos.position.x >= myTransform.position.x - 1){
				if (playerPos.position.y <= myTransform.position.y + 4){
						if (playerPos.position.y >= myTransform.position.y - 4){
							if (Moving != true){
									// Before the first move finishes, both flags are false, but
									// Moving is true, so nothing starts.
									if (MaxPos == true){
									StartCoroutine(ToFrom()) ;
									}else if (MinPos == true){
									StartCoroutine(FromTo()) ;
									}
	
								}
						}
					}
				}
			}



	}



public IEnumerator  FromTo (){

	Moving = true ;



	// Upward moves use 1 to 8 units per second and stop 0.11 to 0.88 above the start.
	mySpeed = Random.Range (1.0f, 8.0f) ;

	myToYPos = StartPos.y + Random.Range (0.11f, 0.88f) ;

	// MoveTowards lands exactly on the target, so this equality test does end.
	while(myTransform.position.y != myToYPos) 
		{
	myTransform.position = new Vector3(myTransform.position.x, Mathf.MoveTowards(myTransform.position.y, myToYPos, mySpeed * Time.deltaTime), myTransform.position.z);

    		yield return null; 
		} 

	// Moving stays true through the pause, so the player cannot retrigger the block until the
	// pause ends.
	yield return new WaitForSeconds (Random.Range (0.5f, 2 ));

	MaxPos = true ;
	MinPos = false ;
	Moving = false ;
	

	}

public IEnumerator  ToFrom (){

	Moving = true ;



	// With two int arguments the integer Range is used, so the speed is 1 or 2.
	mySpeed = Random.Range (1, 3) ;

	myFromYPos = StartPos.y - Random.Range (0.11f, 0.88f);

	while(myTransform.position.y != myFromYPos) 
		{
		myTransform.position = new Vector3(myTransform.position.x, Mathf.MoveTowards(myTransform.position.y, myFromYPos, mySpeed * Time.deltaTime), myTransform.position.z);
    		yield return null; 
		} 
	
	yield return new WaitForSeconds (Random.Range (0.5f, 2 ));

	MinPos = true ;
	MaxPos = false ;
	Moving = false ;

	}


}
