/*
 * A seed projectile flies along the aim path from GunAiming and then hatches into a pooled object.
 * Awake must run first, because it looks up the pool, the player manager, the aiming component and
 * the audio source. MoveSeed moves the seed point by point, once per frame. It slows the seed
 * while it is inside TimeWarp triggers. It stops early when a short raycast hits shotMask geometry
 * or when a Laser trigger sets Instant. Hatch then uses CollisionCheck to place SpawnPosition away
 * from walls and the ceiling. It asks ObjectPool for the object named by WhatToSpawn and hands the
 * seed back through ResetSeed.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SeedScript : MonoBehaviour
{
	public GameObject myClone;

	public ParticleSystem myParticle;

	public bool hatched;

	public ObjectPoolManager ObjectPool;

	public PlayerManager PlayerManagerScript;

	public string WhatToSpawn;

	public LayerMask myCheckMask;

	public GunAiming myGunAiming;

	public AudioSource myAudioSource;

	/// <summary>
	/// This is filled by index from myGunAiming.LinePositions, so it must not be longer than that
	/// array.
	/// </summary>
	public Vector3[] LinePositions;

	public int LineSegments;

	public Transform myTransform;

	public bool Instant;

	public int i;

	public int SeedSpeed;

	public bool inGravityWeb;

	public RaycastHit HitRight;

	public RaycastHit HitLeft;

	public RaycastHit HitAbove;

	public RaycastHit HitBelow;

	public bool ObsRight;

	public bool ObsLeft;

	public bool ObsAbove;

	public bool ObsBelow;

	public Vector3 SpawnPosition;

	public RaycastHit shotRay;

	public Vector3 shotDirection;

	public LayerMask shotMask;

	/// <summary>
	/// The base speed in units per second that MoveSeed restores whenever the seed is outside every
	/// TimeWarp.
	/// </summary>
	public int SeedOriSpeed;

	/// <summary>
	/// This counts the TimeWarp triggers the seed overlaps, so overlapping zones keep it slowed
	/// until the last one is left.
	/// </summary>
	public int TimeWarps;

	public virtual void Awake()
	{
		ObjectPool = (ObjectPoolManager)GameObject.Find("ObjectPool").transform.GetComponent(typeof(ObjectPoolManager));
		PlayerManagerScript = (PlayerManager)GameObject.FindGameObjectWithTag("PlayerManager").transform.GetComponent(typeof(PlayerManager));
		myGunAiming = (GunAiming)GameObject.Find("CrossAirs").transform.GetComponent("GunAiming");
		myTransform = this.transform;
		myAudioSource = (AudioSource)this.transform.GetComponent(typeof(AudioSource));
	}

	public virtual IEnumerator Hatch()
	{
		// The hatched flag stops a second spawn while the 0.25 second wait is still pending.
		if (!hatched)
		{
			hatched = true;
			CollisionCheck();
			myParticle.Play();
			yield return new WaitForSeconds(0.25f);
			if (WhatToSpawn == "Clone")
			{
				ObjectPool.GetClone(SpawnPosition);
			}
			else if (WhatToSpawn == "Block")
			{
				ObjectPool.GetBlock(SpawnPosition);
			}
			else if (WhatToSpawn == "TimeWeb")
			{
				ObjectPool.GetTimeWeb(SpawnPosition);
			}
			else if (WhatToSpawn == "JumpPad")
			{
				ObjectPool.GetJumpPad(SpawnPosition);
			}
			ObjectPool.ResetSeed(this.transform);
		}
		hatched = false;
		Instant = false;
	}

	public virtual void CollisionCheck()
	{
		ObsAbove = false;
		ObsBelow = false;
		ObsRight = false;
		ObsLeft = false;
		i = 0;
		while (i < 10)
		{
			// Each cast starts a quarter unit behind the seed on the side facing away from its
			// direction. A wall touching the seed is then still hit.
			if (Physics.SphereCast(new Vector3(myTransform.position.x - 0.25f, myTransform.position.y, 0f), 0.01f, Vector3.right, out HitRight, 1f, (int)myCheckMask))
			{
				ObsRight = true;
			}
			if (Physics.SphereCast(new Vector3(myTransform.position.x + 0.25f, myTransform.position.y, 0f), 0.01f, Vector3.left, out HitLeft, 1f, (int)myCheckMask))
			{
				ObsLeft = true;
			}
			if (Physics.SphereCast(new Vector3(myTransform.position.x, myTransform.position.y - 0.25f, 0f), 0.01f, Vector3.up, out HitAbove, 5.5f, (int)myCheckMask))
			{
				ObsAbove = true;
			}
			i++;
		}
		// For example, a seed at (4, 1) spawns at (4, 4). A ceiling hit at y 5 lowers that to 2.7,
		// and a right wall hit at x 5 moves x to 4. The left check runs last, so it wins when both
		// walls are hit.
		SpawnPosition = new Vector3(myTransform.position.x, myTransform.position.y + 3, 0f);
		if (ObsAbove)
		{
			SpawnPosition.y = HitAbove.point.y - 2.3f;
		}
		if (ObsRight == true)
		{
			SpawnPosition.x = HitRight.point.x - 1;
		}
		if (ObsLeft == true)
		{
			SpawnPosition.x = HitLeft.point.x + 1;
		}
	}

	public virtual void InstantHatch()
	{
		if (!hatched)
		{
			hatched = true;
			if (WhatToSpawn == "Clone")
			{
				// Unlike Hatch, this skips CollisionCheck. Clones appear three units up and
				// everything else appears at the seed.
				ObjectPool.GetClone(new Vector3(this.transform.position.x, this.transform.position.y + 3, 0f));
			}
			else if (WhatToSpawn == "Block")
			{
				ObjectPool.GetBlock(new Vector3(this.transform.position.x, this.transform.position.y, 0f));
			}
			else if (WhatToSpawn == "TimeWeb")
			{
				ObjectPool.GetTimeWeb(new Vector3(this.transform.position.x, this.transform.position.y, 0f));
			}
			else if (WhatToSpawn == "JumpPad")
			{
				ObjectPool.GetJumpPad(new Vector3(this.transform.position.x, this.transform.position.y, 0f));
			}
			ObjectPool.ResetSeed(this.transform);
		}
		hatched = false;
		Instant = false;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!hatched)
		{
			if (other.tag == "TimeWarp")
			{
				TimeWarps++;
			}
			if (other.tag == "Laser")
			{
				Instant = true;
			}
		}
	}

	public virtual void OnTriggerExit(Collider other)
	{
		// This decrements even after hatching, so the count stays balanced with entries made
		// before the seed hatched.
		if (other.tag == "TimeWarp")
		{
			TimeWarps--;
		}
	}

	public virtual IEnumerator MoveSeed()
	{
		// This counts the shot with the player manager before the seed moves.
		PlayerManagerScript.TotalInstances++;
		SeedSpeed = SeedOriSpeed;
		// The aim points are copied, so moving the crosshair during flight does not bend the path.
		for (i = 0; i < LinePositions.Length; i++)
		{
			LinePositions[i] = myGunAiming.LinePositions[i];
		}
		for (i = 0; i < LinePositions.Length; i++)
		{
			while (myTransform.position != LinePositions[i])
			{
				if (TimeWarps > 0)
				{
					// This gives about 6% of the base speed after truncation, for example 200
					// becomes about 12.
					SeedSpeed = (int)(SeedOriSpeed * 0.06f);
				}
				else
				{
					SeedSpeed = SeedOriSpeed;
				}
				shotDirection = (LinePositions[i] - myTransform.position).normalized;
				if (Physics.Raycast(myTransform.position, shotDirection, out shotRay, 0.7f, (int)shotMask))
				{
					// The seed snaps onto the surface hit within 0.7 units and is marked for
					// immediate hatching.
					myTransform.position = shotRay.point;
					Instant = true;
				}
				if (!Instant)
				{
					myTransform.position = Vector3.MoveTowards(myTransform.position, LinePositions[i], SeedSpeed * Time.deltaTime);
					yield return null;
				}
				else
				{
					// This leaves only the while loop. Instant stays true, so each remaining point
					// breaks at once and control reaches Hatch without moving further.
					break;
				}
			}
		}
		StartCoroutine(Hatch());
	}
}
