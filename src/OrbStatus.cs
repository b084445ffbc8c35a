using UnityEngine;

/// <summary>
/// Orb that waits waitLength seconds, then eases toward the Player each frame and is destroyed on
/// arrival. Its gold is added in Start, before the orb has flown anywhere.
/// </summary>
public class OrbStatus : MonoBehaviour {

	public float waitLength = 0.8f;
	public float speed = 0.05f;
	public AudioClip collectClip;
	public float collectClipVolume = 1.0f;
	
	Vector3 endPos;
	float waitTime;
	bool flyingToPlayer = false;

	int spoilsValue;
	
	// Use this for initialization
	void Start () {
		waitTime = Time.time+waitLength;
		endPos = GameObject.Find ("Player").transform.position;

		NewGameManager.instance.IncreaseGoldTotal(spoilsValue);
	}

	void OnDestroy(){
		collectClip = null;
	}
	
	// Update is called once per frame
	void Update () {
		endPos = GameObject.Find ("Player").transform.position;
		if(flyingToPlayer){
			transform.position = Vector3.Lerp(transform.position,endPos,speed);
			if(CheckComplete()){
				NewGameManager.instance.UpdateOrbsLabelByValue(spoilsValue);
				if(collectClip!=null){
					MusicManager.instance.PlaySoundClip(collectClip,collectClipVolume);
				}
				Destroy(gameObject);
			}
		}else{
			if(waitTime<=Time.time){
				flyingToPlayer = true;
			}
		}
	}

	public void SetSpoilsValue(int setTo){
		spoilsValue = setTo;
	}

	public void SetWaitLength(float setTo){
		if(waitTime>0){
			// Shifts an already started wait by the difference, so setting 1.0 after a default of
			// 0.8 delays the move by 0.2 more seconds.
			waitTime+= setTo-waitLength;
		}
		waitLength = setTo;
	}

	public bool CheckComplete(){
		float margin;
		margin = 0.02f;
		// Arrival test is per axis with a 0.02 margin; the first block takes x reached from below,
		// the second from above, and both need y and z within the margin on either side.
		if(transform.position.x + margin>=endPos.x && transform.position.x<=endPos.x){
			if(transform.position.y +margin>=endPos.y && transform.position.y - margin<=endPos.y){
				if(transform.position.z+margin>=endPos.z && transform.position.z - margin<=endPos.z){
					return true;
				}
			}		
		}
		if(transform.position.x - margin<= endPos.x && transform.position.x>=endPos.x){
			if(transform.position.y + margin>=endPos.y && transform.position.y - margin<=endPos.y){
				if(transform.position.z+margin>=endPos.z && transform.position.z - margin<=endPos.z){
					return true;
				}
			}		
		}
		return false;
	}

}
