/*
 * Shows this renderer only while Jump is held. Holding R reloads the first scene.
 */
using UnityEngine;

[System.Serializable]
public class NaviTalk : MonoBehaviour {
	
	public MeshRenderer myRenderer ;
	
	public virtual void Start ()
	{
		
		myRenderer = (MeshRenderer)transform.GetComponent(typeof(MeshRenderer));
		myRenderer.enabled = false;
		
	}


	public virtual void Update ()
	{
		if(Input.GetButtonDown("Jump"))
		{
			myRenderer.enabled = true;
		}
		if(Input.GetButtonUp("Jump"))
		{
			myRenderer.enabled = false;
		}
		if(Input.GetKey("r"))
		{
			Application.LoadLevel(0);
		}
		
	}
	
		
}
