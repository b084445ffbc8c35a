using UnityEngine;

public class KillObjectAfterSeconds : MonoBehaviour
{
	public float killSeconds = 1.0f;
	private float killTime;

	// Use this for initialization
	void Start()
	{
		// The countdown starts at Start, and the object is destroyed on the first frame at or past
		// it.
		killTime = Time.time + killSeconds;
	}
	
	// Update is called once per frame
	void Update()
	{
		if(killTime <= Time.time)
		{
			Destroy(this.gameObject);
		}
	}
}
