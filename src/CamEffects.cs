/*
 * Eases the camera's vignetting and bloom toward target values, one step each frame. Start caches
 * both effect components and sets the step size. SetVignetting moves intensity and blur toward
 * Value and bloom toward 3, each by Speed per frame. ResetVignetting sets all of them to zero at
 * once.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CamEffects : MonoBehaviour
{


	public Vignetting VignetScript ;
	public BloomAndLensFlares BloomScript ;
	public float Speed ;


	 public virtual void Start (){

		Speed = 0.025f ;

	VignetScript = (Vignetting) transform.GetComponent(typeof(Vignetting)) ;

	BloomScript = (BloomAndLensFlares) transform.GetComponent(typeof(BloomAndLensFlares)) ;

	



	}

	public IEnumerator SetVignetting (float Value){

	// The loop ends only on intensity, because MoveTowards lands exactly on its target. Going from
	// 0 to 0.5 with a step of 0.025 takes 20 frames, and bloom has reached 0.5 by the time the
	// loop ends.
	while(VignetScript.intensity != Value) {
		 VignetScript.intensity = Mathf.MoveTowards(VignetScript.intensity, Value , Speed );
		BloomScript.bloomIntensity = Mathf.MoveTowards(BloomScript.bloomIntensity, 3 , Speed ) ;
		VignetScript.blur = Mathf.MoveTowards(VignetScript.blur, Value , Speed );
    		yield return null; 
	} 

	
	

}


	public IEnumerator ResetVignetting (){

		BloomScript.bloomIntensity = 0 ;
		VignetScript.intensity = 0 ;
		VignetScript.blur = 0 ;
		VignetScript.blurSpread = 0 ;

		
		yield return null ;


	}

}
