/*
 * Works as a pickup that slows an entering Clone-tagged object through CloneScript.SlowDown,
 * hiding its own meshes and playing flash and sound effects. Until that clone stops being active
 * in the hierarchy, inUse blocks other clones; Update then replays the flash, restarts the idle
 * animation and re-enables the meshes.
 */
using System;
using UnityEngine;

[Serializable]
public class SlowDownScript : MonoBehaviour {
    public CloneScript myCloneScript;
    public GameObject myClone;
    public bool inUse;
    public Animation myFlashSphereAni;
    public AudioSource myAudio;
    public Animation HexiAnimation;
    public MeshRenderer[] myRenderers;
    public int i;

    /// <summary>
    /// Replaces any AudioSource assigned in the Inspector with the one on this object, so Start
    /// must run before a trigger plays myAudio.
    /// </summary>
    public virtual void Start() => myAudio = (AudioSource)transform.GetComponent(typeof(AudioSource));

    public virtual void Update() {
        if (inUse) {
            if (!myClone.activeInHierarchy) {
                myFlashSphereAni.Play();
                HexiAnimation.Play();
                inUse = false;
                TurnOnRenderers();
            }
        }
    }

    public virtual void OnTriggerEnter(Collider other) {
        if (!inUse) {
            if (other.tag == "Clone") {
                TurnOffRenderers();
                myFlashSphereAni.Play();
                myAudio.Play();
                myFlashSphereAni.Play();
                myClone = other.gameObject;
                myCloneScript = (CloneScript)other.transform.GetComponent(typeof(CloneScript));
                inUse = true;
                myCloneScript.SlowDown();
                HexiAnimation.Stop();
            }
        }
    }

    /// <summary>
    /// Both renderer methods reuse the field i as their counter, and an empty array leaves
    /// everything unchanged.
    /// </summary>
    public virtual void TurnOffRenderers() {
        i = 0;
        while (i < myRenderers.Length) {
            myRenderers[i].enabled = false;
            i++;
        }
    }

    public virtual void TurnOnRenderers() {
        i = 0;
        while (i < myRenderers.Length) {
            myRenderers[i].enabled = true;
            i++;
        }
    }

    public virtual void Main() { }
}
