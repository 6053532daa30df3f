// Stand-in for Unity's standard-asset image effects (MobileBloom, Vignetting, BloomAndLensFlares): they hold their settings; nothing is drawn.
using UnityEngine;

public class MobileBloom : MonoBehaviour
{
	public float intensity;
	public float threshhold;
}

public class Vignetting : MonoBehaviour
{
	public float intensity;
	public float blur;
	public float blurSpread;
}

public class BloomAndLensFlares : MonoBehaviour
{
	public float bloomIntensity;
}
