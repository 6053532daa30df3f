// Stand-in for NGUI's UICamera (the UI library): the engine stand-in does not ray-cast the UI, so the host calls Click and Press on the object touched.
using UnityEngine;

/// <summary>
/// The host's part of the UI: delivers a click or a press to an object as NGUI's camera would.
/// An object whose UIButton is disabled gets nothing (its collider takes no touches), nor does
/// an inactive one.
/// </summary>
public static class UICamera
{
	public static void Click(GameObject go)
	{
		if (!Reaches(go)) return;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public static void Press(GameObject go, bool pressed)
	{
		if (!Reaches(go)) return;
		go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
	}

	static bool Reaches(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UIButton button = (UIButton)go.GetComponent(typeof(UIButton));
		return button == null || button.isEnabled;
	}
}
