/*
 * Plays the landing sound and a dust burst 1.5 units below this object when it enters a trigger
 * tagged Landing. It re-arms only on leaving such a trigger while the CharacterMotor reports not
 * grounded. mySounds and LandingParticle must be assigned in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class LandingScript : MonoBehaviour 
{
	public CharacterSounds mySounds;
    public ParticleSystem LandingParticle;
    public Transform LandingTransform;
	public CharacterMotor myCharacterMotor;
	public bool Grounded = false;
	public Transform myTransform;
	
	public void Start()
	{
		myCharacterMotor = (CharacterMotor)transform.GetComponent(typeof(CharacterMotor));
		myTransform = transform;
        LandingTransform = LandingParticle.gameObject.transform;
	}
	
	public void OnTriggerEnter(Collider other)
	{
        // Grounded stays true through repeated entries until an exit re-arms it, so overlapping
        // Landing triggers play only once.
        if (!Grounded)
            if (other.tag == "Landing")
            {
                Grounded = true;
                mySounds.PlayLanding();
                LandingTransform.position = new Vector3(myTransform.position.x, myTransform.position.y - 1.5f, 0);
                LandingParticle.Simulate(0.00001f, true);
                LandingParticle.Play(true);
            }
	}

	public void OnTriggerExit(Collider other)
	{
        if (other.tag == "Landing")
            if(!myCharacterMotor.grounded)
		      Grounded = false;
	}

}
