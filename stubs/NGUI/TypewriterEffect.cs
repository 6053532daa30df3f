// Stand-in for NGUI's TypewriterEffect example component (the UI library): reveals its label's text a character at a time.
using UnityEngine;

/// <summary>
/// Added to an object with a UILabel: empties the label, then shows its text again 20 characters
/// per second of game time, and removes itself once the whole text shows.
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
	const float charsPerSecond = 20f;

	UILabel mLabel;
	string mText;
	float mShown;

	void Start()
	{
		mLabel = (UILabel)GetComponent(typeof(UILabel));
		if (mLabel == null)
		{
			Destroy(this);
			return;
		}
		mText = mLabel.text ?? "";
		mLabel.text = "";
	}

	void Update()
	{
		if (mLabel == null) return;
		mShown += charsPerSecond * Time.deltaTime;
		int count = mShown < mText.Length ? (int)mShown : mText.Length;
		mLabel.text = mText.Substring(0, count);
		if (count == mText.Length)
		{
			mLabel = null;
			Destroy(this);
		}
	}
}
