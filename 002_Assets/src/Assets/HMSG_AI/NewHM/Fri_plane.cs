/*
 * Drives a friendly AI aircraft each frame through take-off, target search, a flight state machine
 * and death. Update picks a state handler that only chooses curTargetPos, AIspeed and when to
 * shoot; movetotarget then flies toward that point and banks the body, and youdaodanFire may shake
 * off incoming missiles. The states move between flyto, fight and avoid, with patrol used whenever
 * no target is held. Reset_Fri_AI reruns the guarded one-time setup before reloading weapons,
 * speeds and health from Cur_att.
 */
using UnityEngine;

public class Fri_plane : Fri_AIController
{
	public AIPLANESTATE CurAIState;

	public Vector3 curTargetPos;

	/// <summary>
	/// Speed change per second used when fightstate slows toward normalspeed and when avoidstate
	/// speeds up toward maxspeed.
	/// </summary>
	private float accspeed = 20f;

	private float maxspeed;

	private float normalspeed;

	public float machineshotspeed;

	public float maxangleZ = 45f;

	public Transform leftfire;

	public Transform rightfire;

	public int bullet_hurtdamage;

	public int bullet_penetrationVal;

	public int missile_hurtdamage;

	public int missile_penetrationVal;

	/// <summary>
	/// Bullets allowed per aligned run in fightstate; bulletnum resets once the target leaves the
	/// 10 degree cone.
	/// </summary>
	private int bullet_limit = 10;

	public Transform youdaodan_point;

	public Vector3 tempdir;

	public float curangleZ;

	public Vector3 patrolpoint;

	public float patroldis;

	private Vector3 tempcalpos;

	private Vector3 tempcaldir;

	/// <summary>
	/// Heading in degrees for the next patrol point, advanced by 45 to 99 each pick and kept below
	/// 360.
	/// </summary>
	private int calangle;

	private bulletmove curbullet;

	private missilemove curmissile;

	private bool isexplo;

	private bool ishaveyoudaodan;

	/// <summary>
	/// Seconds since youdaodanfire last ran; at 60 it may be used again.
	/// </summary>
	private float timeofyoudao;

	private bool havemiss;

	private Effectobj tempeffect;

	public Vector3 playeraim;

	/// <summary>
	/// Alternates bullets between leftfire and rightfire.
	/// </summary>
	private bool isleftshot;

	/// <summary>
	/// Limits fightstate to one missile per aligned run.
	/// </summary>
	private bool haveshotmissile;

	private int bulletnum;

	/// <summary>
	/// False means avoidstate must compute a new escape point on its next call.
	/// </summary>
	private bool isavoid;

	/// <summary>
	/// While true, arriving at curTargetPos cannot send avoidstate back to fight; avoidstate clears
	/// it once an escape point is set.
	/// </summary>
	private bool repatrol;

	private Vector3 inversepos;

	public float rotatediss;

	private float curspeed;

	public bool istakeoff;

	public float up;

	private float scale_ratio;

	private float dis;

	public bool ishavescale;

	private void Start()
	{
		init_plane();
	}

	public void init_plane()
	{
		// The guard lets Reset_Fri_AI call this repeatedly while setup happens once; targettime
		// starts at 25 so the first timed re-search comes about 5 seconds after a target is held.
		if (!isinit)
		{
			targettime = 25f;
			m_transform = transform;
			patrolpoint = m_transform.position;
			curTargetPos = patrolpoint;
			maincam = plane_smothfollow.instance.mainCam;
			bodyself.localRotation = Quaternion.Euler(Vector3.zero);
			isexplo = false;
			effectpoint = bodyself;
			lowhpsmoke = null;
			explosionobj = null;
			isinit = true;
		}
	}

