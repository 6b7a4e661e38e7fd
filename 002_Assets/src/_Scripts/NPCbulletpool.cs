/*
 * Pools enemy bullets and hands out at most one per intervaltime window. Disabled bullets are
 * reused first. Failing that, a copy of originalbullet is created under this object, unless
 * quality is below level1 or more than 30 are in use. RecycleBullet deactivates a bullet and
 * returns it to the disabled list.
 */
using UnityEngine;
using System.Collections.Generic;
//npc子弹对象池
public class NPCbulletpool : MonoBehaviour {
	
	public static NPCbulletpool instance;
	//正在使用的子弹列表
	public List<bulletmove> enablelist;
	//在队列里的子弹列表
	public List<bulletmove> disablelist;
	//可能会使用的，空白的子弹
	private bulletmove tempbullet;
	//原始子弹
	public bulletmove originalbullet;
	//限制单时间段发射，减少负担，intervaltime内只能有1发子弹
	private bool haveshot;
	public float intervaltime;
	private float timeofdelshot;
	void Awake(){
		if (instance == null) {
			instance = this;
		}
	}
	/// <summary>
	/// A shot starts the window; once more than intervaltime has passed, GetBullet may hand out
	/// another.
	/// </summary>
	void Update(){
		if (haveshot) {
			timeofdelshot += Time.deltaTime;
			if(timeofdelshot > intervaltime){
				haveshot = false;
				timeofdelshot = 0;
			}
		}
	}
	public bulletmove GetBullet(){
		if(haveshot){
			return null;
		}
		if (disablelist.Count > 0) {
			tempbullet = disablelist[0];
			disablelist.RemoveAt(0);
			enablelist.Add(tempbullet);
			haveshot = true;
			return tempbullet;
		}
		//低画质时能使用的数量有限制
		if(GlobalInf.CurrentQuality < SetQuality.level1){
			return null;
		}
		//子弹不能超过30个
		if(enablelist.Count > 30){
			return null;
		}
		//填充使用的子弹数量
		tempbullet = ((GameObject)Instantiate (originalbullet.gameObject)).GetComponent<bulletmove> ();
		enablelist.Add(tempbullet);
		haveshot = true;
		tempbullet.transform.parent = transform;
		return tempbullet;
	}
	public void RecycleBullet(bulletmove b){
		// The bullet must be in enablelist.
		enablelist.RemoveAt (enablelist.IndexOf (b));
		UnityVersionUtil.SetActiveRecursive(b.gameObject, false);
		disablelist.Add (b);
	}
	void OnDestroy(){
		if(instance == this){
			instance = null;
		}
	}
}
