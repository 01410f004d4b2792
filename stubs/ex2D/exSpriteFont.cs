// Stand-in for the ex2D plug-in's exSpriteFont, written for this project from the game's calls,
// not the plug-in's code. It holds its text and its top and bottom colours; no glyphs are built
// or drawn. The host's screen dump prints the text of each shown font.
using UnityEngine;

public class exSpriteFont : exSpriteBase
{
	[SerializeField] protected string text_ = string.Empty;
	[SerializeField] protected Color topColor_ = Color.white;
	[SerializeField] protected Color botColor_ = Color.white;

	public string text
	{
		get { return text_; }
		set { if (text_ != value) { text_ = value; updateFlags |= UpdateFlags.Text; } }
	}

	public Color topColor
	{
		get { return topColor_; }
		set { if (topColor_ != value) { topColor_ = value; updateFlags |= UpdateFlags.Color; } }
	}

	public Color botColor
	{
		get { return botColor_; }
		set { if (botColor_ != value) { botColor_ = value; updateFlags |= UpdateFlags.Color; } }
	}
}
