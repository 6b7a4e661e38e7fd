/*
 * Drives the player plane's visible rig: each LateUpdate it eases its own transform toward the
 * flight controller's transform, swings the tail and wing flaps from joystick or tilt input, fires
 * pooled bullets and missiles, and adjusts camera field of view, speed smoke and jet flame length.
 * Damage comes in through getdamage (and crashcollision, which calls it). When a hit sets isdied,
 * LateUpdate switches to the death path of diedfun and diedmove, which plays pooled effects and
 * hides the body after 4 seconds until Reset_posrot restores it. init_plane assigns m_Transform
 * and the static instance that later code relies on. The isleftfire flag is shared by the gun and
 * both missile types, so their launch sides alternate together.
 */
using UnityEngine;
using System.Collections.Generic;
public class plane_smothfollow : MonoBehaviour {
	/// <summary>
	/// Set only by init_plane, and only when still null, so the first plane initialised keeps it.
	/// </summary>
	public static  plane_smothfollow  instance;
	public HealthController PlayerHealth;
	public bool isdied;
	public Transform target; /*player*/
	public Transform bodypoint;
	public Transform m_Transform;
	public Camera mainCam; /*far*/
	public Camera nearCam; /*near*/
	public CamMove cam_move;
	public float posDamping;
	public float rotationDamping;
	
	
	private Vector3  curpos;
	/// <summary>
	/// Scratch rotations filled by followmove each frame.
	/// </summary>
	private Quaternion start_ro,end_to;
	
	public Transform    plane_body;
	public Transform    leftblank;
	public Transform    rightblank;
	public Transform  leftempennage;
    public Transform  rightempennage;
	public float empennage_angle;
	/// <summary>
	/// Current eased pitch of both tail surfaces, recomputed every frame from the left surface's
	/// angle.
	/// </summary>
	private float empennage_curangle;
	public float flank_angle;
	private float flank_curangle_left;
	private float flank_curangle_right;
	
	public Transform left_fire,right_fire;
	public Transform left_missile,right_missile;
	public Transform left_jet,right_jet;
	public Transform youdaodan_point;
	
	public GameObject speedsmoke;
	
	public float machinespeed, guidemissilespeed;
	/// <summary>
	/// Polled every LateUpdate; the two missile flags fire once per true period because of the
	/// havemissileshot latches.
	/// </summary>
	public bool machinegunFlag, guidedmissileFlag,singlemissileFlag, accflag, decflag;
	public float fightdistance;
	/// <summary>
	/// Reused references to the last projectile taken from a pool.
	/// </summary>
	bulletmove curbullet;
	missilemove curmissile;
	public AIController curAI; //curenttarget
	public int bullet_hurtdamage;
	public int bullet_penetrationVal;
	public int missile_hurtdamage;
	public int missile_penetrationVal;
	public int missile_duo_hurt;
	public int missile_duo_pen;
	/// <summary>
	/// Targets for a guided volley: missileShotduo launches one missile per entry.
	/// </summary>
	public List<AIController> curAIList;
	public AIController missileCurAi; 
	public Effectobj lowhpsmoke,explosionobj;
	public Transform effectpoint;
	public float diedtime;
	
	public FightInfo fightinfo;
	/// <summary>
	/// Longest run of aircraft kills without dying; curconti is the current run and is cleared on
	/// death.
	/// </summary>
	public int  contikill;
	int curconti;
	/// <summary>
	/// Latches that stop a held missile flag from firing every frame; LateUpdate clears them when
	/// the flag drops.
	/// </summary>
	bool havemissileshot, havemissileshotduo;
	
	public GameObject speedeffect;
	
	/// <summary>
	/// Unity reads 32 per-layer distances from layerCullDistances, and an entry of 0 means that
	/// layer uses the camera's far clip plane.
	/// </summary>
	private float[] camculldistance=new float[32];
	private Vector3 nearpos=Vector3.zero;
	/// <summary>
	/// Boost position for the speed effect, 4.5 units along the camera's forward axis; nearpos is
	/// the camera origin.
	/// </summary>
	private Vector3 farpos=new Vector3(0f,0f,4.5f);
	
	/// <summary>
	/// Makes the death explosion replay only once per death.
	/// </summary>
	bool isexplo;
	/// <summary>
	/// Side of the next shot, shared by the gun and both missile kinds.
	/// </summary>
	bool isleftfire;
	Effectobj tempeffect;
	
	void Start () {
		// Snapping the body to bodypoint here means followmove does not start by easing in from
		// the model's default pose.
		target=PlaneMoveController.instance.transform;
		bodypoint=PlaneMoveController.instance.bodypoint;
		
		plane_body.localPosition=bodypoint.localPosition;
		plane_body.localRotation=bodypoint.localRotation;
		if (UnityVersionUtil.IsActive(speedsmoke))
		       UnityVersionUtil.SetActiveRecursive(speedsmoke,false);
		contikill=0;
		curconti=0;
	}
	
