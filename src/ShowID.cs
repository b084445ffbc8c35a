using UnityEngine;

/// <summary>
/// Receives clicks and does nothing with them.
/// </summary>
public class ShowID : MonoBehaviour 
{
	void OnClick()
	{

	}
}
