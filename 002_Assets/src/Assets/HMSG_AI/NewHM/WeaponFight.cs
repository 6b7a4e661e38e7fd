/*
 * Controls one gun or missile mount on a ship. Update decides whether fighttarget is within
 * fightdisance and whether the mount is cooling down, and fight turns the mount horizontally
 * toward the target and spawns a projectile from its side's pool. isfriendweapon selects
 * player-side pools aimed with target_ai, or NPC pools aimed with target_fri, falling back to the
 * player when target_fri is null. The owning ship sets fighttarget, the target reference, damage
 * and parent_num.
 */
using UnityEngine;

public class WeaponFight : MonoBehaviour
{
	public Transform m_transform;

	public Transform fighttarget;

	public bool ismachinegun;

	public float fightdisance = 2000f;

	public bool isfight;

	public Transform shotpoint;

	public bool isfriendweapon;

	public bool isshot;

	private float machineshotspeed = 900f;

	/// <summary>
	/// Cooldown in seconds after a finished burst or a missile.
	/// </summary>
	private float intervaltime = 8f;

	private float curtime;

	public Fri_AIController target_fri;

	public AIController target_ai;

	public int parent_num;

	/// <summary>
	/// A burst ends once curbulletnum exceeds this, so 11 bullets per burst.
	/// </summary>
	private int maxbulletnum = 10;

	private Vector3 dir;

	private float angle;

	private Vector3 playeraim;

	private bulletmove curbullet;

	private missilemove curmissile;

	private int curbulletnum;

	public int hurtdamage;

	public int penetrationVal;

	private void Start()
	{
		m_transform = transform;
	}

	private void Update()
	{
		if (fighttarget != null)
		{
			if (Vector3.Distance(m_transform.position, fighttarget.position) < fightdisance)
			{
				isfight = true;
			}
			else
			{
				isfight = false;
			}
		}
		else
		{
			isfight = false;
		}
		if (isshot)
		{
			// After the cooldown the burst counter starts again from zero.
			curtime += Time.deltaTime;
			if (curtime > intervaltime)
			{
				isshot = false;
				curtime = 0f;
				curbulletnum = 0;
			}
		}
		if (isfight && !isshot)
		{
			fight();
		}
	}

	public void fight()
	{
		// Only targets more than 10 units above the mount are engaged.
		if (fighttarget.position.y - m_transform.position.y <= 10f)
		{
			return;
		}
		dir = fighttarget.position - m_transform.position;
		dir.y = 0f;
		// Turns the mount in yaw only; shotpoint does the real aiming.
		m_transform.forward = dir;
		if (isfriendweapon)
		{
			if (ismachinegun)
			{
				shotpoint.LookAt(fighttarget);
				// One bullet per frame while the burst lasts.
				curbullet = bulletpool.instance.GetBullet();
				if (curbullet != null)
				{
					// Relies on target_ai being set together with fighttarget.
					playeraim = target_ai.CalcAimPos(m_transform.position, machineshotspeed);
					curbullet.transform.position = shotpoint.position;
					curbullet.transform.rotation = shotpoint.rotation;
					curbullet.targetAI = null;
					curbullet.isplayerbullet = true;
					curbullet.movespeed = machineshotspeed;
					curbullet.endpos = playeraim;
					curbullet.shot(hurtdamage, penetrationVal, parent_num, true);
					curbulletnum++;
				}
				if (curbulletnum > maxbulletnum)
				{
					isshot = true;
					curtime = 0f;
				}
				return;
			}
			// Since forward was just flattened toward the target, this angle is the target's
			// elevation; missiles need 10 to 40 degrees and the mount more than 100 units behind
			// the target in its own frame.
			angle = Vector3.Angle(m_transform.forward, fighttarget.position - m_transform.position);
			if (angle > 10f && angle < 40f && fighttarget.InverseTransformPoint(m_transform.position).z < -100f)
			{
				shotpoint.LookAt(fighttarget);
				curmissile = missilepool.instance.GetMissile();
				if (curmissile != null)
				{
					curmissile.transform.position = shotpoint.position;
					curmissile.transform.rotation = shotpoint.rotation;
					curmissile.targetAI = target_ai;
					curmissile.isplayerbullet = true;
					curmissile.shot(hurtdamage, penetrationVal, parent_num, 120f);
					isshot = true;
					curtime = 0f;
				}
			}
		}
		else if (ismachinegun)
		{
			shotpoint.LookAt(fighttarget);
			curbullet = NPCbulletpool.instance.GetBullet();
			if (curbullet != null)
			{
				// Without target_fri the lead point comes from the player's aim.
				playeraim = (target_fri == null) ? plane_smothfollow.instance.playerAim(m_transform.position, machineshotspeed) : target_fri.CalcAimPos(m_transform.position, machineshotspeed);
				curbullet.transform.position = shotpoint.position;
				curbullet.transform.rotation = shotpoint.rotation;
				curbullet.targetAI = null;
				curbullet.isplayerbullet = false;
				curbullet.movespeed = machineshotspeed;
				curbullet.endpos = playeraim;
				curbullet.shot(hurtdamage, penetrationVal, parent_num, false);
				curbulletnum++;
			}
			if (curbulletnum > maxbulletnum)
			{
				isshot = true;
				curtime = 0f;
			}
		}
		else
		{
			angle = Vector3.Angle(m_transform.forward, fighttarget.position - m_transform.position);
			if (angle > 10f && angle < 40f && fighttarget.InverseTransformPoint(m_transform.position).z < -100f)
			{
				shotpoint.LookAt(fighttarget);
				// A launched missile starts the full cooldown straight away.
				curmissile = NPCmissilepool.instance.GetMissile();
				if (curmissile != null)
				{
					curmissile.transform.position = shotpoint.position;
					curmissile.transform.rotation = shotpoint.rotation;
					curmissile.targetAI = null;
					curmissile.targetai_fri = target_fri;
					curmissile.targetTra = fighttarget;
					curmissile.isplayerbullet = false;
					curmissile.shot(hurtdamage, penetrationVal, parent_num, 120f);
					isshot = true;
					curtime = 0f;
				}
			}
		}
	}
}
