/*
 * Keeps bullet objects in an active list and an inactive list, with one static instance set on
 * Awake and cleared on destroy. GetBullet and GetplayerBullet each hand out at most one bullet per
 * intervaltime, using inactive bullets first and cloning originalbullet otherwise. RecycleBullet
 * deactivates a bullet and returns it to the inactive list.
 */
using UnityEngine;
using System.Collections.Generic;

public class bulletpool : MonoBehaviour {
	public static bulletpool instance;
	public List<bulletmove> enablelist;
	public List<bulletmove> disablelist;
	bulletmove tempbullet;
	public bulletmove originalbullet;
	bool haveshot = false;
	bool haveplayershot = false;
	float timeofdelshot = 0;
	float playertimeshot = 0;
	public float intervaltime = 0;
	// Use this for initialization
	void Awake(){
		if(instance==null){
			instance=this;
		}
	}
	// Update is called once per frame
	void Update () {
		if(haveshot){
			timeofdelshot+=Time.deltaTime;
			// The comparison is strict: with intervaltime 0.2 and 0.1-second frames, firing
			// reopens only on the third frame.
			if(timeofdelshot>intervaltime){
				haveshot=false;
				timeofdelshot=0;
			}
		}
		if(haveplayershot){
			playertimeshot+=Time.deltaTime;
			if(playertimeshot>intervaltime){
				haveplayershot=false;
				playertimeshot=0;
			}
		}
	}
	public bulletmove GetBullet(){
		if(haveshot){
			return null;
		}
		if(disablelist.Count>0){
			tempbullet=disablelist[0];
			disablelist.RemoveAt(0);
			enablelist.Add(tempbullet);
			haveshot=true;
			return tempbullet;
		}else{
			// At low quality no new clones are made, so the caller gets null.
			if(GlobalInf.CurrentQuality<SetQuality.level1){
				return null;
			}else{
				tempbullet=(Instantiate(originalbullet.gameObject) as GameObject).GetComponent<bulletmove>();
				enablelist.Add(tempbullet);
				haveshot=true;
				tempbullet.transform.parent=transform;
				return tempbullet;
			}



		}

	}
	public bulletmove GetplayerBullet(){
		if(haveplayershot){
			return null;
		}
		if(disablelist.Count>0){
			tempbullet=disablelist[0];
			disablelist.RemoveAt(0);
			enablelist.Add(tempbullet);
			haveplayershot=true;
			return tempbullet;
		}else{
			if(GlobalInf.CurrentQuality<SetQuality.level1){
				// At low quality the oldest active bullet is reused and moved to the end, so the
				// next call takes the next oldest.
				tempbullet = enablelist[0];
				enablelist.RemoveAt(0);
				enablelist.Add(tempbullet);
				haveplayershot=true;
				return tempbullet;
			}else{
				tempbullet=(Instantiate(originalbullet.gameObject) as GameObject).GetComponent<bulletmove>();
				enablelist.Add(tempbullet);
				haveplayershot=true;
				tempbullet.transform.parent=transform;
				return tempbullet;
			}



		}
	}
	public void RecycleBullet(bulletmove b){
		enablelist.RemoveAt(enablelist.IndexOf(b));
		UnityVersionUtil.SetActiveRecursive(b.gameObject,false);
		disablelist.Add(b);
	}
	void OnDestroy(){
		if(instance!=null){
			instance=null;
		}
	}

}
