/*
 * Flies an enemy aircraft each frame through a small state machine. Update handles death first,
 * then the takeoff run, then keeps a target: it looks for one at once when there is none and again
 * every 30 seconds. Next it runs the handler for CurAIState, which chooses curTargetPos and the
 * speed, and movetotarget then moves and steers toward that point. The handlers switch among
 * patrol, flyto, fight, avoid and guide, and share the flags isavoid and isguide, so a goal point
 * is computed once and held until a condition clears it. init_plane caches scene references once,
 * and init_info loads weapon, speed and health for each spawn; Reset_AI and take_off run both in
 * that order.
 */
using UnityEngine;

/// <summary>
/// Update runs exactly one handler per frame, chosen by the current value.
/// </summary>
public enum AIPLANESTATE
{
	patrol,	//巡逻
	flyto,	//飞往战场中心
	fight,	//接敌
	avoid,	//回避
	guide,	//护送
}

public class AI_plane : AIController {
	public AIPLANESTATE CurAIState;
	public Vector3 curTargetPos;

	/// <summary>
	/// Speed change per second, used to speed up in avoidstate and to slow back down in fightstate.
	/// </summary>
	private float accspeed = 20f;//加速度
	public float maxangleZ = 45f;
	/// <summary>
	/// Set per spawn to an integer from 160 to 179, since integer Random.Range excludes its upper
	/// bound; avoidstate accelerates up to it.
	/// </summary>
	private float maxspeed;//最大速度
	/// <summary>
	/// Fight speed that fightstate slows back to after an avoid burst.
	/// </summary>
	private float normalspeed;//巡航速度

	public Transform leftfire;
	public 	Transform rightfire;

	private float machineshotspeed = 900f;//机枪弹出膛速度
	public int bullet_hurtdamage;
	public int bullet_penetrationVal;
	/// <summary>
	/// Shots per aiming window; bulletnum returns to 0 when the target leaves the 10-degree firing
	/// cone.
	/// </summary>
	private int bullet_limit = 10;//机枪连射数量

	public int missile_hurtdamage;
	public int missile_penetrationVal;
	
	public Transform youdaodan_point;

	public Vector3 tempdir;//临时方向
	public float curangleZ;

	public Vector3 patrolpoint;//巡逻点
	public float patroldis;//巡逻距离

	private Vector3 tempcalpos;
	private Vector3 tempcaldir;
	/// <summary>
	/// Kept between calls so that each new patrol point is rotated a further 45 to 99 degrees
	/// around patrolpoint.
	/// </summary>
	private int calangle;
	
	private bulletmove curbullet;
	private missilemove curmissile;

	private bool isexplo = false;//爆炸状态
	private bool ishaveyoudaodan = false;//是否发射了诱导弹
	private float timeofyoudao = 0f;//诱导弹CD时间

	public bool havemiss = false;

	private Effectobj tempeffect;

	public Vector3 playeraim;
	private bool isleftshot;
	private bool haveshotmissile;
	private int bulletnum;//当前子弹数量

	/// <summary>
	/// False means avoidstate must compute a fresh escape point; every switch into avoid clears it.
	/// </summary>
	private bool isavoid = false;
	private bool repatrol = false;
	private Vector3 inversepos;

	/// <summary>
	/// True while a guide waypoint is in use; guidestate clears it to request a new one.
	/// </summary>
	private bool isguide = false;
	private Vector3 dirforward;

	public float rotatediss;//转动速度

	//起飞状体
	private float curspeed;//当前速度
	public bool istakeoff = false;//是否处于起飞状态
	public float up;//当前上升的速度

	/// <summary>
	/// Result of scaleupdate, never below 1.
	/// </summary>
	private float scale_ratio;//缩放比率
	private float dis;//对摄像机的距离
	public bool ishavescale;//是否启动规模化

	
	private void Start()
	{
		init_plane();
	}
	
