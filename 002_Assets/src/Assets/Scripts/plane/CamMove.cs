/*
 * Once diedmove is called, moves the camera up and back each late update. While moving or flagged
 * isdied, it faces the player's plane body. reset clears both flags and restores the Awake pose.
 */
using UnityEngine;

//玩家死亡或战斗结束时的镜头
public class CamMove : MonoBehaviour {
	public bool isdied;
	public float movespeed = 10f;
	private bool ismove;
	private Vector3 startpos;
	private Quaternion startrot;
	
	void Awake()
	{
		startpos=transform.localPosition;
		startrot=transform.localRotation;
	}
	
	//镜头后拉
	public void diedmove()
	{
		ismove=true;
	}
	
	void LateUpdate()
	{
		if(ismove)
			transform.Translate(0f,movespeed*0.5f*Time.deltaTime,-movespeed*Time.deltaTime);
		//注视坠落/停下的飞机
		if(ismove||isdied)
			transform.LookAt(plane_smothfollow.instance.plane_body);
	}
	
	public void reset()
	{
		isdied=false;
		ismove=false;
		transform.localPosition=startpos;
		transform.localRotation=startrot;
	}
}
