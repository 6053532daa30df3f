using UnityEngine;

[System.Serializable]
public class RotateMe : MonoBehaviour {
	
	   // The maximum rotation speed is specified in degrees per second
   // for example: 360 = one full circle per second
   public float maxRotationSpeed = 360;
   public Vector3 directionVector;
   
   public virtual void Start ()
   {
   	
   }
   
   public virtual void Update ()
   {
   	// Squares the length after clamping to 1: a length of 0.5 becomes 0.25, and 3 becomes 1. A copy
   	// is scaled, so directionVector keeps the length it was given.
   	Vector3 direction = directionVector;
   	if(direction != new Vector3(0,0,0))
      {
         // Store the magnitude in vectorLength
         float vectorLength = direction.magnitude;
         direction/= vectorLength;
         // Make sure the magnitude is within the range [0:1]
         vectorLength = Mathf.Min(1,vectorLength);
         // Square the input, which preserves sign, but gives more control in the lower range
         vectorLength *= vectorLength;
         // Finally rescale the vector
         direction*=vectorLength;
      }
      
      // Below a length of 0.1, the object does not turn.
      if(direction.sqrMagnitude > 0.01f)
      {
         // First slerp the forward vector a little towards the direction
         Vector3 newForward = ConstantSlerp(
            transform.forward,
            direction,
            maxRotationSpeed * Time.deltaTime
         );
         // Then make sure that the new forward vector is orthogonal to the up vector
         newForward = ProjectOntoPlane(newForward, transform.up);
         // Finally assign the rotation to our transform component
         transform.rotation = Quaternion.LookRotation(newForward, transform.up);
      }
   }
   
   public virtual Vector3 ConstantSlerp (Vector3 from, Vector3 to, float angle) {
      // The fraction of the remaining angle covered this frame: 360°/s at 60 fps is 6°, so a 90°
      // gap gives 1/15. Identical directions give 1.
      float value = Mathf.Min(1, angle / Vector3.Angle(from, to));
      return Vector3.Slerp(from, to, value);
   }


   
   /// <summary>
   /// Removes the part along normal, keeping forward perpendicular to up for LookRotation.
   /// </summary>
   public virtual Vector3 ProjectOntoPlane (Vector3 v, Vector3 normal) {
      return v - Vector3.Project(v, normal);
   }
}
