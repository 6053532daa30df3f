/*
 * This counts Update calls in ticks, starting from zero at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class TestSCript : MonoBehaviour
{
	public int ticks;

	public virtual void Start()
	{
		ticks = 0;
	}

	public virtual void Update()
	{
		ticks++;
	}
}
