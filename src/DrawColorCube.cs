/*
 * Draws a solid editor gizmo cube over the object's collider, colored by the first ticked flag;
 * Unity calls OnDrawGizmos on each Scene view redraw.
 */
using System;
using UnityEngine;

/// <summary>
/// This class draws a cube in the editor for better visibility
/// </summary>
[Serializable]
public class DrawColorCube : MonoBehaviour
{
  public bool Yellow;
  public bool Blue;
  public bool Red;
  public bool Green;
  public bool White;
  public bool cyan;
  public bool magenta;
	
  public virtual void Start ()
  {
  }

  public virtual void OnDrawGizmos ()
  {
    // Priority runs yellow, blue, red, green, white, cyan, magenta; with none ticked the color is
    // clear, whose zero alpha hides the cube.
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
    // Uses world-space, axis-aligned bounds, so a rotated collider gets an upright box enclosing
    // it; needs a Collider on this object.
    Gizmos.DrawCube (((Collider)transform.GetComponent (typeof(Collider))).bounds.center, ((Collider)transform.GetComponent (typeof(Collider))).bounds.size);
  }
}
