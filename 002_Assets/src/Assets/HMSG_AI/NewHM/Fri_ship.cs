/*
 * Runs a friendly ship: each live frame it refreshes its target, optionally launches a friendly
 * plane every 1.5 seconds along the takeoffstart to takeoffend line, and every 2 seconds hands its
 * target to every WeaponFight mount or takes it away, leaving aiming and firing to the mounts. On
 * death it sinks instead.
 */
using System.Collections.Generic;
using UnityEngine;

public class Fri_ship : Fri_AIController
{
	public List<WeaponFight> weaponlist;

	private float intertime;

	public bool canFight;

	public Transform takeoffstart;

	public Transform takeoffend;

	public bool ismujian;

	private float timecheck;

	private Fri_AIController temp_ai;

	private Fri_plane tempaiplane;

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
					// Marked friendly, the mounts use player-side pools and aim through target_ai.
					weaponlist[i].isfriendweapon = true;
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
		// With more than three mounts each machine gun gets a quarter of machgun, otherwise half,
		// by integer division; e.g. machgun 10 gives 2 or 5.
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

	public override void Reset_Fri_AI()
	{
		base.Reset_Fri_AI();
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
				if (targetTra == null)
				{
					return;
				}
				// A target within twice FightDistance goes to every mount; otherwise all mounts
				// are cleared. Between checks they keep the last assignment.
				if (Vector3.Distance(m_transform.position, targetTra.position) < FightDistance * 2f)
				{
					for (int i = 0; i < weaponlist.Count; i++)
					{
						weaponlist[i].fighttarget = targetTra;
						weaponlist[i].target_ai = targetAI;
					}
					return;
				}
				for (int j = 0; j < weaponlist.Count; j++)
				{
					weaponlist[j].fighttarget = null;
					weaponlist[j].target_ai = null;
				}
			}
		}
	}

	public void diedmove()
	{
		print("fri ship died move");
		if (diedtime > 3f)
		{
			// Once past 3 seconds diedtime jumps to 6, while the hull sinks 20 units per second.
			diedtime = 6f;
		}
		m_transform.Translate(0f, Time.deltaTime * -20f, 0f);
	}

	public void Check_plane()
	{
		temp_ai = null;
		temp_ai = FriendPool.instance.ship_creat_plane();
		// A null from the pool launches nothing.
		if (temp_ai != null)
		{
			tempaiplane = temp_ai.gameObject.GetComponent<Fri_plane>();
			tempaiplane.take_off(takeoffstart.position, takeoffend.position);
		}
	}
}
