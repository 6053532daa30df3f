// Stand-in for NGUI's buttons and checkbox (the UI library): UIButton (enabled state and disabled colour), UICheckbox (checked state).
using UnityEngine;

/// <summary>
/// A button. It is enabled while the collider on its object is enabled (a disabled collider takes
/// no touches); without a collider the state is kept here. UICamera sends OnClick only to enabled
/// buttons.
/// </summary>
public class UIButton : MonoBehaviour
{
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	bool mEnabled = true;

	public bool isEnabled
	{
		get
		{
			Collider col = collider;
			if (col != null) return col.enabled;
			return mEnabled;
		}
		set
		{
			Collider col = collider;
			if (col != null) col.enabled = value;
			else mEnabled = value;
		}
	}
}

/// <summary>A checkbox: its checked state, which a click toggles while it is enabled.</summary>
public class UICheckbox : MonoBehaviour
{
	bool mChecked = true;

	void OnClick() { if (enabled) isChecked = !isChecked; }

	public bool isChecked
	{
		get { return mChecked; }
		set { mChecked = value; }
	}
}
