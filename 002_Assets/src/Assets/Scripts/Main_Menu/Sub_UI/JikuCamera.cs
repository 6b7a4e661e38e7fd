/*
 * Rotates the object about the world Y axis as one touch drags, but only after startfun;
 * ResetRotate stops that and restores the rotation saved in Awake.
 */
using UnityEngine;

//车库基座的摄像机，展示飞机时拖动旋转
public class JikuCamera : MonoBehaviour {

	//拖动旋转速度
	public float rotspeed=0.3f;
	bool isrotate=false;
	Quaternion startrot;

	void Awake () {
		startrot=transform.localRotation;
	}

	void Update () {
		if(isrotate && Input.touchCount==1 && Input.GetTouch(0).phase==TouchPhase.Moved){
			transform.Rotate(0f,Input.GetTouch(0).deltaPosition.x*rotspeed,0f,Space.World);
		}
	}

	//开始拖动旋转
	public void startfun(){
		isrotate=true;
	}

	//恢复原来的角度
	public void ResetRotate(){
		isrotate=false;
		transform.localRotation=startrot;
	}
}
