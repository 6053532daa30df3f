/*
 * Every method body is empty, so attaching this component has no effect at runtime.
 */
using UnityEngine;

[System.Serializable]
public class AnimationSpeedLegacy : MonoBehaviour
{

	// Use this for initialization
	public virtual void Start (){
	}

	public virtual void SpeedUP (){

	}

	public virtual void OriSpeed (){
	}

	public virtual void Main (){
	}
}
