// Stand-in for NGUI's UILabel (NGUI is not on this machine): keeps its text. relativeSize is
// the text size in font-size units (glyphs taken as half as wide as tall); multiplied by the
// local scale it gives the printed size.
using UnityEngine;

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public Vector2 relativeSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string line in lines)
			{
				if (line.Length > longest) longest = line.Length;
			}
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}
}
