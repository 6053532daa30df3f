/*
 * The seed hatches by instantiating and destroying objects instead of pooling them. Hatch plays
 * the attached sound and particle, waits 0.25 seconds, creates myClone two units above, waits
 * again and destroys itself. InstantHatch spawns and destroys at once.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SeedScriptOld : MonoBehaviour
{
	public GameObject myClone;

	public GameObject myParticle;

	public bool hatched;

	public virtual void Start()
	{
	}

	public virtual IEnumerator Hatch()
	{
		if (!hatched)
		{
			hatched = true;
			((AudioSource)this.transform.GetComponent(typeof(AudioSource))).Play();
			((ParticleSystem)myParticle.transform.GetComponent(typeof(ParticleSystem))).Play();
			yield return new WaitForSeconds(0.25f);
			Instantiate(myClone, new Vector3(this.transform.position.x, this.transform.position.y + 2, 0f), Quaternion.identity);
			yield return new WaitForSeconds(0.25f);
			Destroy(this.gameObject);
		}
	}

	public virtual void InstantHatch()
	{
		if (!hatched)
		{
			hatched = true;
			Instantiate(myClone, new Vector3(this.transform.position.x, this.transform.position.y + 2, 0f), Quaternion.identity);
			Destroy(this.gameObject);
		}
	}
}
