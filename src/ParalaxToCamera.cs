/*
 * Each frame, moves this object's x and y opposite to the main camera, scaled by myScale, and
 * leaves z unchanged. For a camera at x 10 and y 4 with myScale 0.1, the object sits at -1 and
 * -0.4.
 */
using UnityEngine;

[System.Serializable]
public class ParalaxToCamera : MonoBehaviour
{


	public Camera myCamera ;
	public Transform myTransform ;
	public float myScale ;

public virtual void Start (){


	// Camera.main needs a camera tagged MainCamera in the scene.
	myCamera = Camera.main ;
	myTransform = this.transform ;

}


	
	// Update is called once per frame
	public virtual void Update (){
	
		
		myTransform.position = new Vector3(myCamera.transform.position.x * myScale * -1, myTransform.position.y, myTransform.position.z) ;

		myTransform.position = new Vector3(myTransform.position.x, myCamera.transform.position.y * myScale * -1, myTransform.position.z) ;

	}
}
