/*
 * Base behaviour for a friendly unit (plane, ship or building) that tracks its own health, death
 * and on-screen markers. GetDamage is the single entry point for hits. Once the health controller
 * reports a kill, it flags the unit dead, reports to AIPool, pulls explosion and smoke effects
 * from EffectPool and pushes the new HP to the UI. diedfun must then run each frame so that, after
 * five seconds, the same effects return to the pool under the matching type and the object is
 * deactivated. showHPanddir and the minimap methods place the unit's markers by TypeIndex and
 * minimapindex, and CalcAimPos gives shooters a point along the unit's heading.
 */
using UnityEngine;
using System.Collections.Generic;

public class Fri_AIController : MonoBehaviour {
    /// <summary>
    /// Set by GetDamage on a kill; while true, further damage is ignored and subclasses run their
    /// death handling instead of normal behaviour.
    /// </summary>
    public bool isdie;
    public AI_TYPE fri_type;
    /// <summary>
    /// Base range in world units: showHPanddir scales off-screen markers against it, and
    /// Fri_building engages targets within twice this value.
    /// </summary>
    public float FightDistance = 2000;

    /// <summary>
    /// Point used for screen projection and aiming, and in Fri_building as the effect anchor.
    /// </summary>
    public Transform bodyself;
    public bool ismissileaim;//是否有导弹锁定
    public List<missilemove> curaimmissilelist = new List<missilemove> (); //当前锁定飞机的全部导弹

    public Transform m_transform;
    public float AIspeed;
    public Transform targetTra;
    public AIController targetAI;
    public float targettime;
    private Vector3 targetDir;
    private float angle; //航向和方向的夹角
    private float distence; //目标位置和当前飞机位置的距离
    /// <summary>
    /// a, b, c, d and r hold CalcAimPos intermediates; as fields they are overwritten by each call.
    /// </summary>
    private float a;
    private float b;
    private float c;
    private float d;
    private float r;
    public Attribute Cur_att;
    public HealthController health_con;
    public Camera maincam;
    /// <summary>
    /// Slot index for this unit's HP bar, name and direction flag in UIController; it is also
    /// passed to AIPool on death and used as the weapon's parent_num in Fri_building.
    /// </summary>
    public int TypeIndex;
    /// <summary>
    /// Slot for this unit's flag on the minimap.
    /// </summary>
    public int minimapindex;
    private Vector3 curscreenpos;

    /// <summary>
    /// Cleared on death so that the subclass initialiser runs again when the unit is reset.
    /// </summary>
    public bool isinit;
    /// <summary>
    /// Pooled effects held while active; a non-null value stops a second one being fetched, and
    /// diedfun returns and clears both.
    /// </summary>
    public Effectobj lowhpsmoke;
    public Effectobj explosionobj;
    public Transform effectpoint;
    /// <summary>
    /// Seconds accumulated by diedfun since death; reset to 0 when the five-second cleanup fires.
    /// </summary>
    public float diedtime;
    public FightInfo fightinfo;

    private Vector3 UIscreenpos;
    private float dirflagoffset;//从屏幕内进入到屏幕外的距离
    /// <summary>
    /// Marker scale between 0.4 and 0.6, computed from camera distance for off-screen units; it
    /// also shrinks dirflagoffset.
    /// </summary>
    private float scale_rate;

    /// <summary>
    /// Scratch result and validity flag for CalcAimPos.
    /// </summary>
    private Vector3 tempaimpos;
    private bool tempisaim;
    /// <summary>
    /// Counts a kill of the given type; every structure type, boss included, adds to killnum_build,
    /// and any type not listed is ignored.
    /// </summary>
    public void change_fightinfo (AI_TYPE diedtype) {
        switch (diedtype) {
            case AI_TYPE.aiplane:
                fightinfo.killnum_plane++;
                break;
            case AI_TYPE.aiship:
                fightinfo.killnum_ship++;
                break;
            case AI_TYPE.building:
                fightinfo.killnum_build += 1;
                break;
            case AI_TYPE.aibunker:
                fightinfo.killnum_build += 1;
                break;
            case AI_TYPE.aihgtw:
                fightinfo.killnum_build += 1;
                break;
            case AI_TYPE.aiboss:
                fightinfo.killnum_build += 1;
                break;
            case AI_TYPE.smallbuild:
                fightinfo.killnum_build += 1;
                break;
        }
    }

