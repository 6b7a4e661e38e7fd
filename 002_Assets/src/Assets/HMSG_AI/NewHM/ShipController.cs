/*
 * Runs an enemy ship with the same schedule as the friendly one: target search, a plane launch
 * from AIPool every 1.5 seconds, and two-second target hand-offs to its WeaponFight mounts. It
 * differs by marking the mounts as enemy, passing them target_fri, and moving forward at AIspeed
 * every live frame; on death it sinks.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipController : AIController
{
	public List<WeaponFight> weaponlist;

	private float intertime;

	public bool canFight;

	public Transform takeoffstart;

	public Transform takeoffend;

	public bool ismujian;

	private float timecheck;

	private AIController temp_ai;

	private AI_plane tempaiplane;

	private void Start()
	{
		init_ship();
	}

	public void init_ship()
	{
		if (!isinit)
		{
			m_transform = transform;
			maincam = plane_smothfollow.instance.mainCam;
			lowhpsmoke = null;
			explosionobj = null;
			if (canFight)
			{
				for (int i = 0; i < weaponlist.Count; i++)
				{
					// Enemy mounts use the NPC pools, and with a null target_fri they aim at the
					// player.
					weaponlist[i].isfriendweapon = false;
					weaponlist[i].parent_num = TypeIndex;
				}
			}
			isinit = true;
		}
	}

	public void init_info(Attribute curatt)
	{
		isdie = false;
		Cur_att = curatt;
		// More than three mounts splits machine gun damage four ways, otherwise two, by integer
		// division.
		bool flag = (weaponlist.Count <= 3) ? false : true;
		for (int i = 0; i < weaponlist.Count; i++)
		{
			if (weaponlist[i].ismachinegun)
			{
				if (flag)
				{
					weaponlist[i].hurtdamage = curatt.curweapon.machgun / 4;
				}
				else
				{
					weaponlist[i].hurtdamage = curatt.curweapon.machgun / 2;
				}
				weaponlist[i].penetrationVal = curatt.curweapon.machgun_pen;
			}
			else
			{
				weaponlist[i].hurtdamage = curatt.curweapon.missile;
				weaponlist[i].penetrationVal = curatt.curweapon.missile_pen;
			}
		}
		health_con.set_heal(curatt.curhealatt);
	}

	public override void Reset_AI()
	{
		base.Reset_AI();
		init_ship();
		init_info(Cur_att);
		changeHP();
	}

	private void Update()
	{
		if (isdie)
		{
			diedfun();
			diedmove();
		}
		else
		{
			findTarget();
			// The ship keeps moving forward every live frame, with or without a target.
			movefun();
			if (ismujian)
			{
				timecheck += Time.deltaTime;
				if (timecheck > 1.5f)
				{
					Check_plane();
					timecheck = 0f;
				}
			}
			if (!canFight)
			{
				return;
			}
			intertime += Time.deltaTime;
			if (intertime > 2f)
			{
				intertime = 0f;
				if (targetTrans == null)
				{
					return;
				}
				// Within twice FightDistance every mount gets the target; otherwise all are
				// cleared until the next 2 second check.
				if (Vector3.Distance(m_transform.position, targetTrans.position) < FightDistance * 2f)
				{
					for (int i = 0; i < weaponlist.Count; i++)
					{
						weaponlist[i].fighttarget = targetTrans;
						weaponlist[i].target_fri = targetFri;
					}
					return;
				}
				for (int j = 0; j < weaponlist.Count; j++)
				{
					weaponlist[j].fighttarget = null;
					weaponlist[j].target_fri = null;
				}
			}
		}
	}

	public void diedmove()
	{
		if (diedtime > 3f)
		{
			// Once past 3 seconds diedtime jumps to 6 while the hull sinks.
			diedtime = 6f;
		}
		m_transform.Translate(0f, Time.deltaTime * -20f, 0f);
	}

	public void movefun()
	{
		m_transform.Translate(0f, 0f, AIspeed * Time.deltaTime);
	}

	public void Check_plane()
	{
		temp_ai = null;
		temp_ai = AIPool.instance.ship_creat_plane();
		// A null from the pool means no AI_plane takes off this time.
		if (temp_ai != null)
		{
			tempaiplane = temp_ai.gameObject.GetComponent<AI_plane>();
			tempaiplane.take_off(takeoffstart.position, takeoffend.position);
		}
	}
}
