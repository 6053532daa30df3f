// Stand-in for the virtual-controls asset's on-screen buttons (VCButtonBase, VCButtonNgui): Pressed is what the host sets.
using UnityEngine;

/// <summary>An on-screen button; the host sets Pressed while it is held down.</summary>
public class VCButtonBase : MonoBehaviour
{
	public bool Pressed { get; set; }
}

public class VCButtonNgui : VCButtonBase
{
}
