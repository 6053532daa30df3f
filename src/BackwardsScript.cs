/*
 * Works as a pickup that serves one object tagged Clone at a time: on trigger entry it hides its
 * own meshes, flashes, plays its sound, sets that clone's Backwards flag and stops its idle
 * animation. The inUse flag links OnTriggerEnter to Update, which waits until that clone is no
 * longer active in the hierarchy, then flashes, restarts the animation and shows the meshes again.
 */
using System;
using UnityEngine;

[Serializable]
public class BackwardsScript : MonoBehaviour {
    public CloneScript myCloneScript;
    public GameObject myClone;
    /// <summary>
    /// While true, any further clone entering the trigger is ignored.
    /// </summary>
    public bool inUse;
    public Animation myFlashSphereAni;
    public AudioSource myAudio;
    public Animation HexiAnimation;
    public MeshRenderer[] myRenderers;
    public int i;

    public virtual void Start() => myAudio = (AudioSource)transform.GetComponent(typeof(AudioSource));

    public virtual void Update() {
        if (inUse) {
            // This also fires when only a parent of the clone is deactivated.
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
                myCloneScript.Backwards = true;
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
