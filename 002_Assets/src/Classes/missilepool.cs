/*
 * Two pools of missilemove objects. Taking a missile moves the oldest idle one from disablelist to
 * enablelist. When none is idle, it either reuses the oldest active missile (quality below level1)
 * or instantiates a copy of originalmissile parented under the pool. Recycling deactivates a
 * missile and puts it back on disablelist, so each missile handed out must be returned once. Each
 * pool publishes its first awakened instance through a static field. The NPC pool also
 * rate-limits: after a handout it returns null until intervaltime seconds have passed in Update.
 */
using UnityEngine;
using System.Collections.Generic;

public class missilepool : MonoBehaviour {
	public static missilepool instance;
	public List<missilemove> enablelist;
	public List<missilemove> disablelist;
	missilemove tempbullet;
	public missilemove originalmissile;
	// Use this for initialization

	void Awake(){
		if(instance==null){
			instance=this;
		}
	}
	public missilemove GetMissile(){
		if(disablelist.Count>0){
			tempbullet=disablelist[0];
			disablelist.RemoveAt(0);
			enablelist.Add(tempbullet);
			return tempbullet;
		}else{
			if(GlobalInf.CurrentQuality<SetQuality.level1){
				// Takes the oldest active missile and moves it to the end, so an in-flight missile
				// is reused; an empty enablelist makes this index throw.
				tempbullet = enablelist[0];
				enablelist.RemoveAt(0);
				enablelist.Add(tempbullet);
				return tempbullet;
			}else{
				tempbullet=(Instantiate(originalmissile.gameObject) as GameObject).GetComponent<missilemove>();
				enablelist.Add(tempbullet);
				tempbullet.transform.parent=transform;
				return tempbullet;
			}


		}

	}
	/// <summary>
	/// Runs the same steps as GetMissile.
	/// </summary>
	public missilemove GetMissileduo(){
		if(disablelist.Count>0){
			tempbullet=disablelist[0];
			disablelist.RemoveAt(0);
			enablelist.Add(tempbullet);
			return tempbullet;
		}else{
			if(GlobalInf.CurrentQuality<SetQuality.level1){
				tempbullet = enablelist[0];
				enablelist.RemoveAt(0);
				enablelist.Add(tempbullet);
				return tempbullet;
			}else{
				tempbullet=(Instantiate(originalmissile.gameObject) as GameObject).GetComponent<missilemove>();
				enablelist.Add(tempbullet);
				tempbullet.transform.parent=transform;
				return tempbullet;
			}


		}

	}
	public void RecycleMissile(missilemove b){
		// A missile that is not in enablelist gives IndexOf -1, and RemoveAt(-1) throws, so
		// recycling the same missile twice fails.
		enablelist.RemoveAt(enablelist.IndexOf(b));
		UnityVersionUtil.SetActiveRecursive(b.gameObject,false);
		disablelist.Add(b);
	}
	void OnDestroy(){
		// Any destroyed pool clears the static field, even one that never became the instance.
		if(instance!=null){
			instance=null;
		}
	}
}
[ExecuteInEditMode]
public class NPCmissilepool : MonoBehaviour {
	public static NPCmissilepool instance;
	public List<missilemove> enablelist;
	public List<missilemove> disablelist;
	missilemove tempbullet;
	public missilemove originalmissile;
	public bool haveshot = false;
	float timeofdelshot = 0;
	public float intervaltime = 0;
	// Use this for initialization

	void Awake(){
		if(instance==null){
			instance=this;
		}
	}

	void Start () {
	}

	// Update is called once per frame
	void Update () {
		if(haveshot){
			timeofdelshot+=Time.deltaTime;
			// Example: with intervaltime 0.5, haveshot clears on the first frame where the summed
			// deltaTime exceeds 0.5 seconds.
			if(timeofdelshot>intervaltime){
				haveshot=false;
				timeofdelshot=0;
			}
		}
	}
	public missilemove GetMissile(){
		// Every successful branch below sets haveshot, so at most one missile is handed out per
		// interval.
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
			if(GlobalInf.CurrentQuality<SetQuality.level1){
				tempbullet = enablelist[0];
				enablelist.RemoveAt(0);
				enablelist.Add(tempbullet);
				haveshot=true;
				return tempbullet;
			}else{
				tempbullet=(Instantiate(originalmissile.gameObject) as GameObject).GetComponent<missilemove>();
				enablelist.Add(tempbullet);
				haveshot=true;
				tempbullet.transform.parent=transform;
				return tempbullet;
			}


		}

	}

	public void RecycleMissile(missilemove b){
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