	public  void  set_speedeffect(GameObject  spobj)
	{
		speedeffect=spobj;
		// Parented to the main camera, so its localPosition offsets (nearpos, farpos) move it
		// along the camera's view.
		speedeffect.transform.parent=mainCam.transform;
		speedeffect.transform.localPosition=Vector3.zero;
		speedeffect.transform.localRotation=Quaternion.Euler(Vector3.zero);
	}
	
	public  void  set_speedpos()
	{
		// Snaps the effect back to the camera origin. getdamage calls it on death when there was
		// no crash.
		speedeffect.transform.localPosition=Vector3.zero;
		speedeffect.transform.localRotation=Quaternion.Euler(Vector3.zero);
	}
	
	
	public void init_plane()
	{
	    // Only layers 11 to 18 get limits; layer 16 is drawn to 5000 and layer 12 to 4000. Every
	    // other entry stays 0 and uses the far clip plane.
	    camculldistance[11]=3000;
		camculldistance[12]=4000;
		camculldistance[13]=3000;
		camculldistance[14]=3000;
		camculldistance[15]=3000;
		camculldistance[16]=5000;
		camculldistance[17]=3000;
		camculldistance[18]=3000;
		mainCam.layerCullDistances=camculldistance;
		m_Transform=this.transform;
		if(instance==null)
		{
			instance=this;
		}
		initObj();
		isdied=false;
		explosionobj=null;
		lowhpsmoke=null;
		// Clears all death state before the pools and minimap are told about plane_body.
		iscrash_collision=false;
		isexplo=false;
		AIPool.instance.initinfo(fightdistance,plane_body);
		minimapcontroller.instance.initinfo(plane_body);
		init_player(GlobalInf.CurPlayerAtt.curweapon,GlobalInf.CurPlayerAtt.curheal);
	}
	
	public  void  init_player(player_weapon curweapon,heal_att curheal)
	{
		//机枪伤害和穿甲， 炮弹伤害和穿甲， 炸弹伤害和穿甲
		PlayerHealth.set_heal(curheal);
		// On gamefirst, fixed values replace the weapon's stats, with guided missile damage and
		// penetration set to 0. The weapon UI is still built from curweapon.
		if(GlobalInf.gamefirst)
		{
			bullet_hurtdamage=40;
			bullet_penetrationVal=20;
			missile_hurtdamage=620;
		    missile_penetrationVal=20;
			missile_duo_hurt=0;
		    missile_duo_pen=0;
		}
		else
		{
			bullet_hurtdamage=curweapon.machgun;
			bullet_penetrationVal=curweapon.machgun_pen;
			missile_hurtdamage=curweapon.missile;
		    missile_penetrationVal=curweapon.missile_pen;
			missile_duo_hurt=curweapon.missile_duo;
		    missile_duo_pen=curweapon.missile_duo_pen;
		}
		UIController.instance.weaponUIcon.initinfo(curweapon);
	}
	