    public virtual void Reset_Fri_AI () {

    }

    /// <summary>
    /// Planes query the pool with true and other types with false; the query still runs after game
    /// over, but the result is then discarded so targetTra ends up null.
    /// </summary>
    public void findTarget () {
        if (fri_type == AI_TYPE.aiplane) {
            targetAI = AIPool.instance.calaitarget (m_transform.position, true, -1);
        } else {
            targetAI = AIPool.instance.calaitarget (m_transform.position, false, -1);
        }
        if (GlobalInf.gameover) {
            targetTra = null;
            return;
        }

        if (targetAI != null) {
            targetTra = targetAI.m_transform;
        } else {
            targetTra = null;
        }
    }

    /// <summary>
    /// Kills outright by dealing MaxHP with penetration equal to ArmorVal, passing -2 as the
    /// attacker id.
    /// </summary>
    public void Setdied () {
        GetDamage (health_con.MaxHP, health_con.ArmorVal, -2);
    }

    /// <summary>
    /// health_con.getDamage returns true when the hit is fatal, and only then do the death steps
    /// run; the low-HP smoke check and the UI refresh run on every call past the guard, including
    /// the fatal one.
    /// </summary>
    public void GetDamage (int hurt, int pene, int parent) {
        // Stops the same death from being counted twice or its effects replayed.
        if (isdie) {
            return;
        }

        if (health_con.getDamage (hurt, pene)) {
            isinit = false;
            isdie = true;
            fightinfo.diednum++;
            // Reports the death with the unit type, the attacker id and this unit's slot.
            AIPool.instance.check_fightinfo (fri_type, parent, TypeIndex);

            if (explosionobj == null) {
                // Bunker and hgtw units get no explosion; the effect type chosen here must match
                // the one diedfun recycles under.
                switch (fri_type) {
                    case AI_TYPE.aiplane:
                        explosionobj = EffectPool.instance.GetEffectObj (EFFECTTYPE.diedexplosion);
                        break;

                    case AI_TYPE.aiship:
                        explosionobj = EffectPool.instance.GetEffectObj (EFFECTTYPE.diedexplosion_ship);
                        break;

                    case AI_TYPE.aiboss:
                        explosionobj = EffectPool.instance.GetEffectObj (EFFECTTYPE.diedexplosion_ship);
                        break;

                    case AI_TYPE.building:
                        explosionobj = EffectPool.instance.GetEffectObj (EFFECTTYPE.diedexplosion_ship);
                        break;
                    case AI_TYPE.smallbuild:
                        explosionobj = EffectPool.instance.GetEffectObj (EFFECTTYPE.diedexplosion);
                        break;

                    default:
                        break;
                }

                if (explosionobj != null) {
                    // Attached at effectpoint with zero local offset and rotation, so it follows
                    // the unit, e.g. while a building sinks.
                    explosionobj.transform.parent = effectpoint;
                    explosionobj.transform.localPosition = Vector3.zero;
                    explosionobj.transform.localRotation = Quaternion.Euler (Vector3.zero);

                    if (!UnityVersionUtil.IsActive (explosionobj.gameObject)) {
                        UnityVersionUtil.SetActiveRecursive (explosionobj.gameObject, true);
                    }
                }
            }

            // Explosion sound chosen by type, each passed the distance from this unit to the
            // player's plane; bunker and hgtw units play none.
            switch (fri_type) {
                case AI_TYPE.aiplane:
                    MonoInstance<AudioController>.instance.play (AudioType.planeExplosion, Vector3.Distance (m_transform.position, PlaneMoveController.instance.m_transform.position));
                    break;

                case AI_TYPE.aiship:
                    MonoInstance<AudioController>.instance.play (AudioType.ShipExplosion, Vector3.Distance (m_transform.position, PlaneMoveController.instance.m_transform.position));
                    break;
                case AI_TYPE.aiboss:
                    MonoInstance<AudioController>.instance.play (AudioType.BuildExplosion, Vector3.Distance (m_transform.position, PlaneMoveController.instance.m_transform.position));
                    break;

                case AI_TYPE.building:
                    MonoInstance<AudioController>.instance.play (AudioType.BuildExplosion, Vector3.Distance (m_transform.position, PlaneMoveController.instance.m_transform.position));
                    break;
                case AI_TYPE.smallbuild:
                    MonoInstance<AudioController>.instance.play (AudioType.BuildExplosion, Vector3.Distance (m_transform.position, PlaneMoveController.instance.m_transform.position));
                    break;

                default:
                    break;
            }
        }

        // Smoke is fetched at most once while lowhpsmoke is held; planes, ships, hgtw units and
        // buildings get a type, other types none.
        if (health_con.check_lowhp () && lowhpsmoke == null) {
            switch (fri_type) {
                case AI_TYPE.aiplane:
                    lowhpsmoke = EffectPool.instance.GetEffectObj (EFFECTTYPE.lowhpsmoke);
                    break;

                case AI_TYPE.aiship:
                    lowhpsmoke = EffectPool.instance.GetEffectObj (EFFECTTYPE.lowhpsmoke_ship);
                    break;
                case AI_TYPE.aihgtw:
                    lowhpsmoke = EffectPool.instance.GetEffectObj (EFFECTTYPE.lowhpsmoke_building);
                    break;

                case AI_TYPE.building:
                    if (lowhpsmoke == null) {
                        lowhpsmoke = EffectPool.instance.GetEffectObj (EFFECTTYPE.lowhpsmoke_building);
                    }
                    break;

                default:
                    break;
            }

            if (lowhpsmoke != null) {
                lowhpsmoke.transform.SetParent (effectpoint);
                lowhpsmoke.transform.localPosition = Vector3.zero;
                lowhpsmoke.transform.localRotation = Quaternion.Euler (Vector3.zero);

                if (!UnityVersionUtil.IsActive (lowhpsmoke.gameObject)) {
                    UnityVersionUtil.SetActiveRecursive (lowhpsmoke.gameObject, true);
                }
            }
        }
        changeHP ();
    }