	public void init_info(Attribute curatt)
	{
		CurAIState = AIPLANESTATE.flyto;
		isdie = false;
		Cur_att = curatt;
		AIspeed = curatt.maxspeed;
		normalspeed = curatt.maxspeed;
		// Integer Random.Range excludes the upper bound, so the avoid top speed is 160 to 179.
		maxspeed = Random.Range(160, 180);
		bullet_hurtdamage = curatt.curweapon.machgun;
		bullet_penetrationVal = curatt.curweapon.machgun_pen;
		missile_hurtdamage = curatt.curweapon.missile;
		missile_penetrationVal = curatt.curweapon.missile_pen;
		havemiss = curatt.curweapon.havemiss;
		health_con.set_heal(curatt.curhealatt);
		// Distance scaling only runs above the lowest quality; otherwise the body is left at scale
		// 1.
		if (GlobalInf.CurrentQuality > SetQuality.level1)
		{
			ishavescale = true;
		}
		else
		{
			ishavescale = false;
			bodyself.transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	public override void Reset_Fri_AI()
	{
		// Order matters: base reset, one-time setup, stats from the Attribute already stored, then
		// HP refresh.
		base.Reset_Fri_AI();
		init_plane();
		init_info(Cur_att);
		changeHP();
	}

	private void Update()
	{
		if (ishavescale)
		{
			scaleupdate();
		}
		// Death handling still runs after game over; the gameover check below only stops live
		// behaviour.
		if (isdie)
		{
			diedfun();
			diedmove();
		}
		else
		{
			if (GlobalInf.gameover)
			{
				return;
			}
			// During take-off, targeting and the state machine are skipped until takeoff_update
			// reaches AIspeed.
			if (istakeoff)
			{
				takeoff_update();
				return;
			}
			if (targetTra == null)
			{
				findTarget();
			}
			else
			{
				// A held target is re-searched every 30 seconds, and that frame skips movement.
				targettime += Time.deltaTime;
				if (targettime > 30f)
				{
					findTarget();
					targettime = 0f;
					return;
				}
			}
			if (targetTra != null)
			{
				switch (CurAIState)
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
					avoidstate();
					break;
				}
			}
			else
			{
				// With no target the plane patrols whatever CurAIState holds.
				patrolstate();
			}
			// Runs every live frame after the handler, so it uses the curTargetPos and AIspeed
			// just chosen.
			movetotarget();
			youdaodanFire();
		}
	}

	public void diedmove()
	{
		m_transform.Translate(0f, 0f, AIspeed * Time.deltaTime);
		// The nose eases toward 85 degrees pitch while the body rolls 70 degrees per second.
		m_transform.rotation = Quaternion.Lerp(m_transform.rotation, Quaternion.Euler(85f, 0f, 0f), Time.deltaTime * 0.2f);
		bodyself.Rotate(0f, 0f, Time.deltaTime * 70f, Space.Self);
		// isexplo keeps the explosion to a single trigger; switching it off then on restarts it.
		if (diedtime > 4f && !isexplo)
		{
			isexplo = true;
			if (explosionobj != null)
			{
				UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject, false);
				UnityVersionUtil.SetActiveRecursive(explosionobj.gameObject, true);
			}
		}
	}

	public void youdaodanFire()
	{
		if (!havemiss)
		{
			return;
		}
		// After a use, a 60 second cooldown blocks the next one.
		if (ishaveyoudaodan)
		{
			timeofyoudao += Time.deltaTime;
			if (timeofyoudao > 60f)
			{
				ishaveyoudaodan = false;
				timeofyoudao = 0f;
			}
		}
		// ismissileaim is set outside this class; nothing happens until it is.
		if (!ismissileaim || ishaveyoudaodan)
		{
			return;
		}
		if (curaimmissilelist.Count <= 0)
		{
			ismissileaim = false;
			return;
		}
		for (int i = 0; i < curaimmissilelist.Count; i++)
		{
			// Each listed missile within 100 units gets a roll; Random.Range(0, 10) > 7 means 8 or
			// 9, a 2 in 10 chance. The flag clears whether or not the roll succeeds, and a success
			// empties the list, which ends the loop.
			if (Vector3.Distance(curaimmissilelist[i].m_transform.position, m_transform.position) < 100f)
			{
				if (Random.Range(0, 10) > 7)
				{
					youdaodanfire();
					timeofyoudao = 0f;
					ishaveyoudaodan = true;
				}
				ismissileaim = false;
			}
		}
	}

	public void youdaodanfire()
	{
		tempeffect = EffectPool.instance.GetEffectObj(EFFECTTYPE.youdaodan);
		if (tempeffect != null)
		{
			tempeffect.transform.parent = youdaodan_point;
			tempeffect.transform.localPosition = Vector3.zero;
			tempeffect.transform.localRotation = Quaternion.identity;
			tempeffect.showeffect();
		}
		for (int i = 0; i < curaimmissilelist.Count; i++)
		{
			// Each missile drops this plane as its target before the list is emptied.
			curaimmissilelist[i].targetAI = null;
			curaimmissilelist[i].ishaveaim = false;
		}
		curaimmissilelist.Clear();
	}

