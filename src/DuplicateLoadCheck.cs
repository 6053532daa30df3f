using System;
using UnityEngine;

/// <summary>
/// Makes sure the persistent objects exist before the first level is loaded.
/// </summary>
[Serializable]
public class DuplicateLoadCheck : MonoBehaviour
{
  /// <summary>
  /// Used to assign list of game objects to check for. (Networking manager, Pause system, input system...ect)
  /// </summary>
  public GameObject[] myObjects;
  /// <summary>
  /// for loop used to check list of objects
  /// </summary>
  public int i;

  /// <summary>
  /// instantiates each listed object that isn't in the scene yet, keeping its name, then loads the first level.
  /// </summary>
  public virtual void Awake ()
  {
    this.i = 0;
    while (this.i < this.myObjects.Length) {
      // Find only sees active objects, matched by name, so an inactive copy counts as missing.
      if (!GameObject.Find (this.myObjects [this.i].name)) {
        GameObject copy = (GameObject)UnityEngine.Object.Instantiate(this.myObjects[this.i]);
        // The copy would otherwise carry a "(Clone)" suffix, and later checks by name would miss
        // it and spawn another.
        copy.name = this.myObjects [this.i].name;
      }
      this.i++;
    }
    // Loads the scene at build index 1.
    Application.LoadLevel (1);
  }
}
