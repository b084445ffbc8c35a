using UnityEngine;

public class DisplayHP : MonoBehaviour
{
	private Status instance;
	
	/// <summary>
	/// The parent must carry Status, and its hit points are redrawn every frame.
	/// </summary>
	void Start()
	{
		instance = transform.parent.GetComponent<Status>();
	}

	// Update is called once per frame
	void Update()
	{
		TextMesh temp = gameObject.GetComponent<TextMesh>();
		temp.text = instance.HitPoints.ToString();	
	}
}
