using UnityEngine;

public class AnimatedTextureExtendedUV : MonoBehaviour
{
	
 	public int rowNumber = 0;
 	public int colNumber = 0;

	public int colCount = 4;
	public int rowCount = 4;
	
	public int totalCells = 4;
	public int fps = 1;
	
	private Vector2 offset; 
	                
	void Update()
	{
	     SetSpriteAnimation(colCount, rowCount, rowNumber, colNumber, totalCells,fps);
	}
	
	/// <summary>
	/// colCount, rowCount and totalCells must be non-zero. Example: a 4x4 sheet at fps 1 with
	/// totalCells 4 gives, at 6.3 s, index 2, offset (0.5, 0.75) and scale (0.25, 0.25).
	/// </summary>
	void SetSpriteAnimation(int colCount , int rowCount , int rowNumber , int colNumber , int totalCells, int fps)
	{
	     // Calculate index
	    int index = (int)(Time.time * fps);
	    // Repeat when exhausting all cells
	    index = index % totalCells;
	
	    // Size of every cell
	    float sizeX = 1.0f / colCount;
	    float sizeY = 1.0f / rowCount;
	    Vector2 size =  new Vector2(sizeX,sizeY);
	    
	    // split into horizontal and vertical index
	    int uIndex = index % colCount;
	    int vIndex = index / colCount;
	    
	    // build offset
	    // v coordinate is the bottom of the image in opengl so we need to invert.
	    float offsetX = (uIndex+colNumber) * size.x;
	    float offsetY = (1.0f - size.y) - (vIndex + rowNumber) * size.y  ;
	    Vector2 offset =  new Vector2(offsetX,offsetY);

	    renderer.material.SetTextureOffset ("_MainTex", offset);
	    renderer.material.SetTextureScale  ("_MainTex", size);
	             
	}


}
