/*
 * showshake starts a countdown of shaketime seconds. During it, Update jitters the local position
 * by up to shakerange on X and Y. stopshake, or the countdown running out, restores the Awake
 * position.
 */
using UnityEngine;

//玩家被击中时界面抖动
public class UIshake : MonoBehaviour {
	public float shaketime = 0.3f;
	public float shakerange = 8f;
	private float curtime;
	private Vector3 startpos;
	
	void Awake()
	{
		startpos=transform.localPosition;
	}
	
	public void showshake()
	{
		curtime=shaketime;
	}
	
	void Update()
	{
		if(curtime<=0)
			return;
		curtime-=Time.deltaTime;
		if(curtime>0)
			transform.localPosition=startpos+new Vector3(Random.Range(-shakerange,shakerange),Random.Range(-shakerange,shakerange),0);
		else
			stopshake();
	}
	
	public void stopshake()
	{
		curtime=0;
		transform.localPosition=startpos;
	}
}