	public  void  Reset_posrot()
	{
		// Revives the plane. Effects are returned to their pools before the references are nulled
		// so the pooled objects are not lost.
		PlaneMoveController.instance.reset_pos();
		plane_body.localPosition=bodypoint.localPosition;
		plane_body.localRotation=bodypoint.localRotation;
		isdied=false;
		if(lowhpsmoke!=null)
		  EffectPool.instance.RecycleEffect(EFFECTTYPE.lowhpsmoke,lowhpsmoke);
		if(explosionobj!=null)
		  EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion,explosionobj);
		explosionobj=null;
		lowhpsmoke=null;
		iscrash_collision=false;
		isexplo=false;
		cam_move.reset();
		PlayerHealth.resetheal(); 
		UIController.instance.change_playerHP(PlayerHealth.CurrentHP,PlayerHealth.MaxHP);
		// diedfun may have hidden the body, so it is turned back on here.
		UnityVersionUtil.SetActiveRecursive(plane_body.gameObject,true);
		UIController.instance.shakeui.stopshake();
	}
	
	
	public planefightinfo GetPlayerFightinfo()
	{
		// planeindex -1 is the same index the player passes as shooter in every shot call.
		return new  planefightinfo()
		{
			 planeindex=-1,
		        selfinfo=fightinfo
		};
	}
	
	public void change_fightinfo(AI_TYPE diedtype)
	{
		// Only aircraft kills extend the streak. Bunkers, towers, bosses and small builds all
		// count as buildings. Other types change nothing.
		switch(diedtype)
		{
		case AI_TYPE.aiplane:
			fightinfo.killnum_plane++;
			curconti++;
			break;
		case AI_TYPE.aiship:
			fightinfo.killnum_ship++;
			break;
		case AI_TYPE.building:
			fightinfo.killnum_build++;
			break;
		case AI_TYPE.aibunker:
			fightinfo.killnum_build++;
			break;
		case AI_TYPE.aihgtw:
			fightinfo.killnum_build++;
			break;
		case AI_TYPE.aiboss:
			fightinfo.killnum_build++;
			break;
		    case AI_TYPE.smallbuild:
			fightinfo.killnum_build++;
			break;
		}
	}
	
	/// <summary>
	/// hurt and pene are damage and penetration, and parent is the attacker's index; -2 comes from
	/// crashcollision. Hits are ignored once dead or after game over.
	/// </summary>
	public void getdamage(int hurt,int pene,int parent,bool isbullet)
	{
		if(isdied||GlobalInf.gameover)
			return;
		// This branch sets isdied, so it is the death handling. It runs at most once per life
		// because of the early return above.
		if(PlayerHealth.getDamage(hurt, pene))
		{
			fightinfo.diednum++;
			AIPool.instance.check_fightinfo(AI_TYPE.aiplane,parent,-1);
			if(GlobalInf.gamemode==TASKMODE.level&&!GlobalInf.gamefirst)
			GameUIController.instance.enable_reliveui();
			// After a crash the camera is left to diedmove, which calls cam_move.diedmove.
			// Otherwise the camera is told of the death and the speed effect snaps back.
			if(!iscrash_collision)
			{
				cam_move.isdied=true;
			    set_speedpos();
			}
			isdied=true;
			diedtime=0;
			// Keeps the best streak before clearing the current one.
			if(curconti>contikill)
				contikill=curconti;
			curconti=0;
			if(explosionobj==null)
			{
				explosionobj=EffectPool.instance.GetEffectObj(EFFECTTYPE.diedexplosion);
				if(explosionobj!=null)
				{
					explosionobj.transform.parent=effectpoint;
					// A crash explosion is placed at crashpoint in world space, 10 units behind
					// the plane. Any other death puts it at effectpoint's origin.
					if(parent==-2)
					{
						explosionobj.transform.position=crashpoint;
					}
					else
						explosionobj.transform.localPosition=Vector3.zero;
					if (!UnityVersionUtil.IsActive(explosionobj.gameObject))
						UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject,true);
				}
			}
			AudioController.instance.stop(AudioType.Gun);
			AudioController.instance.play(AudioType.playerExplosion);
		}
        // The hit sound and HP update also run on the killing hit.
        if(isbullet)
		  AudioController.instance.play(AudioType.BulletHit); 
		else
		  AudioController.instance.play(AudioType.MissileHit); 
		UIController.instance.change_playerHP(PlayerHealth.CurrentHP,PlayerHealth.MaxHP,isbullet);
		
		// Low-HP smoke is fetched once and kept until diedfun or Reset_posrot returns it to the
		// pool.
		if(PlayerHealth.check_lowhp())
		{
			if(lowhpsmoke==null)
			{
				lowhpsmoke=EffectPool.instance.GetEffectObj(EFFECTTYPE.lowhpsmoke);
				if(lowhpsmoke!=null)
				{
			    lowhpsmoke.transform.parent=effectpoint;
					lowhpsmoke.transform.localPosition=Vector3.zero;
					if (!UnityVersionUtil.IsActive(lowhpsmoke.gameObject))
						UnityVersionUtil.SetActiveRecursive(lowhpsmoke.gameObject,true);
				}
			}
		}
	}
	
	

	public void diedfun()
	{
		// diedtime is reset in getdamage. For example, the explosion replays in diedmove when
		// diedtime passes 3 s, and effects are recycled and the body hidden when it passes 4 s.
		// The reset to 0 repeats this every 4 s, but after the first time it only hides the body
		// again.
		diedtime += Time.deltaTime;
		if(diedtime>4f)
		{
			diedtime=0f;
			if(lowhpsmoke!=null)
			{
				EffectPool.instance.RecycleEffect(EFFECTTYPE.lowhpsmoke,lowhpsmoke);
			}
			if(explosionobj!=null)
			{
				EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion,explosionobj);
			}
			
			lowhpsmoke=null;
			explosionobj=null;
			
			UnityVersionUtil.SetActiveRecursive(plane_body.gameObject,false);
		}
	}
	
	public void diedmove()
	{
		if(iscrash_collision)
		{
			cam_move.diedmove();
			return;
		} 
		// Without a crash the body keeps flying at the controller's speed and slowly noses toward
		// an 85° downward pitch.
		plane_body.transform.Translate(0f, 0f, Time.deltaTime * PlaneMoveController.instance.speed);
		plane_body.rotation=Quaternion.Lerp(plane_body.rotation,Quaternion.Euler(85f,0f,0f),Time.deltaTime*0.2f);
		// Turning the effect off and then on restarts it.
		if(diedtime>3&&!isexplo)
		{
			isexplo=true;
			if(explosionobj!=null)
			{
				UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject,false);
				UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject,true);
			}
		}
	}
	
	public float GetHPpercent()
	{
		// Float division, so a MaxHP of 0 gives NaN or infinity rather than an exception.
		return  (float)PlayerHealth.CurrentHP/(float)PlayerHealth.MaxHP;
	}
	
	void OnDestroy()
	{
		if(instance!=null)
		{  instance=null; }
	}
	
	public void initObj()
	{
		// Hides both muzzle flashes.
		UnityVersionUtil.SetActiveRecursive(left_fire.gameObject,false);
		UnityVersionUtil.SetActiveRecursive(right_fire.gameObject,false);
	}
	
	void LateUpdate () {
		if(isdied)
		{
		    diedfun();
		    diedmove();
			return;
		}
		if(GlobalInf.gameover)
			return;
		followmove();
		rotate_empennage_android();
		rotate_flank_android();
		// While groundtrigger.triggered is set, aiming, firing and jet effects are skipped, but
		// the boost block below still runs.
		if(!groundtrigger.triggered)
		{
			// The aim mark is shown only when the camera is behind m_Transform (negative local z).
			// It marks the screen point 180 units ahead of the body.
			if(m_Transform.InverseTransformPoint(mainCam.transform.position).z<0)
			   UIController.instance.SetPlayerAim(mainCam.WorldToScreenPoint(plane_body.position+plane_body.forward*180f),true);
			else
			    UIController.instance.SetPlayerAim(Vector3.zero,false);
		    // J is a keyboard alternative. machineBullet runs every frame while firing, so one
		    // bullet leaves per frame with sides alternating.
		    if(machinegunFlag||Input.GetKey(KeyCode.J))
		    {
				if(!UnityVersionUtil.IsActive(left_fire.gameObject))
				{
					UnityVersionUtil.SetActiveRecursive(left_fire.gameObject,true);
					UnityVersionUtil.SetActiveRecursive(right_fire.gameObject,true);
				}
		    	machineBullet();
		    }
			else
			{
				AudioController.instance.stop(AudioType.Gun);
				if(UnityVersionUtil.IsActive(left_fire.gameObject))
				{
					UnityVersionUtil.SetActiveRecursive(left_fire.gameObject,false);
					UnityVersionUtil.SetActiveRecursive(right_fire.gameObject,false);
				}
			}
		    // Clearing the latch when the flag drops allows the next volley.
		    if(guidedmissileFlag)
		    {
		    	missileShotduo();
		    }
			else
			{
				havemissileshotduo=false;
			}
		    if(singlemissileFlag)
		    {
		    	singleMissileShot();
		    }
			else
			{
				havemissileshot=false;
			}
			
		    // The jet flame stretches toward a z-scale of 1.3 when boosting or above speed 120.
		    // Speed smoke needs an altitude above 500 and the ishavespeedsmoke option.
		    if(accflag||Input.GetKey(KeyCode.Z)||PlaneMoveController.instance.speed>120f)
		    {
				if(m_Transform.position.y>500&&GlobalInf.ishavespeedsmoke)
				{
					if (!UnityVersionUtil.IsActive(speedsmoke))
						UnityVersionUtil.SetActiveRecursive(speedsmoke,true);
				}
				else
				if (UnityVersionUtil.IsActive(speedsmoke))
						UnityVersionUtil.SetActiveRecursive(speedsmoke,false);
				// Jet scaling is skipped at the lowest quality level.
				if(GlobalInf.CurrentQuality>SetQuality.level1)
				{
				    left_jet.localScale=new Vector3 (1f,1f,Mathf.Lerp(left_jet.localScale.z,1.3f,Time.deltaTime));
					if(right_jet!=null)
				    right_jet.localScale=new Vector3 (1f,1f,Mathf.Lerp(left_jet.localScale.z,1.3f,Time.deltaTime));
				}
		    }
		    else
		    {
				if (UnityVersionUtil.IsActive(speedsmoke))
						UnityVersionUtil.SetActiveRecursive(speedsmoke,false);
				if(GlobalInf.CurrentQuality>SetQuality.level1)
				{
				    left_jet.localScale=new Vector3 (1f,1f,Mathf.Lerp(left_jet.localScale.z,1f,Time.deltaTime));
					if(right_jet!=null)
				    right_jet.localScale=new Vector3 (1f,1f,Mathf.Lerp(left_jet.localScale.z,1f,Time.deltaTime));
				}
		    }
		}
		//快速加油冲刺
		if(accflag||Input.GetKey(KeyCode.Z))
		{
			// The speed effect slides out to farpos only above altitude 200 and speed 140.
			// Otherwise it slides back to the camera origin.
			if(speedeffect!=null)
			{
				if(m_Transform.position.y>200f&&PlaneMoveController.instance.speed>140f)
			      speedeffect.transform.localPosition=Vector3.Lerp(speedeffect.transform.localPosition,farpos,Time.deltaTime*1f);
				else
				 speedeffect.transform.localPosition=Vector3.Lerp(speedeffect.transform.localPosition,nearpos,Time.deltaTime*1f);
			}
			if(PlaneMoveController.instance.speed>140f)
			   AudioController.instance.setpitch_acc();
			// Field of view widens toward 75 while boosting and relaxes toward 60 at half that
			// rate. nearCam copies it so both cameras keep the same projection.
			mainCam.fieldOfView=Mathf.Lerp(mainCam.fieldOfView,75f,0.4f*Time.deltaTime);
		    nearCam.fieldOfView=mainCam.fieldOfView;
		}
		else 
		{
			if(speedeffect!=null)
		        speedeffect.transform.localPosition=Vector3.Lerp(speedeffect.transform.localPosition,nearpos,Time.deltaTime*1f);
			
			mainCam.fieldOfView=Mathf.Lerp(mainCam.fieldOfView,60f,0.2f*Time.deltaTime);
		    nearCam.fieldOfView=mainCam.fieldOfView;
			
			if(PlaneMoveController.instance.speed>140f)
			   AudioController.instance.setpitch_dec();
		}
	}
	/// <summary>
	/// Fires one bullet from the current side, 15 units ahead of that muzzle. If the pool is empty
	/// it returns without switching sides.
	/// </summary>
	public void  machineBullet(){
		if(isleftfire)
		{
		curbullet=bulletpool.instance.GetplayerBullet();
		if(curbullet==null)
		{ return ;}
		AudioController.instance.play(AudioType.Gun);
		curbullet.transform.position=left_fire.position +left_fire.forward * 15;
		curbullet.transform.rotation=left_fire.rotation;
		curbullet.targetAI=curAI;
			curbullet.isplayerbullet=true;
		curbullet.movespeed=machinespeed;
		// -1 is the player's shooter index.
		curbullet.shot(bullet_hurtdamage,bullet_penetrationVal,-1,false);
			UIController.instance.showbulletnum(1);
		isleftfire=false;
		}
		else
		{
		curbullet=bulletpool.instance.GetplayerBullet();
		if(curbullet==null)
		{ return ;}
		AudioController.instance.play(AudioType.Gun);
		curbullet.transform.position=right_fire.position +right_fire.forward * 15;
		curbullet.transform.rotation=right_fire.rotation;
		curbullet.targetAI=curAI;
			curbullet.isplayerbullet=true;
		curbullet.movespeed=machinespeed;
		curbullet.shot(bullet_hurtdamage,bullet_penetrationVal,-1,false);
			 UIController.instance.showbulletnum(1);
		isleftfire=true;
		}
	} 
	
	/// <summary>
	/// With targets, it launches one missile per entry in curAIList. With none, it launches a
	/// single untargeted missile from the alternating side. The whole volley stops at the first
	/// missing missile, so later targets get none.
	/// </summary>
	public void  missileShotduo()
	{
		if(havemissileshotduo)
			return;
		havemissileshotduo=true;
		if(curAIList.Count>0)
		{
			for(int i=0;i<curAIList.Count;i++)
			{
				// Targets at local x <= 0 (left, or dead ahead) launch from the left rail; the
				// rest launch from the right.
				if(m_Transform.InverseTransformPoint(curAIList[i].m_transform.position).x<=0)
				{
					// No missile is taken from the pool once the weapon UI's cur_missile count
					// reaches 0.
					if(UIController.instance.weaponUIcon.cur_missile>0)
						curmissile=missilepool.instance.GetMissileduo();
					else
						curmissile=null;
					if(curmissile==null)
					{ return ;}
					AudioController.instance.play(AudioType.Missile);
					curmissile.transform.position=left_missile.position;
					curmissile.transform.rotation=left_missile.rotation;
					curmissile.targetAI=curAIList[i];
					curmissile.isplayerbullet=true;
					curmissile.movespeed=guidemissilespeed;
					curmissile.shot(missile_duo_hurt,missile_duo_pen,-1,PlaneMoveController.instance.speed);
			        UIController.instance.showbulletnum(2);
				}
				else
				{
					if(UIController.instance.weaponUIcon.cur_missile>0)
						curmissile=missilepool.instance.GetMissileduo();
					else
						curmissile=null;
					if(curmissile==null)
					{ return ;}
					AudioController.instance.play(AudioType.Missile);
					curmissile.transform.position=right_missile.position;
					curmissile.transform.rotation=right_missile.rotation;
					curmissile.targetAI=curAIList[i];
					curmissile.isplayerbullet=true;
					curmissile.movespeed=guidemissilespeed;
					curmissile.shot(missile_duo_hurt,missile_duo_pen,-1,PlaneMoveController.instance.speed);
			        UIController.instance.showbulletnum(2);
				}
			} 
		}
		else
		{//randomMissileShot  missile_duo_hurt,missile_duo_pen
			if(isleftfire)
			{
				if(UIController.instance.weaponUIcon.cur_missile>0)
					curmissile=missilepool.instance.GetMissileduo();
				else
					curmissile=null;
				if(curmissile==null)
				{ return ;}
				AudioController.instance.play(AudioType.Missile);
				curmissile.transform.position=left_missile.position;
				curmissile.transform.rotation=left_missile.rotation;
				curmissile.targetAI=null;
				curmissile.isplayerbullet=true;
				curmissile.movespeed=guidemissilespeed;
				curmissile.shot(missile_duo_hurt,missile_duo_pen,-1,PlaneMoveController.instance.speed);
			    UIController.instance.showbulletnum(2);
				isleftfire=false;
			}
			else
			{
				if(UIController.instance.weaponUIcon.cur_missile>0)
					curmissile=missilepool.instance.GetMissileduo();
				else
					curmissile=null;
				if(curmissile==null)
				{ return ;}
				AudioController.instance.play(AudioType.Missile);
				curmissile.transform.position=right_missile.position;
				curmissile.transform.rotation=right_missile.rotation;
				curmissile.targetAI=null;
				curmissile.isplayerbullet=true;
				curmissile.movespeed=guidemissilespeed;
				curmissile.shot(missile_duo_hurt,missile_duo_pen,-1,PlaneMoveController.instance.speed);
			    UIController.instance.showbulletnum(2);
				isleftfire=true;
			}
		}
	}
	
	/// <summary>
	/// Fires one missile at missileCurAi per press. Unlike missileShotduo, it does not check
	/// cur_missile.
	/// </summary>
	public void  singleMissileShot(){
		if(havemissileshot)
			return;
		havemissileshot=true;
		// The latch is set before the pool fetch, so a press with an empty pool fires nothing
		// until the flag is released.
		curmissile=missilepool.instance.GetMissile();
		if(curmissile!=null){
							AudioController.instance.play(AudioType.Missile);
							if(isleftfire)
							{
								curmissile.transform.position=left_missile.position;
								curmissile.transform.rotation=left_missile.rotation;
								curmissile.targetAI=missileCurAi;
								curmissile.isplayerbullet=true;
								curmissile.movespeed=guidemissilespeed;
								curmissile.shot(missile_hurtdamage,missile_penetrationVal,-1,PlaneMoveController.instance.speed);
								isleftfire=false;
							}
							else
							{
								curmissile.transform.position=right_missile.position;
								curmissile.transform.rotation=right_missile.rotation;
								curmissile.targetAI=missileCurAi;
								curmissile.isplayerbullet=true;
								curmissile.movespeed=guidemissilespeed;
								curmissile.shot(missile_hurtdamage,missile_penetrationVal,-1,PlaneMoveController.instance.speed);
								isleftfire=true;
							}
							UIController.instance.showbulletnum(3);
						}
	}
	
	/// <summary>
	/// Plays the effect at youdaodan_point, then releases every missile registered in
	/// curMissileAimlist by clearing its target and ishaveaim, and empties the list.
	/// </summary>
	public  void  youdaodanfire()
	{
		tempeffect=EffectPool.instance.GetEffectObj(EFFECTTYPE.youdaodan);
		if(tempeffect!=null)
		{
		    tempeffect.transform.parent=youdaodan_point;
		    tempeffect.transform.localPosition=Vector3.zero;
		    tempeffect.transform.localRotation=Quaternion.identity;
		    tempeffect.showeffect();
			UIController.instance.showbulletnum(4);
		}
		for(int i=0;i<curMissileAimlist.Count;i++)
        {
			curMissileAimlist[i].targetTra=null;
			curMissileAimlist[i].ishaveaim=false;
		}
		curMissileAimlist.Clear();
	}
	
	/// <summary>
	/// Missiles registered through addaimMissile and released by decaimMissile or youdaodanfire.
	/// </summary>
	public   List<missilemove>  curMissileAimlist=new List<missilemove>();
	public  void  addaimMissile(missilemove mis)
	{
		curMissileAimlist.Add(mis);
	}
	public  void  decaimMissile(missilemove mis)
	{
		// mis must be in the list. Otherwise IndexOf returns -1 and RemoveAt throws
		// ArgumentOutOfRangeException.
		curMissileAimlist.RemoveAt(curMissileAimlist.IndexOf(mis));
		mis.ishaveaim=false;
		// The UI aim warning is turned off only when the last missile is removed.
		if(curMissileAimlist.Count==0)
		   UIController.instance.planeisaim(false);
	}
	
	/// <summary>
	/// This is frame-rate-based smoothing. For example, posDamping 5 at 60 fps gives t ≈ 0.083,
	/// closing about 8% of the gap each frame. Lerp clamps t at 1, so large steps snap.
	/// </summary>
	public  void   followmove()
	{
		if(target==null)
			return;
		start_ro=m_Transform.rotation;
		end_to=target.rotation;
		
		curpos=Vector3.Lerp(m_Transform.position ,target.position ,Time.deltaTime * posDamping);
		m_Transform.position=curpos;
        m_Transform.rotation = Quaternion.Lerp (start_ro, end_to , Time.deltaTime * rotationDamping);
		// The body eases separately toward bodypoint's local pose inside the smoothed parent.
		plane_body.localPosition=Vector3.Lerp(plane_body.localPosition ,bodypoint.localPosition ,Time.deltaTime * posDamping);
        plane_body.localRotation = Quaternion.Lerp (plane_body.localRotation, bodypoint.localRotation, Time.deltaTime * rotationDamping);
	}
	/// <summary>
	/// Keyboard version using the Vertical axis with a 0.5 dead zone. LateUpdate calls the android
	/// variant instead.
	/// </summary>
	public void rotate_empennage()
	{
		if(leftempennage==null)
			return;
		if(Mathf.Abs(Input.GetAxis( "Vertical"))>=0.5f)
		{
			// LerpAngle takes the short way around 360°. For example, a current angle of 350 (-10)
			// eased toward -15 moves through 345 instead of spinning backward.
			empennage_curangle=Mathf.LerpAngle(leftempennage.localEulerAngles.x,-Input.GetAxis( "Vertical") * empennage_angle,Time.deltaTime*4);
			leftempennage.localRotation=Quaternion.Euler(empennage_curangle,0f,0f);
			rightempennage.localRotation=Quaternion.Euler(empennage_curangle,0f,0f);
		}
		else
		{
			empennage_curangle=Mathf.LerpAngle(leftempennage.localEulerAngles.x,0f,Time.deltaTime*2);
			leftempennage.localRotation=Quaternion.Euler(empennage_curangle,0f,0f);
			rightempennage.localRotation=Quaternion.Euler(empennage_curangle,0f,0f);
		}
	}
	
	public void rotate_empennage_android()
	{
		if(leftempennage==null)
			return;
		// Button mode reads joystickAxis.y, and tilt mode reads gravityAxis.x. Both use a 0.1 dead
		// zone and return to 0 at half the deflection rate.
		if(GlobalInf.PlaneCtrlType==PLANECTRLTYPE.BUTTON)
		{
		     if(Mathf.Abs(Joystick.joystickAxis.y)>=0.1f)
		     {
			empennage_curangle=Mathf.LerpAngle(leftempennage.localEulerAngles.x,- Joystick.joystickAxis.y * empennage_angle,Time.deltaTime*4);
		     }
		     else
		     {
			empennage_curangle=Mathf.LerpAngle(leftempennage.localEulerAngles.x,0f,Time.deltaTime*2);
		     }
		}
		else
		{
			if(Mathf.Abs(Joystick.gravityAxis.x)>=0.1f)
			{
			  empennage_curangle=Mathf.LerpAngle(leftempennage.localEulerAngles.x,-Joystick.gravityAxis.x * empennage_angle,Time.deltaTime*4);
			}
			else
			{
			  empennage_curangle=Mathf.LerpAngle(leftempennage.localEulerAngles.x,0f,Time.deltaTime*2);
			}
		}
		leftempennage.localRotation=Quaternion.Euler(empennage_curangle,0f,0f);
	    rightempennage.localRotation=Quaternion.Euler(empennage_curangle,0f,0f);
	}
	/// <summary>
	/// The left and right flaps deflect with opposite signs; y and z are kept so only pitch
	/// changes.
	/// </summary>
	public void rotate_flank()
	{
		if(leftblank==null)
			return;
		if(Mathf.Abs(Input.GetAxis( "Horizontal"))>=0.5f)
		{
			flank_curangle_left=Mathf.LerpAngle(leftblank.localEulerAngles.x,-Input.GetAxis( "Horizontal") * flank_angle,Time.deltaTime*4);  
					if(rightblank!=null)
			            flank_curangle_right=Mathf.LerpAngle(rightblank.localEulerAngles.x,Input.GetAxis( "Horizontal") * flank_angle,Time.deltaTime*4);  
		}
		else
		{
			flank_curangle_left=Mathf.LerpAngle(leftblank.localEulerAngles.x,0f,Time.deltaTime*2);  
					if(rightblank!=null)
			            flank_curangle_right=Mathf.LerpAngle(rightblank.localEulerAngles.x,0f,Time.deltaTime*2);  
		}
		leftblank.localRotation=Quaternion.Euler(flank_curangle_left,leftblank.localEulerAngles.y,leftblank.localEulerAngles.z);
		if(rightblank!=null)
		 rightblank.localRotation=Quaternion.Euler(flank_curangle_right,rightblank.localEulerAngles.y,rightblank.localEulerAngles.z);
	}
	
	/// <summary>
	/// The android variant used by LateUpdate. rightblank is optional, and the left flap still
	/// moves without it.
	/// </summary>
	public void rotate_flank_android()
	{
		if(leftblank==null)
			return;
		if(GlobalInf.PlaneCtrlType==PLANECTRLTYPE.BUTTON)
		{
		     // Button mode reads the stick's x axis.
		     if(Mathf.Abs(Joystick.joystickAxis.x)>=0.1f)
		     {
				flank_curangle_left=Mathf.LerpAngle(leftblank.localEulerAngles.x,-Joystick.joystickAxis.x * flank_angle,Time.deltaTime*4);  
				if(rightblank!=null)
					 flank_curangle_right=Mathf.LerpAngle(rightblank.localEulerAngles.x,Joystick.joystickAxis.x * flank_angle,Time.deltaTime*4);   
			 }
		     else
		     {
				flank_curangle_left=Mathf.LerpAngle(leftblank.localEulerAngles.x,0f,Time.deltaTime*2);  
				if(rightblank!=null)
			            flank_curangle_right=Mathf.LerpAngle(rightblank.localEulerAngles.x,0f,Time.deltaTime*2); 
		     }
		}
		else
		{
			// Tilt mode reads gravityAxis.y.
			if(Mathf.Abs(Joystick.gravityAxis.y)>=0.1f)
			{
		        flank_curangle_left=Mathf.LerpAngle(leftblank.localEulerAngles.x,-Joystick.gravityAxis.y * flank_angle,Time.deltaTime*4);  
				if(rightblank!=null)
			       flank_curangle_right=Mathf.LerpAngle(rightblank.localEulerAngles.x,Joystick.gravityAxis.y * flank_angle,Time.deltaTime*4);   
			}
			else
			{
		        flank_curangle_left=Mathf.LerpAngle(leftblank.localEulerAngles.x,0f,Time.deltaTime*2);  
				if(rightblank!=null)
			        flank_curangle_right=Mathf.LerpAngle(rightblank.localEulerAngles.x,0f,Time.deltaTime*2); 
			}
		}
		leftblank.localRotation=Quaternion.Euler(flank_curangle_left,leftblank.localEulerAngles.y,leftblank.localEulerAngles.z);
		if(rightblank!=null)
		   rightblank.localRotation=Quaternion.Euler(flank_curangle_right,rightblank.localEulerAngles.y,rightblank.localEulerAngles.z);
	}
	
	/// <summary>
	/// Outputs of playerAim; a, b, c, d and r below are its scratch values.
	/// </summary>
	public bool isaim;
	public Vector3  aimpos;
	Vector3  targetDir;
	float angle;
	float   playerspeed,distence;
	float   a=0,b=0,c=0,d=0,r=0;
	
	/// <summary>
	/// Looks for a point on the body's forward line that a shot from bulletpos at bulletspeed can
	/// reach. a comes from the speed ratio, b from the distance and angle, and c is the squared
	/// distance. The MyMath result d must be finite and at least 0, and r must be at least 0, or
	/// the body's own position is returned.
	/// </summary>
	public Vector3  playerAim(Vector3  bulletpos,float  bulletspeed)
	{
		playerspeed=PlaneMoveController.instance.speed;
		aimpos=Vector3.zero;
		// Below speed 1 the speed ratio is skipped, and the shot aims at the body itself.
		if(playerspeed<1)
		{
			isaim=true;
			aimpos=plane_body.position;
		}
		else
		{
		targetDir=bulletpos-plane_body.position;
		angle=Vector3.Angle(targetDir,plane_body.forward);
		distence=targetDir.magnitude;
		a=MyMath.GetPom(bulletspeed/playerspeed,2);
		b=MyMath.GetRad(distence,angle);
		c=distence*distence;
		d=MyMath.GetDelta(a,b,c);
		isaim=d>=0&&!float.IsNaN(d)&&!float.IsInfinity(d);
		
		if(isaim)
		{
		   r=MyMath.GetSqrtOfMath(a,b,d);
			// A negative r still sets aimpos, but the check below then replaces it.
			if(r<0f)
				isaim=false;
		   aimpos=plane_body.position+plane_body.forward*r;
		}
		}
		// Also falls back when the computed point is exactly the world origin.
		if(aimpos==Vector3.zero||!isaim)
		{
			aimpos=plane_body.position;
		}
		return aimpos;
	}    
	
	/// <summary>
	/// Set by crashcollision and cleared by init_plane and Reset_posrot. While set, the body no
	/// longer glides down after death and the camera runs diedmove.
	/// </summary>
	bool iscrash_collision;
	Vector3  crashpoint;
	public void crashcollision()
	{
		// crashpoint is 10 units behind the plane; getdamage places the explosion there when
		// parent is -2.
		crashpoint=m_Transform.position-m_Transform.forward*10f;
		iscrash_collision=true;
		// Passes the full MaxHP as damage and ArmorVal as penetration.
		getdamage(PlayerHealth.MaxHP,PlayerHealth.ArmorVal,-2,false);
	}
	 
	
	/// <summary>
	/// Returns a point 1000 units ahead along the level heading, 100 to the left and 400 up. If
	/// forward points straight up or down, dir becomes zero and only the side and up offsets
	/// remain.
	/// </summary>
	public Vector3   GetForwardpos()
	{
		Vector3  dir=m_Transform.forward;
		dir.y=0;
		dir.Normalize();
		return  (m_Transform.position+dir*1000)-m_Transform.right*100+Vector3.up*400f;
	}
}
