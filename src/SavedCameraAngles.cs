/*
 * Places the main camera at one of five preset poses every frame. A change to CameraAngle takes
 * effect on the next frame, and any other movement of the camera is overwritten.
 */
using UnityEngine;

public class SavedCameraAngles : MonoBehaviour {
	public enum angles{SixLanes,SevenLanes,SevenLanesAdjusted,EightLanes,SideCrop}
	public angles CameraAngle = angles.SideCrop;
	Vector3 pos;
	Quaternion rot;
	Camera mainCamera;
	
	void Awake(){
		// The camera is looked up once, so a main camera created later is not picked up.
		mainCamera = Camera.mainCamera;
	}
	
	
	void Update () {
		switch(CameraAngle){
			case angles.SixLanes:
				pos = new Vector3(0,2.133944f,-2.148389f);
				// Setting eulerAngles replaces the whole rotation; each preset only tilts the
				// camera about x.
				rot.eulerAngles = new Vector3(49.43739f,0,0);
				break;
			case angles.SevenLanes:
				pos = new Vector3(-0.25f,2.064878f,-2.58503f);
				rot.eulerAngles = new Vector3(41.05762f,0,0);
				break;
			case angles.SevenLanesAdjusted:
				pos = new Vector3(-0.25f,2.128679f,-2.773905f);
				rot.eulerAngles = new Vector3(41.05763f,0,0);
				break;
			case angles.EightLanes:
				pos = new Vector3(0.0f,2.48f,-2.71f);
				rot.eulerAngles = new Vector3(44.24f,0,0);
				break;
			case angles.SideCrop:
				pos = new Vector3(-0.25f,2.39f,-2.9f);
				rot.eulerAngles = new Vector3(40.27f,0,0);
				break;
		}
		mainCamera.transform.position = pos;
		mainCamera.transform.rotation = rot;
	}
}
