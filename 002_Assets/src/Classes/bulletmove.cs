/*
 * Moves a pooled bullet along its forward axis each frame and tests the segment just covered
 * against possible targets. On a hit, or after lifetime seconds, it returns to bulletpool or
 * NPCbulletpool, chosen by isplayerbullet. shot arms it: a target AI supplies the aim point
 * through CalcAimPos. Only player bullets that have no target keep the forward axis they were
 * spawned with.
 */
using UnityEngine;

public class bulletmove : MonoBehaviour {
	public AIController targetAI;
	public bool isplayerbullet;
	public float movespeed;
	public Vector3 endpos;
	public float lifetime=2f;
	public float hitdis=20f;
	Transform m_transform;
	int hurtdamage,penetrationVal,parentnum;
	float curtime,step;
	Vector3 lastpos,tempdir;

	void Awake(){
		m_transform=transform;
	}
	//isfri：己方NPC的子弹，和敌方子弹一样飞向endpos；玩家的子弹有目标时自瞄，没有时沿机头方向飞
	public void shot(int hurt,int pene,int parent,bool isfri){
		UnityVersionUtil.SetActiveRecursive(gameObject,true);
		hurtdamage=hurt;
		penetrationVal=pene;
		parentnum=parent;
		curtime=0;
		if(targetAI!=null){
			endpos=targetAI.CalcAimPos(m_transform.position,movespeed);
		}
		if(targetAI!=null||isfri||!isplayerbullet){
			m_transform.forward=endpos-m_transform.position;
		}
	}
	void Update(){
		step=movespeed*Time.deltaTime;
		lastpos=m_transform.position;
		m_transform.position=lastpos+m_transform.forward*step;
		curtime+=Time.deltaTime;
		if(checkhit()||curtime>lifetime){
			if(isplayerbullet){
				bulletpool.instance.RecycleBullet(this);
			}else{
				NPCbulletpool.instance.RecycleBullet(this);
			}
		}
	}
	//这一帧飞过的线段离目标够近就算击中
	bool near(Transform tra){
		tempdir=tra.position-lastpos;
		// Projects the target offset onto this frame's path, clamped to 0..step, and measures what
		// is left. With step 10 and a target 25 ahead and 5 aside, the nearest path point is 10
		// ahead, leaving about 15.8, which is under the default hitdis of 20.
		return (tempdir-m_transform.forward*Mathf.Clamp(Vector3.Dot(tempdir,m_transform.forward),0f,step)).magnitude<hitdis;
	}
	//己方子弹打敌人；敌方子弹打玩家和友军，混战时也打别的AI
	bool checkhit(){
		if(isplayerbullet||GlobalInf.isInternalInjury){
			foreach(AIController ai in AIPool.instance.AIList){
				// Player bullets can hit any live AI. In a free-for-all, enemy bullets skip AIs
				// whose TypeIndex equals the shooter's parentnum.
				if(!ai.isdie&&(isplayerbullet||ai.TypeIndex!=parentnum)&&near(ai.bodyself)){
					ai.GetDamage(hurtdamage,penetrationVal,parentnum);
					return true;
				}
			}
		}
		if(isplayerbullet){
			return false;
		}
		if(!plane_smothfollow.instance.isdied&&near(plane_smothfollow.instance.plane_body)){
			plane_smothfollow.instance.getdamage(hurtdamage,penetrationVal,parentnum,true);
			return true;
		}
		foreach(Fri_AIController fri in FriendPool.instance.friendlist){
			if(!fri.isdie&&near(fri.bodyself)){
				fri.GetDamage(hurtdamage,penetrationVal,parentnum);
				return true;
			}
		}
		return false;
	}
}
