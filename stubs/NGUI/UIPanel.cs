// Stand-in for NGUI's UIPanel, UIAnchor and UICenterOnChild (the UI library): a panel's alpha, an anchor's pixel offset, and the child of a grid nearest its centre.
using UnityEngine;

/// <summary>A panel of widgets: its alpha (0..1) is held; nothing is drawn.</summary>
public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}

/// <summary>Anchors a widget to a screen edge; only the offset is held.</summary>
public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset;
}

/// <summary>
/// Sits on a scrolling grid; centeredObject is the active child of its transform nearest the
/// centre, or null when no child is active. The centre is fixed in the world: where the grid
/// stood when it woke, as the panel's view stays put while its content scrolls.
/// </summary>
public class UICenterOnChild : MonoBehaviour
{
	Vector3 centre;

	void Awake() { centre = transform.position; }

	public GameObject centeredObject
	{
		get
		{
			GameObject nearest = null;
			float best = float.MaxValue;
			for (int i = 0; i < transform.childCount; i++)
			{
				Transform child = transform.GetChild(i);
				if (!child.gameObject.activeInHierarchy) continue;
				float d = Vector3.Distance(child.position, centre);
				if (d < best)
				{
					best = d;
					nearest = child.gameObject;
				}
			}
			return nearest;
		}
	}
}
