/*
 * Works as a pickup that speeds up an entering Clone-tagged object through CloneScript.SpeedUp,
 * hiding its own meshes and playing flash and sound effects. inUse stays set until that clone is
 * inactive in the hierarchy. Update then clears it, replays the flash, restarts the idle animation
 * and re-enables the meshes.
 */
using System;
using UnityEngine;

[Serializable]
public class SpeedUpScript : MonoBehaviour {
    public CloneScript myCloneScript;
    public GameObject myClone;
    public bool inUse;
    public Animation myFlashSphereAni;
    public AudioSource myAudio;
    public Animation HexiAnimation;
    public MeshRenderer[] myRenderers;
    public int i;

    public virtual void Start() => myAudio = (AudioSource)transform.GetComponent(typeof(AudioSource));

    public virtual void Update() {
        if (inUse) {
            // Clearing inUse here lets the next clone that enters trigger the pickup again.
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
                // The entering object is expected to carry a CloneScript, because SpeedUp is
                // called on it two lines below.
                myCloneScript = (CloneScript)other.transform.GetComponent(typeof(CloneScript));
                inUse = true;
                myCloneScript.SpeedUp();
                HexiAnimation.Stop();
            }
        }
    }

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
