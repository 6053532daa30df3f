/*
 * Draws a wire sphere in the editor showing a sphere collider's reach, centered on the object and
 * colored by the first ticked flag.
 */
using System;
using UnityEngine;

/// <summary>
/// Draw wire sphere for drawing range outlines for sphere colliders
/// </summary>
[Serializable]
public class DrawColorSphere : MonoBehaviour
{
  public bool Yellow;
  public bool Blue;
  public bool Red;
  public bool Green;
  public bool White;
  public bool cyan;
  public bool magenta;
  public float myRadius;

  public virtual void OnDrawGizmos ()
  {
    // Priority is yellow, blue, red, green, white, cyan, magenta, falling back to clear, which
    // draws nothing visible.
    if (Yellow) {
      Gizmos.color = Color.yellow;
    } else {
      if (Blue) {
        Gizmos.color = Color.blue;
      } else {
        if (Red) {
          Gizmos.color = Color.red;
        } else {
          if (Green) {
            Gizmos.color = Color.green;
          } else {
            if (White) {
              Gizmos.color = Color.white;
            } else {
              if (cyan) {
                Gizmos.color = Color.cyan;
              } else {
                if (magenta) {
                  Gizmos.color = Color.magenta;
                } else {
                  Gizmos.color = Color.clear;
                }
              }
            }
          }
        }
      }
    }
    // Centered on transform.position with the collider's radius field as stored, so its center
    // offset and the object's scale are not applied; needs a SphereCollider here.
    Gizmos.DrawWireSphere (transform.position, ((SphereCollider)transform.GetComponent (typeof(SphereCollider))).radius);
  }
}