    /// <summary>
    /// Call every frame while dead: after more than 5 seconds of accumulated deltaTime it returns
    /// both effects to the pool, clears the references and deactivates the whole object.
    /// </summary>
    public void diedfun () {
        diedtime += Time.deltaTime;

        if (diedtime > 5) {
            diedtime = 0;
            if (lowhpsmoke != null) {
                switch (fri_type) {
                    case AI_TYPE.aiplane:
                        EffectPool.instance.RecycleEffect (EFFECTTYPE.lowhpsmoke, lowhpsmoke);
                        break;

                    case AI_TYPE.aiship:
                        EffectPool.instance.RecycleEffect (EFFECTTYPE.lowhpsmoke_ship, lowhpsmoke);
                        break;
                    case AI_TYPE.aihgtw:
                        EffectPool.instance.RecycleEffect (EFFECTTYPE.lowhpsmoke_building, lowhpsmoke);
                        break;

                    case AI_TYPE.building:
                        EffectPool.instance.RecycleEffect (EFFECTTYPE.lowhpsmoke_building, lowhpsmoke);
                        break;

                    default:
                        break;
                }
            }

            if (explosionobj != null) {
                switch (fri_type) {
                    case AI_TYPE.aiplane:
                        EffectPool.instance.RecycleEffect (EFFECTTYPE.diedexplosion, explosionobj);
                        break;

                    case AI_TYPE.aiship:
                        EffectPool.instance.RecycleEffect (EFFECTTYPE.diedexplosion_ship, explosionobj);
                        break;

                    case AI_TYPE.aiboss:
                        EffectPool.instance.RecycleEffect (EFFECTTYPE.diedexplosion_ship, explosionobj);
                        break;

                    case AI_TYPE.building:
                        EffectPool.instance.RecycleEffect (EFFECTTYPE.diedexplosion_ship, explosionobj);
                        break;
                    case AI_TYPE.smallbuild:
                        EffectPool.instance.RecycleEffect (EFFECTTYPE.diedexplosion, explosionobj);
                        break;

                    default:
                        break;
                }
            }

            // Cleared after recycling so the next life fetches fresh effects instead of touching
            // objects now owned by the pool.
            lowhpsmoke = null;
            explosionobj = null;

            UnityVersionUtil.SetActiveRecursive (this.gameObject, false);
        }
    }