	/// <summary>
	/// 初始化数据
	/// </summary>
	public void init_plane()
	{
		// Runs only once per object, so Reset_AI on a respawn keeps the cached references.
		if (isinit) {
			return;
		}
		m_transform = transform;
		//初始化巡逻点
		patrolpoint  = m_transform.position;
		playertra = plane_smothfollow.instance.plane_body;
		playerbulletspeed = plane_smothfollow.instance.machinespeed;
		
		curTargetPos = patrolpoint;

		maincam = plane_smothfollow.instance.mainCam;

		bodyself.localRotation = Quaternion.Euler(0f,0f,0f);
		
		isexplo = false;

		effectpoint = bodyself;//弹坑效果

		lowhpsmoke = null;
		explosionobj = null;//爆炸效果

		isinit = true;
	}
	
	/// <summary>
	/// 初始化属性
	/// </summary>
	/// <param name="curatt">Curatt.</param>
	public void init_info(Attribute curatt)
	{
		//重置死亡标志
		isdie = false;
		//战机的AI形式
		CurAIState = AIPLANESTATE.flyto;

		Cur_att = curatt;
		//设置速度
		AIspeed = curatt.maxspeed;
		normalspeed = curatt.maxspeed;//当前速度
		// Random per spawn, so planes in the same wave reach different top speeds while avoiding.
		maxspeed = UnityEngine.Random.Range(160, 180);
		//伤害值
		if(GlobalInf.gamefirst)
		{
			//第一局只有机枪2穿透10
			bullet_hurtdamage = 2;
			bullet_penetrationVal = 10;
			missile_hurtdamage = 4;
			missile_penetrationVal = 10;
			havemiss = false;
			//血量
			health_con.set_heal(curatt.curhealatt);
			
			// On the first game this replaces the flyto state set above, so the plane escorts the
			// player, and havemiss is false so it never drops decoys.
			CurAIState = AIPLANESTATE.guide;
		}
		else
		{
			bullet_hurtdamage = curatt.curweapon.machgun;
			bullet_penetrationVal = curatt.curweapon.machgun_pen;
			missile_hurtdamage = curatt.curweapon.missile;
			missile_penetrationVal = curatt.curweapon.missile_pen;
			havemiss = curatt.curweapon.havemiss;
			//血量
			health_con.set_heal(curatt.curhealatt);
		}
		//添加规模化处理
		if(GlobalInf.CurrentQuality > SetQuality.level0)
		{
			// scaleupdate only runs above level0. Otherwise the scale is reset to 1 here, because
			// nothing else would undo a scale left from an earlier spawn.
			ishavescale = true;
		}
		else
		{
			ishavescale = false;
			bodyself.localScale = new Vector3(1f,1f,1f);
		}
	}	
	
	#region  重生函数部分
	public override void Reset_AI()
	{
		base.Reset_AI();

		init_plane();
		
		init_info(Cur_att);

		changeHP();
	}
	#endregion
	
	private void Update()
	{
		// Scaling runs before the death check, so it goes on while the plane falls.
		if(ishavescale)
		{
			scaleupdate();
		}
		//如果死亡
		if(isdie)
		{
			diedfun();
			
			diedmove();
			return;
		}
		//起飞
		if(istakeoff)
		{
			takeoff_update();
			return;
		}
		
		// With no target the whole frame is skipped, so the plane does not move on that frame.
		if(targetTrans == null)
		{
			findTarget();
			targettime = 0f;
			return;
		}
		else//每 30 S 重新寻找目标
		{
			targettime += Time.deltaTime;
			
			if(targettime > 30f)
			{
				findTarget();
				targettime = 0f;
				return;
			}
		}
		
		switch(CurAIState)
		{
		case AIPLANESTATE.patrol:
			patrolstate();
			break;
		case AIPLANESTATE.flyto:
			flytostate();
			break;
		case AIPLANESTATE.fight:
			fightstate();
			break;
		case AIPLANESTATE.avoid:
			avoidstate();//回避状态，飞往目标侧方的一定距离处
			break;
		case AIPLANESTATE.guide:
			guidestate();//护送状态，跟随玩家战机飞行
			break;
		}

		// Steering comes after the state handler so it uses the curTargetPos chosen this frame.
		movetotarget();
		youdaodanFire();
	}

