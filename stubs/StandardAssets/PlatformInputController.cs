// Stand-in for Unity's standard-asset PlatformInputController: holds the direction its owner sets.
using UnityEngine;

public class PlatformInputController : MonoBehaviour
{
	public Vector3 directionVector;
}