    public void changeHP () {
        UIController.instance.fri_changeHP (TypeIndex, health_con.CurrentHP, health_con.MaxHP);
    }

    public void addmissile (missilemove mis) {
        curaimmissilelist.Add (mis);
    }

    /// <summary>
    /// mis must be in the list, because IndexOf returns -1 for a missing item and RemoveAt then
    /// throws ArgumentOutOfRangeException; the missile's lock flag is also cleared.
    /// </summary>
    public void decaimMissile (missilemove mis) {
        curaimmissilelist.RemoveAt (curaimmissilelist.IndexOf (mis));
        mis.ishaveaim = false;
    }

    /// <summary>
    /// On screen and in front of the camera, the HP bar (and, for planes in challenge mode, the
    /// name) follows the unit and the direction flag is hidden; otherwise HP and name are hidden
    /// and a direction flag is pinned near the screen edge.
    /// </summary>
    public void showHPanddir () {
        // Base edge margin in pixels scaled by the UI ratio; it is shrunk further by scale_rate
        // when off screen.
        dirflagoffset = 32f * GlobalInf.ratioReltoUI;

        curscreenpos = maincam.WorldToScreenPoint (bodyself.position);
        // z > 0 means in front of the camera; a point behind can still project inside the screen
        // bounds, so it is excluded.
        if (curscreenpos.x > 0 && curscreenpos.y > 0 && curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0) {
            if (GlobalInf.gamemode == TASKMODE.chanllenge && fri_type == AI_TYPE.aiplane) {
                UIController.instance.fri_nameshow (curscreenpos, TypeIndex);
            }

            UIController.instance.fri_showHP (curscreenpos, TypeIndex);
            UIController.instance.fri_dirshow (Vector3.zero, TypeIndex, false, 0.6f, AI_TYPE.aiplane);
        } else {

            // Closer units get larger flags: with FightDistance 2000, a unit 1800 away gives
            // 200/2000 + 0.4 = 0.5; 2000 or further clamps to 0.4, and 1600 or nearer clamps to
            // 0.6.
            scale_rate = (FightDistance - Vector3.Distance (bodyself.position, maincam.transform.position)) / FightDistance + 0.4f;
            if (scale_rate < 0.4f) {
                scale_rate = 0.4f;
            } else if (scale_rate > 0.6f) {
                scale_rate = 0.6f;
            }

            // E.g. ratio 1 gives 32 pixels, times 0.5 gives a 16-pixel margin.
            dirflagoffset = dirflagoffset * scale_rate;

            if (GlobalInf.gamemode == TASKMODE.chanllenge && fri_type == AI_TYPE.aiplane) {
                UIController.instance.fri_nameshow (Vector3.zero, TypeIndex, false);
            }

            UIController.instance.fri_showHP (Vector3.zero, TypeIndex, false);
            // Only the axes that fall outside the screen are pulled in to the margin; an axis
            // already in range keeps its projected value.
            if (curscreenpos.z > 0) {
                UIscreenpos = curscreenpos;
                if (UIscreenpos.x < 0) {
                    UIscreenpos.x = dirflagoffset;
                }
                if (UIscreenpos.x > Screen.width) {
                    UIscreenpos.x = Screen.width - dirflagoffset;
                }
                if (UIscreenpos.y < 0) {
                    UIscreenpos.y = dirflagoffset;
                }
                if (UIscreenpos.y > Screen.height) {
                    UIscreenpos.y = Screen.height - dirflagoffset;
                }
                UIController.instance.fri_dirshow (UIscreenpos, TypeIndex, true, scale_rate, fri_type);
            } else {
                // Behind the camera the projection comes out mirrored, so x and y are flipped
                // about the screen size first.
                UIscreenpos = curscreenpos;
                UIscreenpos.x = Screen.width - UIscreenpos.x;
                UIscreenpos.y = Screen.height - UIscreenpos.y;

                // Camera-local x picks the side: positive pins the flag to the right edge,
                // otherwise to the left; y is then clamped as in the front case.
                if (maincam.transform.InverseTransformPoint (bodyself.position).x > 0) {
                    UIscreenpos.x = Screen.width - dirflagoffset;
                    if (UIscreenpos.y < 0) {
                        UIscreenpos.y = dirflagoffset;
                    }
                    if (UIscreenpos.y > Screen.height) {
                        UIscreenpos.y = Screen.height - dirflagoffset;
                    }
                } else {
                    UIscreenpos.x = dirflagoffset;
                    if (UIscreenpos.y < 0) {
                        UIscreenpos.y = dirflagoffset;
                    }
                    if (UIscreenpos.y > Screen.height) {
                        UIscreenpos.y = Screen.height - dirflagoffset;
                    }
                }
                UIController.instance.fri_dirshow (UIscreenpos, TypeIndex, true, scale_rate, fri_type);
            }
        }
    }

