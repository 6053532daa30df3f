using System;
using UnityEngine;
using Xunit;

// The engine stand-in is one world of statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty world and must end with no script error logged.</summary>
public abstract class EngineTest : IDisposable
{
	protected EngineTest() { Host.Reset(); }

	public virtual void Dispose() { Assert.Empty(Host.Errors); }

	/// <summary>Runs frames of 1/60 s for the given game time.</summary>
	protected static void Run(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end - 1e-4f) Host.Step(1f / 60f);
	}

	/// <summary>An object with its name, parent and tag, as a scene holds it.</summary>
	protected static GameObject Make(string name, GameObject parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		if (tag != null) go.tag = tag;
		return go;
	}
}
