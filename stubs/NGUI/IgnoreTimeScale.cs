// Stand-in for NGUI's IgnoreTimeScale and SpringPanel (the UI library): UI motion runs on real time, unaffected by Time.timeScale.
using UnityEngine;

/// <summary>
/// Base of the UI animators: gives the real (unscaled) time since its last frame, as the UI keeps
/// moving while the game is paused.
/// </summary>
public class IgnoreTimeScale : MonoBehaviour
{
	float mLastTime;
	int mLastFrame = -1;

	/// <summary>
	/// Real seconds since the previous call; 0 when the previous call was not in the previous
	/// frame (first frame, or just enabled again), so time spent disabled is not counted.
	/// </summary>
	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup;
		float delta = mLastFrame == Time.frameCount - 1 ? now - mLastTime : 0f;
		mLastFrame = Time.frameCount;
		mLastTime = now;
		return delta < 0f ? 0f : delta;
	}
}

/// <summary>
/// Springs its transform's localPosition toward target while enabled, then disables itself on
/// arrival.
/// </summary>
public class SpringPanel : IgnoreTimeScale
{
	public Vector3 target;

	const float strength = 10f;

	void Update()
	{
		float delta = UpdateRealTimeDelta();
		Vector3 pos = transform.localPosition;
		// Exponential approach: each second closes all but e^-strength of the gap.
		float k = 1f - (float)System.Math.Exp(-strength * delta);
		pos = pos + (target - pos) * k;
		if (Vector3.Distance(pos, target) < 0.01f)
		{
			pos = target;
			enabled = false;
		}
		transform.localPosition = pos;
	}
}