    public void disappearhp_dir () {
        if (GlobalInf.gamemode == TASKMODE.chanllenge && fri_type == AI_TYPE.aiplane) {
            UIController.instance.fri_nameshow (Vector3.zero, TypeIndex, false);
        }

        UIController.instance.fri_showHP (Vector3.zero, TypeIndex, false);
        UIController.instance.fri_dirshow (Vector3.zero, TypeIndex, false, 0.6f, AI_TYPE.aiplane);
    }

    public void minimapshow () {
        minimapcontroller.instance.fri_show_flag (fri_type, m_transform.position, m_transform.eulerAngles.y, minimapindex);
    }

    /// <summary>
    /// Same call as minimapshow with the trailing flag set to true.
    /// </summary>
    public void minimapdis () {
        minimapcontroller.instance.fri_show_flag (fri_type, m_transform.position, m_transform.eulerAngles.y, minimapindex, true);
    }

    /// <summary>
    /// Returns a point on the unit's forward line at distance r, for a shot from bulletpos at
    /// gunspeed, derived from the speed ratio, the distance to bulletpos and the angle to the
    /// heading; a unit slower than 1 just returns its own position.
    /// </summary>
    public Vector3 CalcAimPos (Vector3 bulletpos, float gunspeed) {
        tempaimpos = Vector3.zero;

        if (AIspeed < 1f) {
            tempisaim = true;
            tempaimpos = bodyself.position;
        } else {
            // angle is measured between the line from the unit to bulletpos and the unit's
            // heading.
            targetDir = bulletpos - bodyself.position;
            angle = Vector3.Angle (targetDir, bodyself.forward);
            distence = targetDir.magnitude;
            a = MyMath.GetPom (gunspeed / AIspeed, 2);
            b = MyMath.GetRad (distence, angle);
            c = distence * distence;
            d = MyMath.GetDelta (a, b, c);
            // d is only usable when non-negative and finite; otherwise no point along the heading
            // is produced.
            tempisaim = (d >= 0 && !float.IsNaN (d) && !float.IsInfinity (d));
            if (tempisaim) {
                r = MyMath.GetSqrtOfMath (a, b, d);
                if (r < 0) {
                    tempisaim = false;
                }
                // Still computed when r is negative, but tempisaim is then false, so it is
                // replaced below.
                tempaimpos = bodyself.position + bodyself.forward * r;
            }
        }

        // A zero vector is also treated as no result, and the unit's own position is returned.
        if (tempaimpos == Vector3.zero || !tempisaim) {
            tempaimpos = bodyself.position;
        }
        return tempaimpos;
    }
}
