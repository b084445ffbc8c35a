/*
 * On click, moves the linked player one lane left or right, as set by the chosen direction.
 */
using UnityEngine;

public class ArrowButtonClick: MonoBehaviour
{
	public enum arrowDirection {Left, Right};
	
	public GameObject playerObject;
	public arrowDirection moveDirection;
	
	private PlayerStatus playerScript;
	
	void Awake(){
		playerScript = playerObject.GetComponent<PlayerStatus>();
	}
	
	void OnClick(){
		if(moveDirection == arrowDirection.Left){
			// true moves left and false moves right.
			playerScript.MoveLanes(true);
		}else{
			playerScript.MoveLanes(false);
		}
	}
}
