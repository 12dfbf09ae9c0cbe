// Stand-in for NGUI: UILabel, a line of text.
using UnityEngine;

public class UILabel : UIWidget
{
	/// <summary>Width of one character in font units (the label's scale is the font size).</summary>
	private const float CHARACTER_WIDTH = 0.5f;

	private string m_Text = "";

	/// <summary>
	/// The label's text; never null (as NGUI, setting null keeps the old text).
	/// </summary>
	public string text
	{
		get { return m_Text; }
		set
		{
			if (value != null)
			{
				m_Text = value;
			}
		}
	}

	/// <summary>
	/// Printed size in font units: half a unit per character of the longest line, one unit per line.
	/// No font is loaded, so every character counts the same.
	/// </summary>
	public override Vector2 relativeSize
	{
		get
		{
			string[] lines = m_Text.Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				longest = Mathf.Max(longest, line.Length);
			}
			return new Vector2(longest * CHARACTER_WIDTH, lines.Length);
		}
	}
}
