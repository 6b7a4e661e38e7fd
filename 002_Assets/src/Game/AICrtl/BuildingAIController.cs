/*
 * Runs a ground target that never moves while alive. Each frame it checks for death, calls
 * findTarget and, if canFight, every 2 seconds gives its WeaponFight the target when it is within
 * twice FightDistance and clears it otherwise. When dead, it sinks at 20 units per second.
 */
using UnityEngine;

public class BuildingAIController : AIController {
	#region 攻击属性
	public WeaponFight weapon;
	#endregion
	private float intertime;
	public bool canFight = false;

	private void Start()
	{
		init_build();
	}

#region 初始化
	/// <summary>
	/// 初始化数据
	/// </summary>
	public void init_build()
	{
		if(isinit)
		{
			return;
		}

		m_transform = transform;

		maincam = plane_smothfollow.instance.mainCam;

		effectpoint = bodyself;//弹坑效果

		lowhpsmoke = null;
		explosionobj = null;//爆炸效果

		// The weapon is tagged as enemy and with this object's TypeIndex only when it may fight.
		if(canFight && weapon != null)
		{
			weapon.isfriendweapon = false;
			weapon.parent_num = TypeIndex;
		}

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
		
		Cur_att = curatt;

		//设置武器属性
		if(weapon!=null)
		{
			// The weapon takes either the machine-gun or the missile stats, depending on its kind.
			if(weapon.ismachinegun)
			{
				weapon.hurtdamage = curatt.curweapon.machgun;
				weapon.penetrationVal = curatt.curweapon.machgun_pen;
			}
			else
			{
				weapon.hurtdamage = curatt.curweapon.missile;
				weapon.penetrationVal = curatt.curweapon.missile_pen;
			}
		}

		//血量
		health_con.set_heal(curatt.curhealatt);

	}
#endregion

#region  重生函数部分

	public override void Reset_AI()
	{
		base.Reset_AI();
		init_build();
		
		init_info(Cur_att);

		changeHP();
	}
#endregion
	
	private void Update()
	{
		//如果死亡
		if(isdie)
		{
			diedfun();
			
			diedmove();
			return;
		}

		findTarget();

		if(canFight)
		{
			intertime += Time.deltaTime;
			
			// With no target when the 2-second timer fires, the weapon keeps its previous
			// assignment.
			if(intertime>2f)
			{
				intertime = 0f;
				if(targetTrans!=null)
				{
					if(Vector3.Distance(m_transform.position, targetTrans.position) < FightDistance*2f)
					{
						if(weapon!=null)
						{
							weapon.fighttarget = targetTrans;
							weapon.target_fri = targetFri;
						}
					}
					else
					{
						if(weapon!=null)
						{
							weapon.fighttarget = null;
							weapon.target_fri = null;
						}
					}
				}
			}
		}

	}

	//死亡的时候，匀速下沉
	public void diedmove()
	{
		m_transform.Translate(0, Time.deltaTime*(-20f),0f);
	}
}
