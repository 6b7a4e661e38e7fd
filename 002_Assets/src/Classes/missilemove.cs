/*
 * Pooled homing missile. shot stores damage, starts at the launcher's speed and accelerates toward
 * movespeed, and registers itself with its target: an enemy AI, a friendly AI, or the player (who
 * is also flagged through UIController.planeisaim). Each frame it Slerps toward the target and
 * hits once the distance falls within hitdis plus one frame's travel. A missile with no aim flies
 * straight. On a hit or after lifetime seconds it unregisters and returns to missilepool or
 * NPCmissilepool.
 */
using UnityEngine;

public class missilemove : MonoBehaviour {
	public AIController targetAI;
	public Fri_AIController targetai_fri;
	public Transform targetTra;
	public bool isplayerbullet;
	public bool ishaveaim;
	public float movespeed=400f;
	public float accspeed=100f;
	public float rotatespeed=5f;
	public float lifetime=10f;
	public float hitdis=20f;
	public Transform m_transform;
	int hurtdamage,penetrationVal,parentnum;
	float curspeed,curtime;
	AIController aimAI;
	Fri_AIController aimfri;
	Transform aimtra;

	void Awake(){
		m_transform=transform;
	}
	//speed：发射者当前的速度，导弹从这个速度加速到movespeed
	public void shot(int hurt,int pene,int parent,float speed){
		UnityVersionUtil.SetActiveRecursive(gameObject,true);
		// A reused missile may still be listed by its previous target, so it leaves that list
		// before a new target is set.
		if(ishaveaim){
			loseaim();
		}
		hurtdamage=hurt;
		penetrationVal=pene;
		parentnum=parent;
		curspeed=speed;
		curtime=0;
		aimAI=targetAI;
		aimfri=null;
		aimtra=null;
		if(targetAI!=null){
			aimtra=targetAI.bodyself;
			targetAI.addmissile(this);
			targetAI.ismissileaim=true;
		}else if(targetai_fri!=null){
			aimfri=targetai_fri;
			aimtra=aimfri.bodyself;
			aimfri.addmissile(this);
			aimfri.ismissileaim=true;
		}else if(!isplayerbullet&&targetTra!=null){
			//锁定玩家
			aimtra=targetTra;
			plane_smothfollow.instance.addaimMissile(this);
			UIController.instance.planeisaim(true);
		}
		ishaveaim=aimtra!=null;
	}
	void Update(){
		curtime+=Time.deltaTime;
		if(curspeed<movespeed){
			curspeed+=accspeed*Time.deltaTime;
		}
		//被诱导弹骗开后ishaveaim为false，直线飞到时间结束
		if(ishaveaim){
			// Adding one frame's travel keeps a fast missile from passing through the target
			// between frames. At speed 400 and 0.02 s per frame, the radius becomes 20 + 8 = 28.
			if(Vector3.Distance(m_transform.position,aimtra.position)<hitdis+curspeed*Time.deltaTime){
				if(aimAI!=null){
					aimAI.GetDamage(hurtdamage,penetrationVal,parentnum,false);
				}else if(aimfri!=null){
					aimfri.GetDamage(hurtdamage,penetrationVal,parentnum);
				}else{
					plane_smothfollow.instance.getdamage(hurtdamage,penetrationVal,parentnum,false);
				}
				recycle();
				return;
			}
			m_transform.rotation=Quaternion.Slerp(m_transform.rotation,Quaternion.LookRotation(aimtra.position-m_transform.position),Time.deltaTime*rotatespeed);
		}
		m_transform.Translate(0f,0f,curspeed*Time.deltaTime);
		if(curtime>lifetime){
			recycle();
		}
	}
	void recycle(){
		if(ishaveaim){
			loseaim();
		}
		if(isplayerbullet){
			missilepool.instance.RecycleMissile(this);
		}else{
			NPCmissilepool.instance.RecycleMissile(this);
		}
	}
	void loseaim(){
		if(aimAI!=null){
			aimAI.decaimMissile(this);
		}else if(aimfri!=null){
			aimfri.decaimMissile(this);
		}else{
			plane_smothfollow.instance.decaimMissile(this);
		}
	}
}
