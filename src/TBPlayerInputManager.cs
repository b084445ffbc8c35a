using UnityEngine;

/// <summary>
/// Routes tap gestures to the player: tapping the player fires, tapping a lane or house moves the player there
/// </summary>
public class TBPlayerInputManager : MonoBehaviour {

	//====================================================================================================
	// Drag plane
	// used to project screen points to world space
	//====================================================================================================
	public enum DragPlaneType
	{
		XY,
		XZ,
		ZY,
		UseCollider,
		Camera
	}

	public DragPlaneType dragPlaneType = DragPlaneType.Camera;
	public Collider dragPlaneCollider; // defined when using the UseCollider mode
	public float dragPlaneOffset; // how far along the collider normal should the final point be (default 0)

	public AdvanceTutorialButton tutorialScript;

	//====================================================================================================
	// Raycast settings
	//====================================================================================================
	public Camera raycastCamera; // camera used to raycast the tap. if null, Camera.main will be used
	/// <summary>
	/// The default value is layer 2 as a bit mask, which is 4.
	/// </summary>
	public LayerMask ignoreLayers = 1 << 2;

	public GameObject playerObject;
	private PlayerStatus playerScript;

	public GameObject pauseMenu;

	private bool ignoreNextMove;

	//====================================================================================================
	// Setup
	//====================================================================================================
	void Start()
	{
		// Any mask other than -1 is replaced with the Ignore Raycast layer.
		if( ignoreLayers != -1 )
		{
			ignoreLayers = 1 << LayerMask.NameToLayer("Ignore Raycast");
		}

		if( raycastCamera == null )
		{
			raycastCamera = Camera.main;
		}

		if( playerObject != null )
		{
			playerScript = playerObject.GetComponent<PlayerStatus>();
		}
	}

	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable means a disabled object receives no
		// taps.
		FingerGestures.OnFingerTap += FingerGestures_OnFingerTap;
		ignoreLayers = 1 << LayerMask.NameToLayer("Ignore Raycast");
	}

	void OnDisable()
	{
		FingerGestures.OnFingerTap -= FingerGestures_OnFingerTap;
	}

	//====================================================================================================
	// Given a screen point and reference plane, calculates the equivalent 3D point for that screen point
	//====================================================================================================
	public bool ProjectScreenPointOnDragPlane( Vector3 refPos, Vector2 screenPos, out Vector3 worldPos )
	{
		// Callers get the reference position back whenever this returns false.
		worldPos = refPos; // return current point by default

		switch( dragPlaneType )
		{
		case DragPlaneType.XY:
			// simply project the point using a Z depth defined by the current object position
			worldPos = raycastCamera.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, Mathf.Abs( refPos.z - raycastCamera.transform.position.z ) ) );
			return true;
		case DragPlaneType.XZ:
			worldPos = raycastCamera.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, Mathf.Abs( refPos.y - raycastCamera.transform.position.y ) ) );
			return true;
		case DragPlaneType.ZY:
			worldPos = raycastCamera.ScreenToWorldPoint( new Vector3( screenPos.x, screenPos.y, Mathf.Abs( refPos.x - raycastCamera.transform.position.x ) ) );
			return true;
		case DragPlaneType.UseCollider:
		{
			// use dragPlaneCollider to handle the raycast
			Ray ray = raycastCamera.ScreenPointToRay( screenPos );

			RaycastHit hit;
			// In this mode dragPlaneCollider must be assigned.
			if( !dragPlaneCollider.Raycast( ray, out hit, float.MaxValue ) )
				return false;

			worldPos = hit.point + dragPlaneOffset * hit.normal;
			return true;
		}
		case DragPlaneType.Camera: // project the point onto a plane facing the camera through the reference position
		{
			Transform camTransform = raycastCamera.transform;

			// The plane faces the camera and passes through refPos.
			Plane p = new Plane( -camTransform.forward, refPos );
			Ray ray = raycastCamera.ScreenPointToRay( screenPos );

			float t = 0;
			// This fails when the ray is parallel to the plane or the plane lies behind the
			// camera.
			if( !p.Raycast( ray, out t ) )
				return false;

			worldPos = ray.GetPoint( t );
			return true;

		}
		}


		// This is reached only for values outside the defined enum members.
		return false; // unable
	}

	void FingerGestures_OnFingerTap (int fingerIndex, Vector2 fingerPos)
	{
		// When the pause menu is inactive and the mask is -1, the tap only restores the mask and
		// does nothing else.
		if( !pauseMenu.activeInHierarchy && ignoreLayers == -1)
		{
			ignoreLayers = 1 << LayerMask.NameToLayer("Ignore Raycast");
		}
		else if (NewGameManager.instance.InTutorial() && !NewGameManager.instance.GetTutorialWaiting())
		{
			NewGameManager.tutorialStage currentStage = NewGameManager.instance.GetCurrentTutorialStage();
			// SetIgnore makes exactly one tutorial tap be swallowed.
			if (ignoreNextMove)
			{
				ignoreNextMove = false;
				return;
			}
			else if (currentStage != NewGameManager.tutorialStage.LastStand)
			{
				GameObject actor = PickObject(fingerPos);
				if (actor != null)
				{
					if (actor.CompareTag("Player"))
					{
						playerScript.FireWeapon();
					}
					else if (actor.CompareTag("Movement") || actor.CompareTag("House"))
					{
						// The lane is null when the tapped object has no HighlightLane, and it is
						// passed on as it is.
						HighlightLane lane = actor.GetComponent<HighlightLane>();
						playerScript.MoveToLane(actor.transform.position, lane);
						playerScript.PlayMovementSound();						
					}
				}
			}
		}
		else if (!NewGameManager.instance.GetGamePaused() && !NewGameManager.instance.GetLost())
		{
			GameObject actor = PickObject(fingerPos);
			if (actor != null)
			{
				if (actor.CompareTag("Player"))
				{
					playerScript.FireWeapon();
				}
				else if (actor.CompareTag("Movement") || actor.CompareTag("House"))
				{
					HighlightLane lane = actor.GetComponent<HighlightLane>();
					playerScript.MoveToLane(actor.transform.position, lane);
					playerScript.PlayMovementSound();						
				}
			}
		}
	}

	//====================================================================================================
	// Perform a raycast from the given screen point and see if any collider was hit
	// returns the hit collider's game object, null otherwise
	//====================================================================================================
	public GameObject PickObject( Vector2 screenPos )
	{
		Ray ray = raycastCamera.ScreenPointToRay( screenPos );

		RaycastHit hit;
			
		// The ray checks every layer except the ignored ones, with no distance limit.
		if(Physics.Raycast(ray, out hit, float.MaxValue, ~ignoreLayers))
		{
			return hit.collider.gameObject;
		}
		
		return null;
	}

	public T PickComponent<T>( Vector2 screenPos ) where T : TBComponent
	{
		GameObject actor = PickObject( screenPos );
		// Unity's bool conversion also treats destroyed objects as missing.
		if( !actor )
			return null;

		return actor.GetComponent<T>();
	}

	public void SetIgnore() {
		ignoreNextMove = true;
	}
}
