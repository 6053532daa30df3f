/*
 * A trigger volume for the player. On entry it zooms the main camera's FollowCam to ZoomValue and
 * aims it at the child FocusTarget, flattened to z = 0. On exit it restores the camera's home zoom
 * and the CameraTarget object as its target. On iPhone builds at certain screen sizes, Start
 * lowers ZoomValue by 3.
 */
using UnityEngine;

[System.Serializable]
public class FocusVolume : MonoBehaviour
{

    public int ZoomValue;
    public float zoomSpeed;
    public FollowCam myCameraZoomScript;
    public Transform myFocus;
    public int myScreenHeight;
    public int myScreenWidth;
    public Transform myOriFocus;

    public void Start()
    {
        myCameraZoomScript = (FollowCam)Camera.main.transform.GetComponent(typeof(FollowCam));
        myOriFocus = GameObject.Find("CameraTarget").transform;
        myFocus = transform.FindChild("FocusTarget").gameObject.transform;
        Vector3 focusPosition = myFocus.position;
        focusPosition.z = 0;
        myFocus.position = focusPosition;
        myScreenWidth = Screen.width;
        myScreenHeight = Screen.height;

        // Each listed size matches only one check, so ZoomValue drops by exactly 3 on those sizes.
        // For example, 10 at 1024×768 becomes 7.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (myScreenWidth == 1004 && myScreenHeight == 768)
                ZoomValue = ZoomValue - 3;
            if (myScreenWidth == 2008 && myScreenHeight == 1536)
                ZoomValue = ZoomValue - 3;

            if (myScreenWidth == 1024 && myScreenHeight == 748)
                ZoomValue = ZoomValue - 3;
            if (myScreenWidth == 2048 && myScreenHeight == 1496)
                ZoomValue = ZoomValue - 3;

            if (myScreenWidth == 1024 && myScreenHeight == 768)
                ZoomValue = ZoomValue - 3;
            if (myScreenWidth == 2048 && myScreenHeight == 1536)
                ZoomValue = ZoomValue - 3;
        }
    }

    public void OnTriggerEnter(Collider other)
    {

        // Entry zooms to ZoomValue, and exit back to the camera's own zoom, myZoom; a zoom still
        // running from the last entry or exit is stopped first. FollowCam.ZoomTo ignores values not
        // below its myMinZoom.
        if (other.tag == "Player")
        {
            // StopAllCoroutines stops only coroutines started through this component. It halts
            // this volume's earlier zoom but not those started by other volumes or by FollowCam
            // itself.
            StopAllCoroutines();
            // FollowCam's ZoomTo runs as a coroutine owned by this component, so deactivating or
            // destroying this volume's object ends it.
            StartCoroutine(myCameraZoomScript.ZoomTo(ZoomValue, zoomSpeed));
            myCameraZoomScript.target = myFocus;
        }
    }

    public void OnTriggerExit(Collider other)
    {

        if (other.tag == "Player")
        {
            StopAllCoroutines();
            StartCoroutine(myCameraZoomScript.ZoomTo(myCameraZoomScript.myZoom, zoomSpeed));
            myCameraZoomScript.target = myOriFocus;
        }
    }

}
