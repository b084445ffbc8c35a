using UnityEngine;

/// <summary>
/// Sets the fill of the object named ComboMeter, not the segments listed here.
/// </summary>
public class ComboMeter : MonoBehaviour
{
    //Game Object variables
    public UISprite[] circleSegments;//circle this object controls
    public int NumberOfSegments;//segment number for this object (starts with 15, goes down to 0

    //Circle variables
    private float rotationOffest = -15;//use this for 15 point circle
    
    public bool clockwise = true;
    
	void Awake ()
    {

	}

	void OnDestroy()
	{
	}
    
    /// <summary>
    /// Updates a circle based on a percentage complete
    /// </summary>
    /// <param name="percent"></param>
    public void UpdateCircle(float percent)
    {
        // Percent is clamped to 0..1 before use.
        if (percent < 0.0f)
        {
            percent = 0.0f;
        }
        else if (percent > 1)
        {
            percent = 1f;
        }
        // Looks up the object by name on each call; it must exist in the scene or this throws.
        GameObject.Find("ComboMeter").GetComponent<UIFilledSprite>().fillAmount = percent;
    }

    /// <summary>
    /// Clears the segements
    /// </summary>
    public void ClearCircle()
    {
        GameObject.Find("ComboMeter").GetComponent<UIFilledSprite>().fillAmount = 0.0f;
    }
}
