// Stand-in for Unity's standard-asset image effects (PostEffectsBase, MobileBloom, Vignetting, BloomAndLensFlares): they hold their settings; nothing is drawn.
using UnityEngine;

/// <summary>Base of the image effects; nothing of its own is used.</summary>
public class PostEffectsBase : MonoBehaviour
{
}

public class MobileBloom : MonoBehaviour
{
	public float intensity;
	public float threshhold;
}

public class Vignetting : PostEffectsBase
{
	public float intensity;
	public float blur;
	public float blurSpread;
}

public class BloomAndLensFlares : PostEffectsBase
{
	public float bloomIntensity;
}
