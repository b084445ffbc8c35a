using UnityEngine;

/// <summary>
/// Helper class to display the camel case strings of variables as all upper case
/// </summary>
[RequireComponent (typeof (UILabel))]
public class ForceCapitalization : MonoBehaviour
{
	void Start()
	{
		UILabel label = GetComponent <UILabel>();

		char[] chars = label.text.ToCharArray();

		// Uppercases every character of the label's text once at start, so later text changes are
		// not capitalised.
		for(int i=0; i<chars.Length; i++)
			chars[i] = char.ToUpper(chars[i]);

		label.text = new string(chars);

		// don't need this script anymore
		Destroy(this);
	}
}
