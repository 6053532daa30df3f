/*
 * Moves the main camera smoothly toward a target on x and y each frame, offset by arrow-key input,
 * and treats z as zoom. The scroll wheel steps z by whole units within myMaxZoom and myMinZoom.
 * ZoomTo, ZoomToSlow and SlingShot ease z toward a given value over several frames. AutoZoom
 * checks the pooled instances every frame and, when a tagged clone is off screen, starts a zoom to
 * 5 units lower z and blocks the scroll wheel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FollowCam : MonoBehaviour
{

    public Transform target; //player
    private Transform cameraTransform;
    public float smoothTime = 0.3f;
    public float height;
    public float width; // player move 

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


    public AudioListener myAudioListener;


    public void Awake() //Mute sound
    {
        myAudioListener = (AudioListener)transform.GetComponent(typeof(AudioListener));
        // AudioListener.volume is global, so this silences every sound in the game until something
        // raises it again.
        AudioListener.volume = 0;
        
    }

    public void Start()
    {
        thisTransform = transform;
        // The starting z, truncated to int, becomes the home zoom that FocusVolume returns to on
        // exit. Scrolling overwrites it.
        myZoom = (int)thisTransform.position.z;
        myNormalHeight = 1;
        myExtraHeight = 15;
        cameraTransform = Camera.main.transform;
        BloomScript = (MobileBloom)transform.GetComponent(typeof(MobileBloom));
        myFOV = (int)(((Camera)thisTransform.GetComponent(typeof(Camera))).fieldOfView);
        myInstanceArray = ((ObjectPoolManager)GameObject.Find("ObjectPool").transform.GetComponent(typeof(ObjectPoolManager))).Instances;
        target = GameObject.Find("CameraTarget").transform;
    }

    public void Update()
    {

        // Any horizontal input shifts the aim 2 units toward that side. Vertical input raises or
        // lowers it by myExtraHeight, 15 after Start; otherwise it sits myNormalHeight above the
        // target.
        if (Input.GetAxis("Horizontal") > 0)
        {
            width = 2;
        }
        else if (Input.GetAxis("Horizontal") < 0)
        {
            width = -2;
        }
        else width = 0;

        if (Input.GetAxis("Vertical") > 0)
        {
            height = myExtraHeight;
        }
        else if (Input.GetAxis("Vertical") < 0)
        {
            height = myExtraHeight * -1;
        }
        else height = myNormalHeight;

       
        // x and y are smoothed separately, each keeping its own velocity component between frames.
        // smoothTime is roughly the time SmoothDamp takes to reach the goal.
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
            // Scrolling down lowers z while it is above myMaxZoom, and scrolling up raises it
            // while it is below myMinZoom, so myMaxZoom is the lower bound. The cast truncates
            // toward zero: z -20.4 scrolled down gives (int)(-21.4) = -21.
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
        AutoZoom();

    }


   

    public void AutoZoom()
    {
        if (myInstanceArray.Length > 0)
        {
            // Every instance is visited and ZoomDisabled is overwritten each time, so the last
            // qualifying entry decides its value. A null entry sets it false.
            for (i = 0; (i < myInstanceArray.Length); i++)
            {

                if (myInstanceArray[i] != null)
                {
                    if (myInstanceArray[i].tag == "Clone")
                    {
                        if (!myInstanceArray[i].renderer.isVisible)
                        {
                            // The target is the current z minus 5, truncated, at 10 units per
                            // second. The zooming flag keeps a second ZoomTo from starting while
                            // one is moving.
                            if (!zooming)
                                StartCoroutine(ZoomTo((int)(thisTransform.position.z - 5), 10));

                            ZoomDisabled = true;
                        }
                        else
                            ZoomDisabled = false;
                    }
                }
                else 
                    ZoomDisabled = false;
            }
        }

    }

    public IEnumerator ZoomTo(int ToValue, float zoomSpeed)
    {
        bool ZoomAvilable = true;
        // Only targets below myMinZoom are accepted. Anything else ends the coroutine at once with
        // no change.
        if (ToValue < myMinZoom)
        {
            // zooming stays true for the whole move so AutoZoom does not start another one.
            zooming = true;
            while (thisTransform.position.z != ToValue)
            {
                float z = Mathf.MoveTowards(thisTransform.position.z, ToValue, zoomSpeed * Time.deltaTime);
                Vector3 position = thisTransform.position;
                position.z = z;
                thisTransform.position = position;
                // ZoomAvilable is always true, so this ends the move after any step in which
                // ZoomDisabled is true, leaving z partway to its target.
                if (ZoomDisabled == ZoomAvilable)
                {
                    break;
                }
                yield return null;
            }
            zooming = false;
        }

    }

    public IEnumerator ZoomToSlow(int ToValue)
    {
        // Resets the resting height, then eases z toward ToValue at 1 unit per second. There is no
        // range check, and it only ends on arrival or when the coroutine is stopped.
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
        // Saves the home zoom in cacheZoom, then moves z to FarValue at SlingShotSpeed units per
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
