/*
 * Assembles a bridge or door from floating hexagon chunks and scatters it again. PlaceHexis is a
 * coroutine that sends chunks into place one per frame, then enables the colliders and, a quarter
 * second later, the emitter. ScatterHexis releases every chunk and turns the colliders and emitter
 * off. Activate and DeActivate choose between the two by StartShut, so their meanings swap for a
 * StartShut object. The running coroutine checks the shared Activated flag each frame and hands
 * over to ScatterHexis if it was cleared.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class Bridge_Door_Script : MonoBehaviour
{
	public bool Activated;
	
	public Transform[] HexiTransforms;
	public Vector3[] HexiOriPos;
	public Vector3 RandomPosition;
	public Transform Emitter;
	public float mySpeed;
	
	public int i;
	
	public Camera mainCamera;
	
	public Vector3 EmitterOriScale;
	
	public Animation EmitterAnimation;
	
	public bool InPlace;
	
	public bool Door;
	
	public bool Locked;
	public bool StartShut;
	
	public Collider ExtraCollisionLeft;
	public Collider ExtraCollisionRight;
	
	public AudioSource myAudioSource;
	public AudioSource EmitterAudioSource;
	
	public void Start()
	{
		mainCamera = Camera.main;
		myAudioSource = transform.GetComponent(typeof(AudioSource)) as AudioSource;
		
		// HexiOriPos must be at least as long as HexiTransforms, since each chunk's starting world
		// position is stored by the same index.
		for(i = 0; i < HexiTransforms.Length; i++)
		{
			HexiOriPos[i] = HexiTransforms[i].position;
		}
		
		EmitterOriScale = Emitter.transform.localScale;
		
		// Locked or StartShut objects assemble at once, while the others begin open with their
		// colliders off.
		if(Locked || StartShut)
		{
			Activated = true;
			StartCoroutine(PlaceHexis());
		}
		
		else
		{
			TurnOffCollider();
		}
		
		EmitterAnimation = Emitter.GetComponent(typeof(Animation)) as Animation;
		EmitterAudioSource = Emitter.GetComponent(typeof(AudioSource)) as AudioSource;
	}
	
	public void Activate()
	{
		if(StartShut)
		{
			Activated = false;
			Emitter.gameObject.SetActive(false);
			TurnOffCollider();
			ScatterHexis();
		}
		
		else
		{
			Activated = true;
			StartCoroutine(PlaceHexis());
		}
	}
	
	public void DeActivate()
	{
		if(!StartShut)
		{
			Activated = false;
			Emitter.gameObject.SetActive(false);
			TurnOffCollider();
			ScatterHexis();
		}
		
		else
		{
			Activated = true;
			StartCoroutine(PlaceHexis());
		}
	}
	
	public void TurnOffCollider()
	{
		(transform.GetComponent(typeof(Collider)) as Collider).collider.enabled = false;
		
		// Door objects have two extra side colliders that are switched along with the main one.
		if(Door)
		{
			ExtraCollisionLeft.collider.enabled = false;
			ExtraCollisionRight.collider.enabled = false;
		}
		
		Emitter.gameObject.SetActive(false);
	}
	
	public void TurnOnCollider()
	{

		(transform.GetComponent(typeof(Collider)) as Collider).collider.enabled = true;
		
		if(Door)
		{
			ExtraCollisionLeft.collider.enabled = true;
			ExtraCollisionRight.collider.enabled = true;
		}
	}
	
	public void TurnOnEmitter()
	{
		Emitter.gameObject.SetActive(true);
		
		EmitterAudioSource.Play();
		EmitterAnimation.Play();
		
		
		(mainCamera.transform.GetComponent(typeof(CameraEffects)) as CameraEffects).SendMessage("GlowFlash");
	}
	
	public void ScatterHexis()
	{
		Activated = false;
		
		// Walks the chunks from last to first, using the same field i that PlaceHexis loops with.
		i = HexiTransforms.Length - 1;
		
		Emitter.gameObject.SetActive(false);
		TurnOffCollider();

		while(i >= 0)
		{
			(HexiTransforms[i].GetComponent(typeof(FloatingHexigons)) as FloatingHexigons).enabled = true;
			(HexiTransforms[i].GetComponent(typeof(Bridge_Door_Chunks)) as Bridge_Door_Chunks).MoveOut = true;
			(HexiTransforms[i].GetComponent(typeof(Bridge_Door_Chunks)) as Bridge_Door_Chunks).MoveIn = false;		
			(HexiTransforms[i].GetComponent(typeof(Bridge_Door_Chunks)) as Bridge_Door_Chunks).SendMessage("ScatterMe");	
			
			if(Activated)
			{
				StartCoroutine(PlaceHexis());
				break;
			}
			
			i--;
		}
		
		
		myAudioSource.Play();
	}
	
	public IEnumerator PlaceHexis()
	{
		myAudioSource.Play();
		
		// One chunk is placed per frame, so a full assembly takes as many frames as there are
		// chunks.
		for(i = 0; i < HexiTransforms.Length; i++)
		{	
			(HexiTransforms[i].GetComponent(typeof(FloatingHexigons)) as FloatingHexigons).enabled = false;
			(HexiTransforms[i].GetComponent(typeof(Bridge_Door_Chunks)) as Bridge_Door_Chunks).MoveOut = false;
			(HexiTransforms[i].GetComponent(typeof(Bridge_Door_Chunks)) as Bridge_Door_Chunks).MoveIn = true;		
			(HexiTransforms[i].GetComponent(typeof(Bridge_Door_Chunks)) as Bridge_Door_Chunks).SendMessage("PlaceMe");
			
			// If Activate or DeActivate clears Activated mid-assembly, placing stops and the
			// chunks scatter instead.
			if(!Activated)
			{
				ScatterHexis();
					break;
			}
			
			yield return null;
		}
		
		// The colliders come on before the emitter, which waits 0.25 s and is skipped if the
		// chunks were scattered meanwhile.
		if(Activated)
			TurnOnCollider();
		
		yield return new WaitForSeconds(0.25f);

		if(Activated)
			TurnOnEmitter();
	}
}
