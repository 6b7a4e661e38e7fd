/*
 * Runs one AI unit (plane, ship, building and similar): it picks a target, takes damage and dies,
 * borrows and returns pooled effects, drives its UI markers, and computes an aim point. Damage
 * flows in through GetDamage, which asks health_con whether HP reached zero. On death it sets
 * isdie, updates kill counters, attaches an explosion and plays a sound. After that, diedfun must
 * be called each frame: after five seconds it returns the effects to EffectPool and deactivates
 * the object. The screen-marker methods share the scratch field curscreenpos, and CalcAim and
 * CalcAimPos share the scratch terms targetDir, angle, distence, a, b, c, d and r.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIController : MonoBehaviour
{
    /// <summary>
    /// Set once health drops to zero; GetDamage checks it first, so a dead unit is never damaged or
    /// counted again.
    /// </summary>
    public bool isdie = false;
    public AI_TYPE ai_type;
    public Transform bodyself;
    public bool ismissileaim;             //锁定飞机状态 0 1
    public Transform m_transform;
    public float AIspeed;

    //寻找目标
    public Transform targetTrans;
    public Fri_AIController targetFri;
    public float targettime;
    public AIController targetAI;        //本方血量的锁定目标

    //自己开火的动作
    [HideInInspector] public float playerbulletspeed;           //玩家子弹的速度
    [HideInInspector] public bool isaim;                           //能否击中玩家 如过小于0就不能击中
    [HideInInspector] public Vector3 aimpos;                        //AI炮塔瞄准的点
    [HideInInspector] public Transform playertra;                  //蓝色主角的位置坐


    private Vector3 targetDir;                                      //瞄准目标的方向  
    private float angle;                                            //击中目标情况下的角度值
    private float distence;                                         //距离
    /// <summary>
    /// Scratch terms of the aim calculation, shared by CalcAim and CalcAimPos; only d is tested
    /// directly, and it must be finite and non-negative for a shot to count as possible.
    /// </summary>
    private float a;
    private float b;
    private float c;
    private float d;

    /// <summary>
    /// In practice r is used as the distance along bodyself.forward from the unit to the aim point.
    /// </summary>
    private float r;                                                //花费的时间

    public Attribute Cur_att;
    public HealthController health_con;
    /// <summary>
    /// Reference distance for scaling the off-screen direction arrow in showHPanddir.
    /// </summary>
    public float FightDistance;

    public Camera maincam;
    /// <summary>
    /// Selects this unit's slots in the UIController markers; it is also passed to the pools' kill
    /// accounting.
    /// </summary>
    public int TypeIndex;
    public int minimapindex;
    private Vector3 curscreenpos;

    /// <summary>
    /// Cleared on death along with isdie being set.
    /// </summary>
    public bool isinit = false;
    /// <summary>
    /// Pooled effect objects held by this unit, or null when none is held; GetDamage takes them
    /// from EffectPool and diedfun returns them.
    /// </summary>
    public Effectobj lowhpsmoke;
    public Effectobj explosionobj;
    /// <summary>
    /// Parent for the borrowed effects, so they follow the unit with zero local offset.
    /// </summary>
    public Transform effectpoint;
    /// <summary>
    /// Seconds counted by diedfun after death; it is reset to 0 once it passes 5.
    /// </summary>
    public float diedtime;

    public FightInfo fightinfo;

    //show screenpos
    private Vector3 UIscreenpos;        //圆圈的屏幕位置
    /// <summary>
    /// Margin that keeps the arrow off the screen edge: 32 times GlobalInf.ratioReltoUI, then
    /// multiplied by scale_rate.
    /// </summary>
    private float dirflagoffset;
    private float scale_rate;               //远近比例

    //仅仅作为坐标变化
    private Vector3 tempaimpos;
    private bool tempisaim;

    //导弹的指向运动飞机
    public List<missilemove> curaimmissilelist = new List<missilemove>();

    /// <summary>
    /// Adds one kill to the counter for the given type: planes and ships have their own counters,
    /// and building, bunker, aihgtw, aiboss and smallbuild all count as building kills. Any other
    /// type changes nothing.
    /// </summary>
    public void change_fightinfo(AI_TYPE diedtype)
    {
        switch (diedtype)
        {
            case AI_TYPE.aiplane:
                fightinfo.killnum_plane++;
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
    /// Empty hook that subclasses override to restore their own state.
    /// </summary>
    public virtual void Reset_AI()
    {

    }

    /// <summary>
    /// Chooses a target in one of two modes. With GlobalInf.isInternalInjury set, it asks AIPool
    /// for a nearby AI; otherwise it asks FriendPool for a friendly unit. The query runs before the
    /// gameover check, so targetAI or targetFri can still hold the query result after targetTrans
    /// is set to null.
    /// </summary>
    public void findTarget()
    {
        if (GlobalInf.isInternalInjury)
        {
            targetAI = AIPool.instance.calaitarget(m_transform.position, true, TypeIndex, true);

            if (GlobalInf.gameover)
            {
                targetTrans = null;
            }
            else if (targetAI != null)
            {
                // Random.Range with int arguments returns 0 to 9, so values 0 to 5 (6 of 10, about
                // 60%) switch to the player plane and drop the AI target, and about 40% keep the
                // AI.
                if (Random.Range(0, 10) <= 5)
                {
                    targetTrans = plane_smothfollow.instance.plane_body;
                    targetAI = null;
                }
                else
                {
                    targetTrans = targetAI.m_transform;
                }
            }
            else
            {
                targetTrans = plane_smothfollow.instance.plane_body;
            }
        }
        else
        {               
            // Planes pass true to the friend query and every other type passes false.
            if (ai_type == AI_TYPE.aiplane)
            {
                targetFri = FriendPool.instance.calfirhttarget(m_transform.position, true);
            }
            else
            {
                targetFri = FriendPool.instance.calfirhttarget(m_transform.position, false);
            }

            if (GlobalInf.gameover)
            {
                targetTrans = null;
            }
            else if (targetFri == null)
            {
                targetTrans = plane_smothfollow.instance.plane_body;
            }
            else if (Random.Range(0, 10) < 2)
            {
                targetTrans = plane_smothfollow.instance.plane_body;
                targetFri = null;
            }
            else
            {
                targetTrans = targetFri.m_transform;
            }                    
        }
    }

    /// <summary>
    /// Kills the unit by dealing its full MaxHP with penetration equal to its ArmorVal; -2 is
    /// passed on as the parent value to the pools' kill accounting, and isbullet is false.
    /// </summary>
    public void Setdied()
    {
        GetDamage(health_con.MaxHP, health_con.ArmorVal, -2,false);
    }

    /// <summary>
    /// Applies damage, handles the moment of death once, manages effects and refreshes the HP bar.
    /// The low-HP smoke check and changeHP also run on the killing hit and on non-lethal hits.
    /// </summary>
    public void GetDamage(int hurt, int pene, int parent,bool isbullet=true)
    {
        if (isdie)
        {
            return;
        }

        if (health_con.getDamage(hurt, pene))  //返回true 说明血量已经变成0 ai死亡
        {
            isinit = false;
            isdie = true;
            fightinfo.diednum++;

            //add_fightinfo
            if (GlobalInf.isInternalInjury)
            {
                AIPool.instance.check_fightinfo(ai_type, parent, TypeIndex);
            }
            else
            {
                FriendPool.instance.check_fightinfo(ai_type, parent, TypeIndex);
            }

            // An explosion is only fetched when none is held. aibunker and aihgtw have no case
            // here, so they die without an explosion effect.
            if (explosionobj == null)
            {
                switch (ai_type)
                {
                    case AI_TYPE.aiplane:
                        explosionobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.diedexplosion);
                        break;
                    case AI_TYPE.aiship:
                        explosionobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.diedexplosion_ship);
                        break;
                    case AI_TYPE.aiboss:
                        explosionobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.diedexplosion_ship);
                        break;
                    case AI_TYPE.building:
                        explosionobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.diedexplosion_ship);
                        break;
                    case AI_TYPE.smallbuild:
                        explosionobj = EffectPool.instance.GetEffectObj(EFFECTTYPE.diedexplosion);
                        break;
                }
                if (explosionobj != null)
                {
                    // Parenting with zero local position and rotation makes the effect sit on
                    // effectpoint and move with the unit.
                    explosionobj.transform.parent = effectpoint;
                    explosionobj.transform.localPosition = Vector3.zero;
                    explosionobj.transform.localRotation = Quaternion.Euler(Vector3.zero);
                    if (!explosionobj.gameObject.IsActive())
                    {
                        explosionobj.gameObject.SetActiveRecursive(true);
                    }
                }
            }

            switch (ai_type)
            {
                case AI_TYPE.aiplane:
                    // The sound call is given the distance to the player's plane; aiboss and both
                    // building types share the building explosion sound.
                    MonoInstance<AudioController>.instance.play(AudioType.planeExplosion, Vector3.Distance(m_transform.position, PlaneMoveController.instance.m_transform.position));
                    break;
                case AI_TYPE.aiship:
                    MonoInstance<AudioController>.instance.play(AudioType.ShipExplosion, Vector3.Distance(m_transform.position, PlaneMoveController.instance.m_transform.position));
                    break;
                case AI_TYPE.aiboss:
                    MonoInstance<AudioController>.instance.play(AudioType.BuildExplosion, Vector3.Distance(m_transform.position, PlaneMoveController.instance.m_transform.position));
                    break;
                case AI_TYPE.building:
                    MonoInstance<AudioController>.instance.play(AudioType.BuildExplosion, Vector3.Distance(m_transform.position, PlaneMoveController.instance.m_transform.position));
                    break;
                case AI_TYPE.smallbuild:
                    MonoInstance<AudioController>.instance.play(AudioType.BuildExplosion, Vector3.Distance(m_transform.position, PlaneMoveController.instance.m_transform.position));
                    break;
            }
        }

        // The smoke is fetched at most once per life, because it is only requested while
        // lowhpsmoke is null; aibunker, aiboss and smallbuild have no smoke case.
        if (health_con.check_lowhp() && lowhpsmoke == null)
        {
            switch (ai_type)
            {
                case AI_TYPE.aiplane:
                    lowhpsmoke = EffectPool.instance.GetEffectObj(EFFECTTYPE.lowhpsmoke);
                    break;
                case AI_TYPE.aiship:
                    lowhpsmoke = EffectPool.instance.GetEffectObj(EFFECTTYPE.lowhpsmoke_ship);
                    break;
                case AI_TYPE.aihgtw:
                    lowhpsmoke = EffectPool.instance.GetEffectObj(EFFECTTYPE.lowhpsmoke_building);
                    break;
                case AI_TYPE.building:
                    lowhpsmoke = EffectPool.instance.GetEffectObj(EFFECTTYPE.lowhpsmoke_building);
                    break;
            }
            if (lowhpsmoke != null)
            {
                lowhpsmoke.transform.parent = effectpoint;
                lowhpsmoke.transform.localPosition = Vector3.zero;
                lowhpsmoke.transform.localRotation = Quaternion.Euler(Vector3.zero);
                if (!lowhpsmoke.gameObject.IsActive())
                {
                    lowhpsmoke.gameObject.SetActiveRecursive(true);
                }
            }
        }

        changeHP();
    }

    /// <summary>
    /// Per-frame death timer. For example, at 60 fps diedtime passes 5 after about 300 frames; then
    /// effects are recycled and the object is deactivated.
    /// </summary>
    public void diedfun()
    {
        diedtime += Time.deltaTime;

        if (diedtime > 5)
        {
            diedtime = 0;

            if (lowhpsmoke != null)
            {
                // Each effect is returned under the same EFFECTTYPE it was taken with in
                // GetDamage, so the switch cases must stay in step with those there.
                switch (ai_type)
                {
                    case AI_TYPE.aiplane:
                        EffectPool.instance.RecycleEffect(EFFECTTYPE.lowhpsmoke, lowhpsmoke);
                        break;
                    case AI_TYPE.aiship:
                        EffectPool.instance.RecycleEffect(EFFECTTYPE.lowhpsmoke_ship, lowhpsmoke);
                        break;
                    case AI_TYPE.aihgtw:
                        EffectPool.instance.RecycleEffect(EFFECTTYPE.lowhpsmoke_building, lowhpsmoke);
                        break;
                    case AI_TYPE.building:
                        EffectPool.instance.RecycleEffect(EFFECTTYPE.lowhpsmoke_building, lowhpsmoke);
                        break;
                }
            }

            if (explosionobj != null)
            {
                switch (ai_type)
                {
                    case AI_TYPE.aiplane:
                        EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion, explosionobj);
                        break;
                    case AI_TYPE.aiship:
                        EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion_ship, explosionobj);
                        break;
                    case AI_TYPE.aiboss:
                        EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion_ship, explosionobj);
                        break;
                    case AI_TYPE.building:
                        EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion_ship, explosionobj);
                        break;
                    case AI_TYPE.smallbuild:
                        EffectPool.instance.RecycleEffect(EFFECTTYPE.diedexplosion, explosionobj);
                        break;
                }
            }

            // The references are cleared so the next life fetches fresh effects instead of reusing
            // recycled ones.
            lowhpsmoke = null;
            explosionobj = null;

            gameObject.SetActiveRecursive(false);
        }
    }

    public void changeHP()
    {
        UIController.instance.changeHP(TypeIndex, health_con.CurrentHP, health_con.MaxHP);
    }

    public void addmissile(missilemove mis)
    {
        curaimmissilelist.Add(mis);
    }

    /// <summary>
    /// mis must be in the list: if it is absent, IndexOf gives -1 and RemoveAt throws
    /// ArgumentOutOfRangeException. Only the first occurrence is removed, and the missile is told
    /// it no longer has an aim.
    /// </summary>
    public void decaimMissile(missilemove mis)
    {
        curaimmissilelist.RemoveAt(curaimmissilelist.IndexOf(mis));
        mis.ishaveaim = false;
    }


    #region 方法体
    /// <summary>
    /// Recomputes isaim and aimpos through CalcAim before projecting, so the marker always reflects
    /// the current frame. When hiding, the type argument is only a filler value.
    /// </summary>
    public void showAim_ai()
    {
        CalcAim();
        if (isaim)
        {
            UIController.instance.setAIaim(maincam.WorldToScreenPoint(aimpos), true, ai_type);
        }
        else
        {
            UIController.instance.setAIaim(Vector3.zero, false,AI_TYPE.aiplane);
        }
    }

    public void showMissileAI_yellow()
    {
        curscreenpos = maincam.WorldToScreenPoint(bodyself.position);
        // On screen means strictly inside the pixel bounds and z > 0, that is, in front of the
        // camera; points behind the camera also project to x/y values.
        if (curscreenpos.x > 0 && curscreenpos.y > 0 && curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0)
        {
            UIController.instance.missileframe_yellow(maincam.WorldToScreenPoint(bodyself.position), TypeIndex, true);
        }
        else
        {
            UIController.instance.missileframe_yellow(Vector3.zero, TypeIndex, false);
        }
    }

    /// <summary>
    /// On screen, it shows the HP bar (and the name for challenge-mode planes) and hides the arrow.
    /// Off screen, it hides those and places a direction arrow on the screen border.
    /// </summary>
    public void showHPanddir()
    {
        dirflagoffset = 32 * GlobalInf.ratioReltoUI;

        curscreenpos = maincam.WorldToScreenPoint(bodyself.position);
        if (curscreenpos.x > 0 && curscreenpos.y > 0 && curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0)
        {
            if (GlobalInf.gamemode == TASKMODE.chanllenge && ai_type == AI_TYPE.aiplane)
            {
                UIController.instance.ai_nameshow(curscreenpos, TypeIndex, true);
            }
            UIController.instance.ai_showHP(curscreenpos, TypeIndex, true);
            UIController.instance.ai_dirshow(Vector3.zero, TypeIndex, false, 0.6f, AI_TYPE.aiplane);
        }
        else
        {
            // The arrow shrinks with distance and is clamped to 0.4..0.6. With FightDistance 1000:
            // at distance 900 the rate is 0.1+0.4 = 0.5; at 500 it is 0.9, clamped to 0.6; beyond
            // 1000 the first term is negative, so it is clamped to 0.4.
            scale_rate = (FightDistance - Vector3.Distance(bodyself.position, maincam.transform.position))/FightDistance + 0.4f;
            if (scale_rate < 0.4f)
            {
                scale_rate = 0.4f;
            }
            if (scale_rate > 0.6f)
            {
                scale_rate = 0.6f;
            }

            dirflagoffset = dirflagoffset * scale_rate;

            if (GlobalInf.gamemode == TASKMODE.chanllenge && ai_type == AI_TYPE.aiplane)
            {
                UIController.instance.ai_nameshow(Vector3.zero, TypeIndex, false);
            }
            UIController.instance.ai_showHP(Vector3.zero, TypeIndex, false);
            // In front of the camera, only the coordinates that overflow are pulled inside, each
            // to the margin.
            if (curscreenpos.z > 0)
            {
                UIscreenpos = curscreenpos;
                if (UIscreenpos.x < 0)
                {
                    UIscreenpos.x = dirflagoffset;
                }
                if (UIscreenpos.x > Screen.width)
                {
                    UIscreenpos.x = Screen.width - dirflagoffset;
                }
                if (UIscreenpos.y < 0)
                {
                    UIscreenpos.y = dirflagoffset;
                }
                if (UIscreenpos.y > Screen.height)
                {
                    UIscreenpos.y = Screen.height - dirflagoffset;
                }
                UIController.instance.ai_dirshow(UIscreenpos, TypeIndex, true, scale_rate, ai_type);
            }
            else
            {
                // Behind the camera the projection comes out mirrored, so x and y are flipped
                // around the screen size. The side is then decided by the sign of x in
                // camera-local space: positive pins the arrow to the right edge, otherwise to the
                // left. Only y is clamped.
                UIscreenpos = curscreenpos;
                UIscreenpos.x = Screen.width - UIscreenpos.x;
                UIscreenpos.y = Screen.height - UIscreenpos.y;

                if (maincam.transform.InverseTransformPoint(bodyself.position).x > 0)
                {
                    UIscreenpos.x = Screen.width - dirflagoffset;
                    if (UIscreenpos.y < 0)
                    {
                        UIscreenpos.y = dirflagoffset;
                    }
                    if (UIscreenpos.y > Screen.height)
                    {
                        UIscreenpos.y = Screen.height - dirflagoffset;
                    }
                }
                else
                {
                    UIscreenpos.x = dirflagoffset;
                    if (UIscreenpos.y < 0)
                    {
                        UIscreenpos.y = dirflagoffset;
                    }
                    if (UIscreenpos.y > Screen.height)
                    {
                        UIscreenpos.y = Screen.height - dirflagoffset;
                    }
                }
                UIController.instance.ai_dirshow(UIscreenpos, TypeIndex, true, scale_rate, ai_type);
            }
        }
    }

    /// <summary>
    /// Hides the name, HP and arrow markers that showHPanddir may have shown.
    /// </summary>
    public void disappearhp_dir()
    {
        if (GlobalInf.gamemode == TASKMODE.chanllenge && ai_type == AI_TYPE.aiplane)
        {
            UIController.instance.ai_nameshow(Vector3.zero, TypeIndex, false);
        }
        UIController.instance.ai_showHP(Vector3.zero, TypeIndex, false);
        UIController.instance.ai_dirshow(Vector3.zero, TypeIndex, false, 0.6f, AI_TYPE.aiplane);
    }

    /// <summary>
    /// The two minimap calls differ only in the final flag, false here and true in minimapflag_dis.
    /// </summary>
    public void minimapflag()
    {
        minimapcontroller.instance.show_flag(ai_type, m_transform.position, m_transform.eulerAngles.y, minimapindex, false);
    }

    public void minimapflag_dis()
    {
        minimapcontroller.instance.show_flag(ai_type, m_transform.position, m_transform.eulerAngles.y, minimapindex, true);
    }

    public void showframe()
    {
        curscreenpos = maincam.WorldToScreenPoint(bodyself.position);
        if (curscreenpos.x > 0 && curscreenpos.y > 0 && curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0)
        {
            UIController.instance.ai_frameshow(curscreenpos, TypeIndex, true, ai_type);
        }
        else
        {
            UIController.instance.ai_frameshow(Vector3.zero, TypeIndex, false, AI_TYPE.aiplane);
        }
    }

    public void disappearframe()
    {
        UIController.instance.ai_frameshow(Vector3.zero, TypeIndex, false, AI_TYPE.aiplane);
    }

    /// <summary>
    /// Finds where along its own forward line this unit should aim to meet the player's bullet,
    /// storing the results in isaim and aimpos. Below AIspeed 10, or without a player transform, it
    /// simply aims at its own position.
    /// </summary>
    public Vector3 CalcAim()
    {
        aimpos = Vector3.zero;

        if (AIspeed < 10 || playertra == null) //子弹速度为零 或者玩家不在场景内
        {
            isaim = true;
            aimpos = bodyself.position;
        }
        else
        {
            targetDir = playertra.position - bodyself.position;
            angle = Vector3.Angle(targetDir, bodyself.forward);
            distence = targetDir.magnitude;
            // The bullet-to-unit speed ratio goes into a; for example, with playerbulletspeed 200
            // and AIspeed 100, GetPom receives 2 and 2.
            a = MyMath.GetPom(playerbulletspeed / AIspeed, 2);
            b = MyMath.GetRad(distence, angle);
            c = distence * distence;
            d = MyMath.GetDelta(a, b, c);

            isaim = (d >= 0) && (!float.IsNaN(d)) && (!float.IsInfinity(d));

            if (isaim)
            {
                // A negative r marks the shot as impossible; aimpos is still written here but is
                // replaced just below.
                r = MyMath.GetSqrtOfMath(a, b, d);
                if (r < 0)
                {
                    isaim = false;
                }
                aimpos = bodyself.position + bodyself.forward * r;
            }

            // The fallback also triggers when the computed point is exactly the world origin, so
            // an aim point at the origin is never returned.
            if (aimpos == Vector3.zero || !isaim)
            {
                aimpos = bodyself.position;
            }
        }

        return aimpos;
    }

    /// <summary>
    /// Same calculation as CalcAim, but against any point bulletpos and a given gunspeed, and with
    /// a lower speed threshold of 1 and no null check. It writes only tempaimpos and tempisaim,
    /// though it reuses the shared scratch terms.
    /// </summary>
    public Vector3 CalcAimPos(Vector3 bulletpos,float gunspeed)
    {
        tempaimpos = Vector3.zero;

        if (AIspeed < 1) //子弹速度为零
        {
            tempisaim = true;
            tempaimpos = bodyself.position;
        }
        else
        {
            targetDir = bulletpos - bodyself.position;
            angle = Vector3.Angle(targetDir, bodyself.forward);
            distence = targetDir.magnitude;
            a = MyMath.GetPom(gunspeed / AIspeed, 2);
            b = MyMath.GetRad(distence, angle);
            c = distence * distence;
            d = MyMath.GetDelta(a, b, c);

            tempisaim = (d >= 0) && (!float.IsNaN(d)) && (!float.IsInfinity(d));

            if (tempisaim)
            {
                r = MyMath.GetSqrtOfMath(a, b, d);
                if (r < 0)
                {
                    tempisaim = false;
                }
                tempaimpos = bodyself.position + bodyself.forward * r;
            }
        }

        if (tempaimpos == Vector3.zero || !tempisaim)
        {
            tempaimpos = bodyself.position;
        }

        return tempaimpos;
    }
    #endregion
}
