/*
 * Declares a component whose Start and Update do nothing.
 */
using UnityEngine;

[System.Serializable]
public class CameraSwitch : MonoBehaviour
{

	public void Start ()
	{
	
	}

	public void Update ()
	{
	
	}
}
