/*
 * A trigger that starts FollowCam.ZoomTo toward ZoomValue at zoomSpeed when the player enters;
 * leaving the volume does nothing.
 */
using UnityEngine;

[System.Serializable]
public class ZoomVolume : MonoBehaviour
{

    public int ZoomValue;
    public float zoomSpeed;
    public FollowCam myCameraZoomScript;
    public void Start()
    {
        myCameraZoomScript = (FollowCam)Camera.main.transform.GetComponent(typeof(FollowCam));
    }
    public void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")            
            StartCoroutine(myCameraZoomScript.ZoomTo(ZoomValue, zoomSpeed));
    }

}
