/*
 * Moves the player sideways between fixed lanes in steps of LaneSize, kept within ±LawnSize as
 * computed in Awake. Update reads keyboard input, giving either one step per press or repeated
 * steps while a key is held. On iOS, dragging the mouse left or right of the player drives
 * movement instead. Held and dragged movement both go through MovePlayer, which spaces steps apart
 * using the shared moveTimeAllowed timestamp.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour {

	public enum MoveStyle { PressUnique, HoldKey, iPhoneFake };
	public MoveStyle MovementStyle = MoveStyle.HoldKey;

	public enum direction { Left, Right };

	private const float INITIAL_PLAYER_POSITION = 0.25f;
	public float LaneSize = 0.5f;
	public int numberOfLanes = 8;
	public float MovementSpeed = 0.15f;
	private float moveTimeAllowed;
	

	private float LawnSize = 2.25f;


	void Awake()
	{
		if(GameManager.instance.currentStyle == GameManager.gameStyle.iOS)
		{
			MovementStyle = MoveStyle.iPhoneFake;
		}
		// Starts at half a lane right of x = 0, which is 0.25 with the default LaneSize.
		transform.position = new Vector3(LaneSize/2, transform.position.y, transform.position.z);

		// With the defaults this is 0.5 * 8 / 2 - 0.25 = 1.75, so x spans -1.75 to 1.75 in 0.5
		// steps, which gives eight lanes.
		LawnSize = LaneSize * numberOfLanes / 2 - INITIAL_PLAYER_POSITION;
	}

	void Update () 
	{
		// Input is ignored while the state holds the enum's first value or the game is paused.
		if(GameManager.instance.currentState != default(GameManager.gameState) && !GameManager.instance.GamePaused)
		{
			if(MovementStyle == MoveStyle.PressUnique) // Unica pulsacion
			{
				if(Input.GetButtonDown("Left"))
				{
					if(transform.position.x > -LawnSize)
					{
						transform.position -= new Vector3(LaneSize, 0, 0);
						// Returning keeps a Right press in the same frame from undoing the Left
						// step.
						return;
					}
				}
				
				if(Input.GetButtonDown("Right"))
				{
					if(transform.position.x < LawnSize)
					{
						transform.position += new Vector3(LaneSize, 0, 0);
					}
				}
			}
			else if(MovementStyle == MoveStyle.HoldKey) // Manteniendo la tecla
			{
				if(Input.GetButton("Left"))
				{
					MovePlayer(PlayerMovement.direction.Left);
				}
				else if(Input.GetButton("Right"))
				{
					MovePlayer(PlayerMovement.direction.Right);
				}
			}
		}
	}

	void OnMouseDrag()
	{
		if(MovementStyle == MoveStyle.iPhoneFake)
		{
			float width = 0.5f;

			// Projects a 0.5-unit band around the player to screen x, and drags inside that band
			// cause no move.
			float leftPlayerBounds = Camera.mainCamera.WorldToScreenPoint(new Vector3(transform.position.x - (width / 2), transform.position.y, transform.position.z)).x;
			float rightPlayerBounds = Camera.mainCamera.WorldToScreenPoint(new Vector3(transform.position.x + (width / 2), transform.position.y, transform.position.z)).x;

			if(Input.mousePosition.x < leftPlayerBounds)
			{
				MovePlayer(PlayerMovement.direction.Left);
			}
			else if(Input.mousePosition.x > rightPlayerBounds)
			{
				MovePlayer(PlayerMovement.direction.Right);
			}
		}
	}
	
	void MovePlayer(PlayerMovement.direction dir)
	{
		if(dir == PlayerMovement.direction.Left)
		{
			if(transform.position.x > -LawnSize)
			{
				// MovementSpeed is the minimum gap in seconds between steps, so by default a held
				// key moves one lane every 0.15 s.
				if(Time.time > moveTimeAllowed)
				{
					transform.position -= new Vector3(LaneSize, 0, 0);
					moveTimeAllowed = Time.time + MovementSpeed;
				}
			}
		}
		else if(dir == PlayerMovement.direction.Right)
		{
			if(transform.position.x < LawnSize)
			{
				if(Time.time > moveTimeAllowed)
				{
					transform.position += new Vector3(LaneSize, 0, 0);
					moveTimeAllowed = Time.time + MovementSpeed;
				}
			}
		}
	}
}
