/*
 * Sets ClimbTarget 3.1 above this volume and 0.1 to the right or left, with z at zero. Right wins
 * over Left, and with neither set it is left unchanged.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ClimbVolumeScript : MonoBehaviour
{
	public Vector3 ClimbTarget;
	
	public bool Right;
	public bool Left;
	
	public void Start()
	{
		if(Right)
			ClimbTarget = new Vector3 (transform.position.x + 0.1f, transform.position.y + 3.1f, 0);
		else if(Left)
			ClimbTarget = new Vector3 (transform.position.x - 0.1f, transform.position.y + 3.1f, 0);
	}
}
