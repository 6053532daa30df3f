/*
 * Bakes the skinned mesh's current pose into meshRef every frame, so meshRef must be assigned.
 */
using UnityEngine;

[System.Serializable]
public class SkinnedMeshInstance : MonoBehaviour {

	public SkinnedMeshRenderer skinnedRef;
	public Mesh meshRef;

	public virtual void Start ()
	{
		skinnedRef = (SkinnedMeshRenderer)transform.GetComponent(typeof(SkinnedMeshRenderer));
	}

	public virtual void Update ()
	{
		skinnedRef.BakeMesh(meshRef);
	}
}
