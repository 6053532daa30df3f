/*
 * Switches the sibling Animator between half speed and normal speed. The Animator is cached in
 * Start, so SlowDown and SpeedUp must not be called before Start runs.
 */
using UnityEngine;

[System.Serializable]
public class AnimationSpeed : MonoBehaviour
{

    public Animator myAnimator ;
    public int i  = 0;

	// Use this for initialization
	public virtual void Start (){

		myAnimator = (Animator) transform.GetComponent(typeof(Animator)) ;




}

public virtual void SlowDown (){

	myAnimator.speed = 0.5f ;
}

public virtual void SpeedUp (){
	
	myAnimator.speed = 1f ;
}





	public virtual void Main () {
	
	
	

	}
}
