/*
 * Copies Camera.main's orthographicSize onto this object's Camera every frame; Start must run
 * first to find the main camera.
 */
using UnityEngine;

[System.Serializable]
public class matchPerspective : MonoBehaviour
{

	private Camera otherCamera; // Reference the main camera here
	

	private Transform myTransform;

	

	public void Start()
	{
		myTransform = transform;
		otherCamera = Camera.main;
	}
	
	public void Update()
	{
		GetComponent<Camera>().orthographicSize = otherCamera.orthographicSize;
	}
}
