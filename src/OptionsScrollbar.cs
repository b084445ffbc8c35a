using UnityEngine;

/// <summary>
/// Maps a 0 to 1 scroll bar value onto a camera range, vertical in Options and horizontal in Store.
/// </summary>
public class OptionsScrollbar : MonoBehaviour {
   
    
    /* Pointer to the camera. */
    public GameObject camera;
    
	public GameObject scrollbarForeground;
	
    /* Max y position of the camera. */
    private float cameraTop;
    
    /* Minimum y position of the camera. */
    private float cameraBottom;
	
    /********/
    /* Awake*/
    /********/
    /* Function called before first frame. */
    void Awake () {
       
		// In any other scene cameraTop stays 0.
		if (Application.loadedLevelName == "Options")
		{
        	cameraTop = camera.transform.localPosition.y;
		}
		else if (Application.loadedLevelName == "Store")
		{
			cameraTop = camera.transform.localPosition.x;
		}
        // Top and bottom start equal, so the range is zero until SetLowestPoint is called.
        cameraBottom = cameraTop;
    }
    
	
    /******************/
    /* SetLowestPoint */
    /******************/
    /* Function used to set the lowest value of the camera. */
    public void SetLowestPoint(float setTo)
    {
        cameraBottom = setTo;
    }

	
    /*******************/
    /* SetHighestPoint */
    /*******************/
    /* Function used to set the highest point of the camera. */
    public void SetHighestPoint(float setTo)
    {
        cameraTop = setTo;
    }

    
    /***************************/
    /* AdjustPositionFromScrollbar */
    /***************************/
    /* Function used to adjust camera position based on scroll bar. */
    public void AdjustPositionFromScrollbar(float position)
    {
		if(Application.loadedLevelName == "Options")
		{
			// 0 gives cameraTop and 1 gives cameraBottom; with top 0 and bottom -600, 0.5 puts the
			// camera at -300.
			float cameraValue = cameraTop - ((cameraTop - cameraBottom) * position);      
	        camera.transform.localPosition = new Vector3(camera.transform.localPosition.x, cameraValue, camera.transform.localPosition.z);
		}
		else if(Application.loadedLevelName == "Store")
		{
			float cameraValue = cameraTop - ((cameraTop - cameraBottom) * position);      
	        camera.transform.localPosition = new Vector3(cameraValue, camera.transform.localPosition.y, camera.transform.localPosition.z);
		}
        
        /* Turn off inertia. */
        SpringPosition springDrag = camera.GetComponent<SpringPosition>();
        if (springDrag != null)
        {
            // Disabled so the spring does not pull the camera back against the scroll bar.
            springDrag.enabled = false;
        }
    }
    
	
    /***************************/
    /* AdjustPositionFromCamera */
    /***************************/
    /* Function used to adjust scroll bar based on camera position. */
    public void AdjustPositionFromCamera(float position)
    {
        // Inverse of the mapping above; equal top and bottom divide by zero here.
        float scrollValue = (cameraTop - position) / (cameraTop - cameraBottom);
        gameObject.GetComponent<UIScrollBar>().scrollValue = scrollValue;
    }
	
	
	/*********/
	/* Reset */
	/*********/
	/* Function used to reset scroll bar. */
	public void Reset()
	{
        gameObject.GetComponent<UIScrollBar>().scrollValue = 0;
	}
    
	
	/***********************/
	/* GetScrollValuePosition */
	/***********************/
	/* Function used to get current scrool value position. */
	public float GetScrollValuePosition()
	{
		return gameObject.GetComponent<UIScrollBar>().scrollValue;
	}
	
	
	/*******************/
	/* SetScrollValuePosition */
	/*******************/
	/* Function used to set the current scroll value position. */
	public void SetScrollValuePosition(float setTo)
	{
		gameObject.GetComponent<UIScrollBar>().scrollValue = setTo;
	}
}
