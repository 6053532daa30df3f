/*
 * Runs two one-shot camera coroutines. The glow flash pushes bloom up and eases it back to the
 * values saved in Start; without a MobileBloom it uses the LevelLight instead. The FOV twitch
 * swings the field of view out and back. Start must run before either coroutine, because both read
 * the components and original values it stores. The Glowing and FOV flags make a second start do
 * nothing while a run of the same kind is still going.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraEffects : MonoBehaviour
{

    public MobileBloom BloomScript;
    public float myOriIntense;
    public float myOriThreshhold;
    public Light myLight;
    public Color myOriColor;
    public bool Glowing = false;
    public bool FOV = false;
    public Camera myCamera;


    public void Start()
    {
        myCamera = (Camera)transform.GetComponent(typeof(Camera));
        myLight = GameObject.Find("LevelLight").transform.light;
        BloomScript = (MobileBloom)transform.GetComponent(typeof(MobileBloom));
        // With a MobileBloom, only its intensity and threshhold are saved. Otherwise the light's
        // intensity and color are saved, so myOriIntense holds a different quantity depending on
        // this branch.
        if (BloomScript != null)
        {
            myOriIntense = BloomScript.intensity;
            myOriThreshhold = BloomScript.threshhold;
        }
        else
        {
            myOriIntense = myLight.intensity;
            myOriColor = myLight.color;
        }

    }

    public IEnumerator GlowFlash()
    {
        if (!Glowing)
        {
            Glowing = true;
            if (BloomScript != null)
            {
                // Rises toward 5 at 50 per second, so from intensity 1 this takes about 0.08 s.
                // The exact comparison ends because MoveTowards clamps at its target.
                while (BloomScript.intensity != 5)
                {
                    BloomScript.intensity = Mathf.MoveTowards(BloomScript.intensity, 5, 50*Time.deltaTime);
                    BloomScript.threshhold = Mathf.MoveTowards(BloomScript.threshhold, 0, 50 * Time.deltaTime);
                    yield return null;
                }
                // The loop tests intensity only. Threshhold moves at just 2 per second and stays
                // wherever it is when intensity reaches its saved value.
                while (BloomScript.intensity != myOriIntense)
                {
                    BloomScript.intensity = Mathf.MoveTowards(BloomScript.intensity, myOriIntense, 8 * Time.deltaTime);
                    BloomScript.threshhold = Mathf.MoveTowards(BloomScript.threshhold, myOriThreshhold, 2 * Time.deltaTime);
                    yield return null;
                }
            }
            else
            {
                // Jumps straight to 2, holds for a quarter second, then eases back at 5 per
                // second.
                myLight.intensity = 2f;
                yield return new WaitForSeconds(0.25f);
                while (myLight.intensity != myOriIntense)
                {
                    myLight.intensity = Mathf.MoveTowards(myLight.intensity, myOriIntense, 5 * Time.deltaTime);
                    yield return null;
                }
                myLight.color = myOriColor;
            }
            Glowing = false;
        }
    }

    public IEnumerator FOVTwitch()
    {
        if (!FOV)
        {
            FOV = true;
            // Sweeps to 55, then 35, then settles at 45, each at 200 degrees per second. Starting
            // from 45, the twitch covers 10 + 20 + 10 = 40 degrees in about 0.2 s.
            while (myCamera.fieldOfView != 55)
            {
                myCamera.fieldOfView = Mathf.MoveTowards(myCamera.fieldOfView, 55, 200 * Time.deltaTime);
                yield return null;
            }
            while (myCamera.fieldOfView != 35)
            {
                myCamera.fieldOfView = Mathf.MoveTowards(myCamera.fieldOfView, 35, 200 * Time.deltaTime);
                yield return null;
            }
            while (myCamera.fieldOfView != 45)
            {
                myCamera.fieldOfView = Mathf.MoveTowards(myCamera.fieldOfView, 45, 200 * Time.deltaTime);
                yield return null;
            }
            FOV = false;
        }
    }

}
