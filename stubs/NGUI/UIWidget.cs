// Stand-in for NGUI's widgets (the UI library): UIWidget, UILabel, UISprite, UISlicedSprite and UITexture hold what is set on them; nothing is drawn.
using UnityEngine;

/// <summary>Base of every drawn UI element: a tint colour, whose alpha TweenAlpha fades.</summary>
public class UIWidget : MonoBehaviour
{
	Color mColor = Color.white;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}
}

/// <summary>A text label.</summary>
public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value; }
	}
}

/// <summary>A sprite, named after its image in the atlas.</summary>
public class UISprite : UIWidget
{
	string mSpriteName = "";

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}
}

/// <summary>A nine-sliced sprite; nothing of its own is used.</summary>
public class UISlicedSprite : UISprite
{
}

/// <summary>A widget showing a whole texture.</summary>
public class UITexture : UIWidget
{
	Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}
