/*
 * Outlines the object's box collider in the editor as a wire cube, colored by the first ticked
 * flag, each time Unity redraws gizmos.
 */
using System;
using UnityEngine;

/// <summary>
/// Draw wire cube for drawing outlines for box colliders
/// </summary>
[Serializable]
public class DrawColorOutline : MonoBehaviour
{
  public bool Yellow;
  public bool Blue;
  public bool Red;
  public bool Green;
  public bool White;
  public bool cyan;
  public bool magenta;

  public virtual void OnDrawGizmos ()
  {
    // Yellow outranks blue, then red, green, white, cyan, magenta; no flag set gives clear, so no
    // outline shows.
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
    // Needs a BoxCollider on this object; its bounds are world-space and axis-aligned, so a
    // rotated box gets a larger upright outline.
    Gizmos.DrawWireCube (((BoxCollider)transform.GetComponent (typeof(BoxCollider))).bounds.center, ((BoxCollider)transform.GetComponent (typeof(BoxCollider))).bounds.size);
  }
}
