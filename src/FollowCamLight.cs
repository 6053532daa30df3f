/*
 * Follows a target on x and y with the same smoothing, vertical offset, scroll-wheel zoom and zoom
 * coroutines as FollowCam, but without muting audio or auto zoom. Here ZoomTo also tests zooming
 * itself. A call made while another ZoomTo on this component is moving therefore returns without
 * effect.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FollowCamLight : MonoBehaviour
{

    public Transform target;
    private Transform cameraTransform;
    public float smoothTime = 0.3f;
    public float height;
    public float width;

    private Transform thisTransform;
    private Vector2 velocity;
    public int myZoom;
    public int cacheZoom;
    public int myMinZoom;
    public int myMaxZoom;
    public int myFOV;
    public bool ZoomDisabled = false;
    public int myNormalHeight;
    public int myExtraHeight;
    public MobileBloom BloomScript;
    public Transform[] myInstanceArray;
    public int i;
    public bool zooming = false;
    public bool newZoom = false;

    public void Start()
    {
        thisTransform = transform;
        // The starting z, truncated to int, is kept as the home zoom until scrolling changes it.
        myZoom = (int)thisTransform.position.z;
        myNormalHeight = 1;
        myExtraHeight = 15;
        cameraTransform = Camera.main.transform;
        BloomScript = (MobileBloom)transform.GetComponent(typeof(MobileBloom));
        myFOV = (int)(((Camera)thisTransform.GetComponent(typeof(Camera))).fieldOfView);
        target = GameObject.Find("CameraTarget").transform;
    }

    public void Update()
    {

        // width is only cleared here, never set. Any nonzero width given in the Inspector
        // therefore applies only while the horizontal axis is held.
        if (Input.GetAxis("Horizontal") == 0)
        {
            width = 0;
        }

        // Looking up or down moves the aim by myExtraHeight, 15 after Start; at rest it sits
        // myNormalHeight above the target.
        if (Input.GetAxis("Vertical") > 0)
        {
            height = myExtraHeight;
        }
        else if (Input.GetAxis("Vertical") < 0)
        {
            height = myExtraHeight * -1;
        }
        else height = myNormalHeight;


       
        // Each axis is smoothed with its own velocity component kept between frames, taking
        // roughly smoothTime to reach the goal.
        float X = Mathf.SmoothDamp(thisTransform.position.x, target.position.x + width, ref velocity.x, smoothTime);

        Vector3 position = thisTransform.position;
        position.x = X;
        thisTransform.position = position;

        float Y = Mathf.SmoothDamp(thisTransform.position.y, target.position.y + height, ref velocity.y, smoothTime);

        position = thisTransform.position;
        position.y = Y;
        thisTransform.position = position;

        if (ZoomDisabled == false)
        {
            // Scrolling moves Camera.main along z, not this object, and records the new whole-unit
            // z in myZoom. myMaxZoom is the lower bound and myMinZoom the upper.
            if (Input.GetAxis("Mouse ScrollWheel") < 0)
                if (cameraTransform.position.z > myMaxZoom)
                {
                    myZoom = (int)(cameraTransform.position.z - 1);
                    Vector3 cameraPosition = cameraTransform.position;
                    cameraPosition.z = myZoom;
                    cameraTransform.position = cameraPosition;
                }

            if (Input.GetAxis("Mouse ScrollWheel") > 0)
                if (cameraTransform.position.z < myMinZoom)
                {
                    myZoom = (int)(cameraTransform.position.z + 1);
                    Vector3 cameraPosition = cameraTransform.position;
                    cameraPosition.z = myZoom;
                    cameraTransform.position = cameraPosition;
                }
        }
       

    }

    public IEnumerator ZoomTo(int ToValue, float zoomSpeed)
    {
        bool ZoomAvilable = true;
        // The guard rejects overlapping calls. The bound check below also rejects targets not
        // below myMinZoom.
        if (!zooming)
        {
            if (ToValue < myMinZoom)
            {
                zooming = true;
                while (thisTransform.position.z != ToValue)
                {
                    float z = Mathf.MoveTowards(thisTransform.position.z, ToValue, zoomSpeed * Time.deltaTime);
                    Vector3 position = thisTransform.position;
                    position.z = z;
                    thisTransform.position = position;
                    // ZoomAvilable is always true, so a step taken while ZoomDisabled is true ends
                    // the move partway.
                    if (ZoomDisabled == ZoomAvilable)
                    {
                        break;
                    }
                    yield return null;
                }
                zooming = false;
            }
        }
    }

    public IEnumerator ZoomToSlow(int ToValue)
    {
        // Resets the resting height, then eases z toward ToValue at 1 unit per second with no
        // range check.
        myNormalHeight = 1;
        while (thisTransform.position.z != ToValue)
        {
            float z = Mathf.MoveTowards(thisTransform.position.z, ToValue, 1 * Time.deltaTime);
            Vector3 position = thisTransform.position;
            position.z = z;
            thisTransform.position = position;
            yield return null;
        }

    }

    public IEnumerator SlingShot(int FarValue, int SlingShotSpeed)
    {
        // Saves the home zoom in cacheZoom before moving z to FarValue at SlingShotSpeed units per
        // second.
        cacheZoom = myZoom;
        while (thisTransform.position.z != FarValue)
        {
            float z = Mathf.MoveTowards(thisTransform.position.z, FarValue, SlingShotSpeed * Time.deltaTime);
            Vector3 position = thisTransform.position;
            position.z = z;
            thisTransform.position = position;
            yield return null;
        }
    }
}
