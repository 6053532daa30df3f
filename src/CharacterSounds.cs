/*
 * Plays the character's sound effects. Jump, shoot and scream share one AudioSource: each stops
 * whatever is playing there and swaps in its own clip, so only one of them is heard at a time.
 * Footsteps and landing have their own sources and are skipped while those sources are still
 * playing. Shooting also moves and restarts a particle burst.
 */
using UnityEngine;

[System.Serializable]
public class CharacterSounds : MonoBehaviour 
{
	public AudioClip myAudioClip;
	public AudioClip FootClip;
	public AudioClip JumpClip;
	public AudioClip ShootClip;
	public AudioClip LandingClip;
	public AudioClip screamClip;
	public AudioSource myAudioSource;
	public GameObject myParent;
	public GameObject myShotParticle;
    public ParticleSystem myShotEmmiter;
    public Transform myShotTransform;

	public AudioSource FootSteps;
	public AudioSource Landing;
	public Transform myTransform;
	
	public void Start()
	{
		myAudioSource = (AudioSource)transform.GetComponent(typeof(AudioSource));
		// Start needs this object to have a parent and myShotParticle to be assigned beforehand.
		myParent = transform.parent.gameObject;
        myShotEmmiter = (ParticleSystem)myShotParticle.transform.GetComponent(typeof(ParticleSystem));
        myShotTransform = myShotParticle.transform;
		myTransform = transform;
		
	}

   
	public void PlayFootStep()
	{
        if (!FootSteps.isPlaying)
        {
            FootSteps.pitch = Random.Range(0.6f, 0.75f);
            FootSteps.volume = 0.05f;
            FootSteps.Play();
        }
	}

	public void PlayJump()
	{
        myAudioSource.Stop();
		myAudioClip = JumpClip;
		myAudioSource.clip = myAudioClip;
        // A pitch of 0.1 to 0.25 plays the jump clip far lower and slower than recorded.
        myAudioSource.pitch = Random.Range(0.1f,0.25f);
        myAudioSource.volume = 0.7f;
		myAudioSource.Play();
	}
		
	public void PlayLanding()
	{
        if (!Landing.isPlaying)
        {
            Landing.pitch = Random.Range(0.9f, 1f);
            Landing.Play();
        }
	}
	
	public void PlayShoot()
	{
        myAudioSource.Stop();
		myAudioClip = ShootClip;
		myAudioSource.clip = myAudioClip;
		myAudioSource.pitch = Random.Range(0.95f,1f);
        myAudioSource.volume = 0.65f;
		myAudioSource.Play(); 
        // Places the shot particles 2.5 units above this object, on the z = 0 plane.
        myShotTransform.position = new Vector3(myTransform.position.x, myTransform.position.y+2.5f, 0);
        // Simulate with its default restart resets the system and its children, so Play starts a
        // fresh burst even if the last one is still running.
        myShotEmmiter.Simulate(0.00001f,true);
        myShotEmmiter.Play(true);
	}

    /// <summary>
    /// Unlike jump and shoot, this leaves volume unset, so it keeps whatever value the previous
    /// call gave the shared source.
    /// </summary>
    public void PlayScream()
    {
        myAudioSource.Stop();
        myAudioClip = screamClip;
        myAudioSource.clip = myAudioClip;
        myAudioSource.pitch = Random.Range(0.1f, 0.25f);
        myAudioSource.Play();
    }
}
