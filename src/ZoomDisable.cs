/*
 * A trigger that acts when the player enters. It starts FollowCam zooming to ZoomValue at 10 units
 * per second, blocks scroll zoom, sets the vertical look offset to 1, empties the GunAiming ammo
 * and disables PlayerManager. Nothing here undoes any of these changes.
 */
using UnityEngine;

[System.Serializable]
public class ZoomDisable : MonoBehaviour
{

    public int ZoomValue;
    public GameObject CrossAirs;
    public GameObject myPlayerManager;

    public void Start()
    {
        CrossAirs = GameObject.FindGameObjectWithTag("CrossAirs");
        myPlayerManager = GameObject.FindGameObjectWithTag("PlayerManager");
    }

    public void OnTriggerEnter(Collider other)
    {

        if (other.tag == "Player")
        {
            StartCoroutine(((FollowCam)Camera.main.transform.GetComponent(typeof(FollowCam))).ZoomTo(ZoomValue, 10));
            ((FollowCam)Camera.main.transform.GetComponent(typeof(FollowCam))).ZoomDisabled = true;
            ((FollowCam)Camera.main.transform.GetComponent(typeof(FollowCam))).myExtraHeight = 1;
            ((GunAiming)CrossAirs.transform.GetComponent(typeof(GunAiming))).myAmmo = 0;
            ((PlayerManager)myPlayerManager.transform.GetComponent(typeof(PlayerManager))).enabled = false;
        }
    }

}
