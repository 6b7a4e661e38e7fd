/*
 * Sets a static flag while a collider not tagged AIPlane or friplane is inside this trigger, and
 * clears it on exit or when destroyed.
 */
using UnityEngine;

//跑道地面触发区：玩家在区内时不算坠毁，不开火
public class groundtrigger : MonoBehaviour {

	public static bool triggered;

	void OnTriggerEnter(Collider other){
		if(other.gameObject.CompareTag("AIPlane")==false && other.gameObject.CompareTag("friplane")==false)
			triggered=true;
	}

	void OnTriggerExit(Collider other){
		if(other.gameObject.CompareTag("AIPlane")==false && other.gameObject.CompareTag("friplane")==false)
			triggered=false;
	}

	void OnDestroy(){
		triggered=false;
	}
}
