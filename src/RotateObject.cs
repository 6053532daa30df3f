/*
 * Spins its object every frame at per-axis speeds in degrees per second, scaled by Time.deltaTime
 * so the rate is independent of frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class RotateObject : MonoBehaviour
{
	public float SpinSpeedX;

	public float SpinSpeedY;

	public float SpinSpeedZ;

	public Transform myTransform;

	public virtual void Start()
	{
		myTransform = transform;
	}

	public virtual void Update()
	{
		Rotate();
	}

	public virtual void Rotate()
	{
		myTransform.Rotate((SpinSpeedX * Time.deltaTime), (SpinSpeedY * Time.deltaTime), (SpinSpeedZ * Time.deltaTime));
	}

	public virtual void Main()
	{
	}
}