	//诱导弹发射
	public void youdaodanFire()
	{
		// Planes without missiles never drop decoys.
		if(!havemiss)return;
		//检测诱导弹时间间隔
		if(ishaveyoudaodan)
		{
			// After a decoy, new decoys wait 60 seconds.
			timeofyoudao += Time.deltaTime;
			if(timeofyoudao>60f)
			{
				ishaveyoudaodan = false;
				timeofyoudao = 0f;
			}
		}
		//检测导弹是否近身
		if(ismissileaim && !ishaveyoudaodan)
		{
			// For each tracked missile within 100 units, Random.Range(0,10) > 7 is true only for 8
			// or 9, a 20% chance of a decoy. ismissileaim is cleared whatever the roll, so a
			// failed roll is not retried until it is set again. A decoy empties the list, which
			// ends the loop.
			if(curaimmissilelist.Count>0)
			{
				for(int i=0;i<curaimmissilelist.Count;i++)
				{
					if(Vector3.Distance(curaimmissilelist[i].m_transform.position, m_transform.position) < 100f)
					{
						if (UnityEngine.Random.Range(0,10) > 7)
						{
							//发射诱导弹
							youdaodanfire();
							timeofyoudao = 0f;
							ishaveyoudaodan = true;
						}
						//进入冷却时间
						ismissileaim = false;
					}
				}
			}
			else
			{
				ismissileaim = false;
			}

		}
	}

	public void youdaodanfire()
	{
		//生成烟雾弹
		tempeffect = EffectPool.instance.GetEffectObj(EFFECTTYPE.youdaodan);
		// An empty pool only skips the smoke; the missile locks below are still cleared.
		if(tempeffect != null)
		{
			tempeffect.transform.parent = youdaodan_point;
			tempeffect.transform.localPosition = Vector3.zero;
			tempeffect.transform.localRotation = Quaternion.identity;
			tempeffect.showeffect();
		}
		//标记的清除
		for(int i=0;i<curaimmissilelist.Count;i++)
		{
			curaimmissilelist[i].targetAI = null;
			curaimmissilelist[i].ishaveaim = false;
		}
		curaimmissilelist.Clear();
	}
	
