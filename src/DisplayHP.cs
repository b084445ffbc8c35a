using UnityEngine;

public class DisplayHP : MonoBehaviour
{
	private Status status;
	
	/// <summary>
	/// The parent must carry Status, and its hit points are redrawn every frame.
	/// </summary>
	void Start()
	{
		status = transform.parent.GetComponent<Status>();
	}

	// Update is called once per frame
	void Update()
	{
		TextMesh hpText = gameObject.GetComponent<TextMesh>();
		hpText.text = status.HitPoints.ToString();	
	}
}