	public void patrolstate()
	{
		// A new point is chosen only within AIspeed units of the current one, about one second of
		// flight.
		if (Vector3.Distance(m_transform.position, curTargetPos) > AIspeed)
		{
			return;
		}
		curTargetPos = getRandomPoint();
		// Out-of-band heights become 800 to 2000 in steps of 200, since Random.Range(4, 11) gives
		// 4 to 10.
		if (curTargetPos.y < 450f || curTargetPos.y > 2000f)
		{
			curTargetPos.y = Random.Range(4, 11) * 200;
		}
		// Coordinates beyond flyrange_AI from the centre are replaced by offsets of -1200 to 1200
		// in steps of 200.
		if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI)
		{
			curTargetPos.x = Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.x;
		}
		if (Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI)
		{
			curTargetPos.z = Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.z;
		}
	}

	public Vector3 getRandomPoint()
	{
		tempcaldir = m_transform.position - patrolpoint;
		tempcaldir.y = 0f;
		calangle = (calangle + Random.Range(45, 100)) % 360;
		// The point lies patroldis from patrolpoint opposite the heading, with vertical jitter of
		// -30 to 29; e.g. calangle 90 gives direction (0, 0, 1), so the point is patrolpoint minus
		// patroldis along z.
		tempcaldir = new Vector3(Mathf.Cos(calangle * Mathf.Deg2Rad), 0f, Mathf.Sin(calangle * Mathf.Deg2Rad));
		tempcalpos = patrolpoint + -tempcaldir * patroldis + Vector3.up * Random.Range(-30, 30);
		return tempcalpos;
	}

	public void flytostate()
	{
		curTargetPos = targetTra.position;
		// The bounds check below can still override this switch in the same frame.
		if (Vector3.Distance(m_transform.position, targetTra.position) < FightDistance)
		{
			CurAIState = AIPLANESTATE.fight;
		}
		if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI || Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI || m_transform.position.y < 450f)
		{
			CurAIState = AIPLANESTATE.avoid;
			isavoid = false;
			repatrol = true;
		}
	}

	public void fightstate()
	{
		// Speed eases back down after avoid raised it.
		if (AIspeed > normalspeed)
		{
			AIspeed -= Time.deltaTime * accspeed;
		}
		curTargetPos = targetTra.position;
		// Guns and missile fire only with the target within 10 degrees of the nose; leaving the
		// cone re-arms both.
		if (Vector3.Angle(m_transform.forward, targetTra.position - m_transform.position) < 10f)
		{
			playeraim = targetAI.CalcAimPos(m_transform.position, machineshotspeed);
			if (bulletnum < bullet_limit)
			{
				if (isleftshot)
				{
					curbullet = bulletpool.instance.GetBullet();
					if (curbullet != null)
					{
						curbullet.transform.position = leftfire.position;
						curbullet.transform.rotation = leftfire.rotation;
						curbullet.targetAI = null;
						curbullet.isplayerbullet = true;
						curbullet.movespeed = machineshotspeed;
						curbullet.endpos = playeraim;
						curbullet.shot(bullet_hurtdamage, bullet_penetrationVal, TypeIndex, true);
						bulletnum++;
						isleftshot = false;
					}
				}
				else
				{
					curbullet = bulletpool.instance.GetBullet();
					if (curbullet != null)
					{
						curbullet.transform.position = rightfire.position;
						curbullet.transform.rotation = rightfire.rotation;
						curbullet.targetAI = null;
						curbullet.isplayerbullet = true;
						curbullet.movespeed = machineshotspeed;
						curbullet.endpos = playeraim;
						curbullet.shot(bullet_hurtdamage, bullet_penetrationVal, TypeIndex, true);
						bulletnum++;
						isleftshot = true;
					}
				}
			}
			// The missile needs the plane more than 100 units behind the target in the target's
			// local frame.
			if (!haveshotmissile && targetTra.InverseTransformPoint(m_transform.position).z < -100f)
			{
				curmissile = missilepool.instance.GetMissile();
				if (curmissile != null)
				{
					curmissile.transform.position = leftfire.position;
					curmissile.transform.rotation = leftfire.rotation;
					curmissile.targetAI = targetAI;
					curmissile.targetTra = targetTra;
					curmissile.isplayerbullet = true;
					curmissile.shot(missile_hurtdamage, missile_penetrationVal, TypeIndex, AIspeed);
					haveshotmissile = true;
				}
			}
		}
		else
		{
			haveshotmissile = false;
			bulletnum = 0;
		}
		// Closing under a fifth of FightDistance, or dropping below 450, breaks off into avoid.
		if (Vector3.Distance(m_transform.position, targetTra.position) < FightDistance * 0.2f || m_transform.position.y < 450f)
		{
			CurAIState = AIPLANESTATE.avoid;
			isavoid = false;
			repatrol = true;
		}
		if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI || Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI || m_transform.position.y < 450f)
		{
			CurAIState = AIPLANESTATE.avoid;
			isavoid = false;
			repatrol = true;
		}
	}

	public void avoidstate()
	{
		if (AIspeed < maxspeed)
		{
			AIspeed += Time.deltaTime * accspeed;
		}
		if (!isavoid)
		{
			inversepos = targetTra.InverseTransformPoint(m_transform.position);
			// Escape point: FightDistance to the side of the target the plane is on, a fifth of
			// FightDistance above or below to match, and a fifth ahead of the target if the plane
			// is behind it, or behind if ahead.
			curTargetPos = (targetTra.position + Mathf.Sign(inversepos.x) * targetTra.right * FightDistance * 1f + Mathf.Sign(inversepos.y) * Vector3.up * FightDistance * 0.2f - Mathf.Sign(inversepos.z) * targetTra.forward * FightDistance * 0.2f);
			if (curTargetPos.y < 450f || curTargetPos.y > 2000f)
			{
				curTargetPos.y = Random.Range(4, 11) * 200;
			}
			if (Mathf.Abs(curTargetPos.x - GlobalInf.centerpoint.x) > GlobalInf.flyrange_AI)
			{
				curTargetPos.x = Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.x;
			}
			if (Mathf.Abs(curTargetPos.z - GlobalInf.centerpoint.z) > GlobalInf.flyrange_AI)
			{
				curTargetPos.z = Random.Range(-6, 7) * 200 + GlobalInf.centerpoint.z;
			}
			isavoid = true;
			repatrol = false;
		}
		// Reaching the escape point returns to fight, and so does drifting beyond 1.2 times
		// FightDistance from the target.
		if (Vector3.Distance(m_transform.position, curTargetPos) < AIspeed && !repatrol)
		{
			CurAIState = AIPLANESTATE.fight;
			repatrol = true;
		}
		if (Vector3.Distance(m_transform.position, targetTra.position) > FightDistance * 1.2f)
		{
			CurAIState = AIPLANESTATE.fight;
		}
	}

	public void movetotarget()
	{
		m_transform.Translate(0f, 0f, AIspeed * Time.deltaTime);
		// tempdir is the target point in the plane's local space; its x is the sideways offset
		// that drives banking.
		tempdir = m_transform.InverseTransformPoint(curTargetPos);
		m_transform.rotation = Quaternion.Slerp(m_transform.rotation, Quaternion.LookRotation(curTargetPos - m_transform.position), Time.deltaTime * rotatediss);
		curangleZ = bodyself.localEulerAngles.z;
		// Beyond 50 units sideways the bank is full maxangleZ against that side; closer it scales
		// linearly, e.g. x = 25 with maxangleZ 45 aims for -22.5 degrees.
		if (Mathf.Abs(tempdir.x) > 50f)
		{
			curangleZ = Mathf.LerpAngle(curangleZ, -tempdir.x / Mathf.Abs(tempdir.x) * maxangleZ, Time.deltaTime * 2f);
		}
		else
		{
			curangleZ = Mathf.LerpAngle(curangleZ, -tempdir.x / 50f * maxangleZ, Time.deltaTime * 2f);
		}
		bodyself.localRotation = Quaternion.Euler(0f, 0f, curangleZ);
	}

	public void take_off(Vector3 Bpos, Vector3 Epos)
	{
		// Resets, parks at Bpos facing Epos at zero speed, then activates the object and hands
		// control to takeoff_update.
		Reset_Fri_AI();
		curspeed = 0f;
		up = 0f;
		m_transform.position = Bpos;
		m_transform.rotation = Quaternion.Euler(Vector3.zero);
		m_transform.forward = (Epos - Bpos).normalized;
		UnityVersionUtil.SetActiveRecursive(m_transform.gameObject, true);
		istakeoff = true;
	}

	public void takeoff_update()
	{
		// Speed rises 10 per second, so take-off lasts AIspeed / 10 seconds.
		if (curspeed < AIspeed)
		{
			curspeed += Time.deltaTime * 10f;
		}
		else
		{
			istakeoff = false;
		}
		if (curspeed > 0.5f * AIspeed)
		{
			// Climb starts past half speed; e.g. AIspeed 100 and curspeed 80 give up = 6 units per
			// second.
			up = (curspeed - 0.5f * AIspeed) * 0.2f;
		}
		m_transform.Translate(0f, up * Time.deltaTime, curspeed * Time.deltaTime);
	}

	public void scaleupdate()
	{
		// Scale = 0.002 × distance + 0.8, with distance capped at half FightDistance and the
		// result never under 1; e.g. 500 units gives 1.8, and 100 units or less gives 1.
		dis = Vector3.Distance(maincam.transform.position, m_transform.position);
		if (dis > FightDistance * 0.5f)
		{
			dis = FightDistance * 0.5f;
		}
		scale_ratio = 0.002f * dis + 0.8f;
		if (scale_ratio < 1f)
		{
			scale_ratio = 1f;
		}
		bodyself.transform.localScale = new Vector3(scale_ratio, scale_ratio, scale_ratio);
	}
}