	//死亡的时候，会往前面飞，越来越慢
	public void diedmove()
	{
		// The plane keeps flying at its last speed while it pitches toward 85 degrees nose-down
		// and the body rolls 70 degrees per second.
		m_transform.Translate(0,0,AIspeed*Time.deltaTime);
		m_transform.rotation = Quaternion.Lerp(m_transform.rotation,Quaternion.Euler(85f,0f,0f),Time.deltaTime*0.2f);
		bodyself.Rotate(0f,0f,Time.deltaTime*70f, Space.World);

		// isexplo makes the explosion fire only once after diedtime passes 4. Turning the object
		// off and then on restarts the effect.
		if(diedtime>4f && !isexplo)
		{
			isexplo = true;
			
			//爆炸效果
			if(explosionobj != null)
			{
				UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject, false);					
				UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject, true);
			}
		}
	}

	//巡逻状态
	public void patrolstate()
	{
		//平移前进
		if(Vector3.Distance(m_transform.position,curTargetPos) <= AIspeed)
		{
			// A new point is clamped into the play box. A height outside 450 to 2000 becomes 800
			// to 2000 in steps of 200, and an x or z beyond flyrange_AI from the centre becomes an
			// offset of -1200 to 1200 in steps of 200.
			curTargetPos = getRandomPoint();
			if (curTargetPos.y < 450 || curTargetPos.y > 2000)
				{
					curTargetPos.y = UnityEngine.Random.Range(4, 11) * 200;
				}
			if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI)
				{
					curTargetPos.x = UnityEngine.Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.x;
				}
			if (Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI)
				{
					curTargetPos.z = UnityEngine.Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.z;
				}
		}
		// Patrol ends once the target is inside FightDistance.
		if(Vector3.Distance(m_transform.position,targetTrans.position) < FightDistance)
		{
			CurAIState = AIPLANESTATE.fight;
		}
	}

	
	//获取一个随机巡逻点
	public Vector3 getRandomPoint()
	{
		tempcaldir = m_transform.position - patrolpoint;
		tempcaldir.y = 0;
		
		// For example, 300 plus a roll of 80 gives 380 % 360 = 20 degrees.
		calangle = (calangle+UnityEngine.Random.Range(45, 100))%360;
		
		tempcaldir = new Vector3(Mathf.Cos(calangle*Mathf.Deg2Rad),0f,Mathf.Sin(calangle*Mathf.Deg2Rad));
		
		// The point lies patroldis from patrolpoint, opposite the unit direction, with a height
		// jitter of -30 to 29.
		tempcalpos = patrolpoint + -tempcaldir*patroldis + Vector3.up*UnityEngine.Random.Range(-30, 30);
		
		return tempcalpos;
	}


	//飞往状态
	public void flytostate()
	{
		// Flyto steers straight at the target.
		curTargetPos = targetTrans.position;
		
		if(Vector3.Distance(m_transform.position, targetTrans.position)<FightDistance)
		{
			CurAIState = AIPLANESTATE.fight;
		}

		//防止飞出边界
		if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI
			|| Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI
			|| m_transform.position.y < 450f)
		{
			CurAIState = AIPLANESTATE.avoid;
			isavoid = false;
			repatrol = true;
		}
	}

	//接敌状态
	public void fightstate()
	{
		// Speed gained while avoiding drains back to normalspeed at accspeed per second.
		if(AIspeed > normalspeed)
		{
			AIspeed -= Time.deltaTime*accspeed;
		}

		curTargetPos = targetTrans.position;
		//开火
		if(Vector3.Angle(m_transform.forward,targetTrans.position - m_transform.position)<10f)
		{
			//机枪射击
			if(GlobalInf.isInternalInjury)
			{
				if(targetAI==null)
				{
					//查找玩家目标
					playeraim = plane_smothfollow.instance.playerAim(m_transform.position,machineshotspeed);
				}
				else
				{
					//计算目标位置
					playeraim = targetAI.CalcAimPos(m_transform.position,machineshotspeed);
				}
			}
			else
			{
				if(targetFri==null)
				{
					//查找玩家目标
					playeraim = plane_smothfollow.instance.playerAim(m_transform.position,machineshotspeed);
				}
				else
				{
					//计算目标位置
					playeraim = targetFri.CalcAimPos(m_transform.position,machineshotspeed);
				}
			}

			//机枪射击逻辑
			if(bulletnum<bullet_limit)
			{
				if(isleftshot)
				{
					curbullet = NPCbulletpool.instance.GetBullet();
					if(curbullet != null)
					{
						curbullet.transform.position = leftfire.position;
						curbullet.transform.rotation = leftfire.rotation;
						curbullet.targetAI = null;
						curbullet.isplayerbullet = false;
						curbullet.movespeed = machineshotspeed;
						curbullet.endpos = playeraim;
						curbullet.shot(bullet_hurtdamage,bullet_penetrationVal,TypeIndex,false);
						bulletnum++;
						isleftshot = false;
					}
				}
				else
				{
					curbullet = NPCbulletpool.instance.GetBullet();
					if(curbullet != null)
					{
						curbullet.transform.position = rightfire.position;
						curbullet.transform.rotation = rightfire.rotation;
						curbullet.targetAI = null;
						curbullet.isplayerbullet = false;
						curbullet.movespeed = machineshotspeed;
						curbullet.endpos = playeraim;
						curbullet.shot(bullet_hurtdamage,bullet_penetrationVal,TypeIndex,false);
						bulletnum++;
						isleftshot = true;
					}
				}
			}
			
			//导弹射击逻辑
			if(!haveshotmissile)
			{
				// The missile needs the plane to be more than 100 units behind the target in the
				// target's local space, and only one is fired per aiming window.
				if(targetTrans.InverseTransformPoint(m_transform.position).z < -100f)
				{
					curmissile = NPCmissilepool.instance.GetMissile();
					if(curmissile != null)
					{
						curmissile.transform.position = leftfire.position;
						curmissile.transform.rotation = leftfire.rotation;
						if(GlobalInf.isInternalInjury)
						{
							curmissile.targetai_fri = null;
							curmissile.targetAI = targetAI;
						}
						else
						{
							curmissile.targetAI = null;
							curmissile.targetai_fri = targetFri;
						}
						curmissile.targetTra = targetTrans;
						curmissile.isplayerbullet = false;
						curmissile.shot(missile_hurtdamage,missile_penetrationVal,TypeIndex,AIspeed);
						haveshotmissile = true;
					}
				}
			}
		}
		else
		{
			// Leaving the firing cone rearms both the burst and the missile.
			haveshotmissile = false;
			bulletnum = 0;
		}

		//进入回避状态
		if(Vector3.Distance(m_transform.position, targetTrans.position) < FightDistance*0.2f || m_transform.position.y < 450f)
		{
			CurAIState = AIPLANESTATE.avoid;
			isavoid = false;
			repatrol = true;
		}

		//防止飞出边界
		if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI
			|| Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI
			|| m_transform.position.y < 450f)
		{
			CurAIState = AIPLANESTATE.avoid;
			isavoid = false;
			repatrol = true;
		}
	}

	//回避状态，飞往目标侧方的一定距离处
	public void avoidstate()
	{
		// Avoiding speeds up toward maxspeed.
		if(AIspeed < maxspeed)
		{
			AIspeed += Time.deltaTime*accspeed;
		}

		if(!isavoid)
		{
			// The escape point is on the plane's side of the target: FightDistance sideways and
			// 0.2 of it up or down, on the same side as the plane. Along the target's forward axis
			// it goes the opposite way. For example, with FightDistance 1000 and the plane behind,
			// left of and above the target, the offset is 1000 left, 200 up and 200 ahead.
			inversepos = targetTrans.InverseTransformPoint(m_transform.position);
			
			curTargetPos = targetTrans.position + Mathf.Sign(inversepos.x)*targetTrans.right*FightDistance*1f
				+ Mathf.Sign(inversepos.y)*Vector3.up*FightDistance*0.2f
					- Mathf.Sign(inversepos.z)*targetTrans.forward*FightDistance*0.2f;
			
			if (curTargetPos.y < 450 || curTargetPos.y > 2000)
			{
				curTargetPos.y = UnityEngine.Random.Range(4, 11) * 200;
			}
			if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI)
			{
				curTargetPos.x = UnityEngine.Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.x;
			}
			if (Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI)
			{
				curTargetPos.z = UnityEngine.Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.z;
			}
			// The point is fixed until the next switch into avoid.
			isavoid = true;
			repatrol = false;
		}

		if(Vector3.Distance(m_transform.position, curTargetPos) < AIspeed && !repatrol){
				
			CurAIState = AIPLANESTATE.fight;
			repatrol = true;
			
		}

		if(Vector3.Distance(m_transform.position, targetTrans.position) > FightDistance * 1.2f){
			CurAIState = AIPLANESTATE.fight;
		}
	}

	//护送首领状态
	public void guidestate()
	{
		// Guide always follows the player's aircraft, whatever target was found.
		targetTrans = plane_smothfollow.instance.plane_body;

		inversepos = targetTrans.InverseTransformPoint(m_transform.position);

		//保持速度与首领一样
		if(Vector3.Angle(inversepos,Vector3.forward)>10f)
		{
			AIspeed = 200f;
		}
		else if(Vector3.Distance(m_transform.position, targetTrans.position)<100f)
		{
			AIspeed = PlaneMoveController.instance.speed+10f;
		}
		else
		{
			AIspeed = PlaneMoveController.instance.speed-10f;
		}

		//保持与首领的机身方向在10度以内
		if(!isguide)
		{
			// The leader's heading is flattened so the waypoint does not climb or dive with the
			// leader's pitch. The waypoint is 0.2 of FightDistance ahead and 0.01 of it to the
			// leader's left.
			dirforward = targetTrans.forward;
			dirforward.y = 0f;
			dirforward = dirforward.normalized;

			curTargetPos = targetTrans.position 
					- targetTrans.right*FightDistance*0.01f 
					+ dirforward*FightDistance*0.2f;
			isguide = true;

			if (curTargetPos.y < 450 || curTargetPos.y > 2000)
			{
				curTargetPos.y = UnityEngine.Random.Range(4, 11) * 200;
			}
			if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI)
			{
				curTargetPos.x = UnityEngine.Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.x;
			}
			if (Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI)
			{
				curTargetPos.z = UnityEngine.Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.z;
			}
		}
		else
		{//判断是否已经到达目标点
			// A new waypoint is requested on arrival within 100 units, or when the waypoint falls
			// outside the leader's forward 10-degree cone.
			if(Vector3.Distance(m_transform.position, curTargetPos) < 100f){
				isguide = false;
			}
			//判断是否已经偏离太多
			inversepos = targetTrans.InverseTransformPoint(curTargetPos);
			if(Vector3.Angle(inversepos,Vector3.forward)>10f)
			{
				isguide = false;
			}
		}
	}

	//飞向目标
	public void movetotarget()
	{
		//直行
		m_transform.Translate(0,0,AIspeed*Time.deltaTime);
		//转向目标
		tempdir = m_transform.InverseTransformPoint(curTargetPos);
		//偏向目标
		m_transform.rotation = Quaternion.Slerp(m_transform.rotation,
				Quaternion.LookRotation(curTargetPos - m_transform.position),
				                        	Time.deltaTime * rotatediss);

		//翻转
		curangleZ = bodyself.localEulerAngles.z;
		// tempdir is the goal in local space, and its x sets the bank. Beyond 50 units to the side
		// the bank is the full maxangleZ, away from the side of the goal; nearer, it scales, so x
		// = 25 with maxangleZ 45 gives -22.5 degrees. Both cases ease in at a rate of 2 per
		// second.
		if(Mathf.Abs(tempdir.x)>50f)
		{
			curangleZ = Mathf.LerpAngle(curangleZ,-tempdir.x/Mathf.Abs(tempdir.x)*maxangleZ,Time.deltaTime*2);
		}
		else
		{
			curangleZ = Mathf.LerpAngle(curangleZ,-tempdir.x/50f*maxangleZ,Time.deltaTime*2);
		}

		bodyself.localRotation = Quaternion.Euler(0f,0f,curangleZ);
		

	}

	/// <summary>
	/// 起飞
	/// </summary>
	/// <param name="Bpos">起点</param>
	/// <param name="Epos">终点</param>
	public void take_off(Vector3 Bpos, Vector3 Epos)
	{
		// Reset_AI runs first so that AIspeed holds the spawn's speed, which takeoff_update
		// accelerates toward.
		Reset_AI();
		
		curspeed = 0f;
		up = 0f;
		m_transform.position = Bpos;
		m_transform.rotation = Quaternion.Euler(Vector3.zero);
		// Facing Epos from Bpos sets the runway heading and any pitch.
		m_transform.forward = (Epos-Bpos).normalized;
		
		UnityVersionUtil.SetActiveRecursive(m_transform.gameObject, true);
		
		// While this is true, Update runs only takeoff_update.
		istakeoff = true;
	}

	/// <summary>
	/// 起飞运行的过程（加速——仰头）
	/// </summary>
	public void takeoff_update()
	{
		//加速到
		if(curspeed < AIspeed)
		{
			// Speed rises by 10 per second from 0, and takeoff ends once it reaches AIspeed.
			curspeed += Time.deltaTime*10f;
		}
		else
		{
			istakeoff = false;
		}
		//速度超过速度一半的时候，开始上升
		if(curspeed>0.5f*AIspeed)
		{
			// Climb starts above half of AIspeed. For example, with AIspeed 100 and curspeed 80,
			// up = (80 - 50) * 0.2 = 6.
			up = (curspeed -0.5f*AIspeed)*0.2f;
		}
		
		m_transform.Translate(0f,up*Time.deltaTime,curspeed*Time.deltaTime);

	}

	#region 规模化处理
	/// <summary>
	/// 缩放处理update
	/// </summary>
	public void scaleupdate()
	{
		//获取到距离摄像机的距离
		dis = Vector3.Distance(maincam.transform.position, m_transform.position);
		// Distance is capped at half FightDistance, which caps the scale.
		if(dis > FightDistance*0.5f)
			dis = FightDistance*0.5f;

		//比例换算
		scale_ratio = 0.002f*dis+0.8f;
		if(scale_ratio<1f)
			scale_ratio = 1f;
		bodyself.transform.localScale = new Vector3(scale_ratio,scale_ratio,scale_ratio);

	}
	#endregion
}
