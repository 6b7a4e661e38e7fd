/*
 * Reports a crash to player when the trigger touches anything but AI or friendly planes, unless
 * groundtrigger.triggered is set.
 */
using UnityEngine;

public class checkcollider : MonoBehaviour {
	
	public plane_smothfollow player;
	
	void OnTriggerEnter(Collider other) {
		
		if (other.gameObject.CompareTag("AIPlane")==false && other.gameObject.CompareTag("friplane")==false && groundtrigger.triggered==false){
			player.crashcollision();
		}
	}
}
