using System;
using UnityEngine;

/// <summary>
/// This script is unused on physical object. It gets assigned to pooled objects (when the object of its type is used).
/// Calles message to update script for animations, dissolving, destrcution...ect
/// return in-editor effect base on the object type, since in the editor, there's only one of the assigned object type.
/// </summary>
[Serializable]
public class InstanceScript : MonoBehaviour
{
  public bool Clone;
  public bool Block;
  public bool Turret;
  public bool JumpPad;
  public bool TimeWeb;
	public CloneScript I_CloneScript;
	public PushBlockScript I_BlockScript;
	public TimeWarp I_TimeScript;
	public GravityPad I_JumpScript;
  public ObjectPoolManager ObjectPoolScript;
  /// <summary>
  /// object this is called on (clone, time webs, instances inactive)
  /// </summary>
	public Transform myTransform;
  /// <summary>
  /// number of the instance, shown on its text tip
  /// </summary>
	public int myNumber;
  /// <summary>
  /// has the instance been killed?
  /// </summary>
  public bool dead;
  /// <summary>
  /// text above cube
  /// </summary>
  public Transform myTextTip;
	public AudioSource myAudioSource;
	public AudioClip GravitySphereClip;

  /// <summary>
  /// assigning variables based on clone type
  /// </summary>
  public virtual void Awake ()
  {
    // Only the script for the first set flag, in order Clone, Block, TimeWeb, JumpPad, is fetched;
    // the others stay null, and the methods below follow the same order so they only reach the
    // fetched one.
    if (this.Clone) {
      this.I_CloneScript = (CloneScript)this.transform.GetComponent (typeof(CloneScript));
    } else {
      if (this.Block) {
        this.I_BlockScript = (PushBlockScript)this.transform.GetComponent (typeof(PushBlockScript));
      } else {
        if (this.TimeWeb) {
          this.I_TimeScript = (TimeWarp)this.transform.GetComponent (typeof(TimeWarp));
        } else {
          if (this.JumpPad) {
            this.I_JumpScript = (GravityPad)this.transform.GetComponent (typeof(GravityPad));
          }
        }
      }
    }
    // An object named "ObjectPool" must exist, and an AudioSource must be on this object because
    // Spawn always plays it.
    this.ObjectPoolScript = (ObjectPoolManager)GameObject.Find ("ObjectPool").transform.GetComponent (typeof(ObjectPoolManager));
    this.myAudioSource = (AudioSource) this.transform.GetComponent (typeof(AudioSource));
  }

  /// <summary>
  /// Spawns object and according animation based on object type and plays sound
  /// </summary>
  public virtual void Spawn ()
  {
    // Marked alive first so a later KillInstance plays its removal again.
    this.dead = false;
    if (this.Clone) {
      this.I_CloneScript.myNumber = this.myNumber;
      this.I_CloneScript.SendMessage ("DissolveIn");
			// Random pitch between 0.5 and 1 keeps repeated clone spawns from sounding identical.
			myAudioSource.pitch = UnityEngine.Random.Range (0.5f, 1.0f);
			myAudioSource.volume = 0.18f;
    } else {
      // The tip shows the number plus two: instance 0 reads "2".
      if (this.Block) {
        ((TextMesh)this.myTextTip.GetComponent (typeof(TextMesh))).text = (this.myNumber + 2).ToString ();
        this.I_BlockScript.SendMessage ("ScaleUp");
      } else {
        if (this.TimeWeb) {
          ((TextMesh)this.myTextTip.GetComponent (typeof(TextMesh))).text = (this.myNumber + 2).ToString ();
          this.I_TimeScript.SendMessage ("ScaleUp");
					// The clip is swapped before the shared Play call at the end.
					myAudioSource.clip = GravitySphereClip;
        } else {
          if (this.JumpPad) {
            ((TextMesh)this.myTextTip.GetComponent (typeof(TextMesh))).text = (this.myNumber + 2).ToString ();
            this.I_JumpScript.SendMessage ("ScaleUp");
          }
        }
      }
    }
    // Plays for every type, including an instance with no flag set.
    myAudioSource.Play ();
  }

  /// <summary>
  /// Plays the removal animation for the object type and marks the instance dead
  /// </summary>
  public virtual void KillInstance ()
  {
    // The guard keeps the removal animation from playing twice; dead is set even when already
    // true.
    if (!this.dead) {
      if (this.Clone) {
        this.I_CloneScript.SendMessage ("DissolveOut");
      } else {
        if (this.Block) {
          this.I_BlockScript.SendMessage ("ScaleDn");
        } else {
          if (this.TimeWeb) {
            this.I_TimeScript.SendMessage ("ScaleDn");
          } else {
            if (this.JumpPad) {
              this.I_JumpScript.SendMessage ("ScaleDn");
            }
          }
        }
      }
    }
    this.dead = true;
  }

  /// <summary>
  /// resets according object type, resets clone walking
  /// </summary>
  public virtual void Reset ()
  {
    // Only clones need resetting. Unity also calls a method named Reset when the component is
    // reset in the editor.
    if (this.Clone) {
      this.I_CloneScript.SendMessage ("ResetMe");
    }
  }
}
