/*
 * Stops the legacy Animation and disables the TweenPosition while the object is off-screen, and
 * restarts both when it comes back into view. Start caches the two sibling components. Either one
 * may be missing, because each use checks for null first.
 */
using UnityEngine;

[System.Serializable]
public class AnimationCull : MonoBehaviour
{

    public Animation myAnimation ;
    public TweenPosition myTweenPosition ;


	// Use this for initialization
	public virtual void Start ()
{

	myAnimation = (Animation) transform.GetComponent(typeof(Animation)) ;
	myTweenPosition = (TweenPosition) transform.GetComponent(typeof(TweenPosition)) ;





}

/// <summary>
/// Unity calls this and OnBecameInvisible only when a Renderer on this object changes visibility.
/// </summary>
public  void  OnBecameVisible (){

	if (myAnimation != null)  myAnimation.Play() ;
	if (myTweenPosition != null) myTweenPosition.enabled = true ;


}

public  void  OnBecameInvisible (){

	if (myAnimation != null)  myAnimation.Stop() ;
	if (myTweenPosition != null) myTweenPosition.enabled = false ;

}
	
	public virtual void Main () {
	


	
	}
}
