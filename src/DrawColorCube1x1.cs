/*
 * Marks the center of the object's collider in the editor with a small solid gizmo cube, colored
 * by the first ticked flag, whatever the collider's size.
 */
using System;
using UnityEngine;

/// <summary>
/// Draws a small cube at the center of an object's collider
/// </summary>
[Serializable]
public class DrawColorCube1x1 : MonoBehaviour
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
    // Yellow is checked first and magenta last, and the color is clear, so nothing shows, when no
    // flag is set.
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
    // Edges are a fixed 0.3 units on each axis; only the bounds center is read from the Collider,
    // which must be on this object.
    Gizmos.DrawCube (((Collider)transform.GetComponent (typeof(Collider))).bounds.center, new Vector3 (0.3f, 0.3f, 0.3f));
  }
}
