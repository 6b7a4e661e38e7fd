/*
 * A friendly structure that reuses the base controller's damage, death and marker logic. Start or
 * Reset_Fri_AI runs init_build once per life to cache the transform and camera and to tag the
 * weapon as friendly; init_info then loads weapon damage and health from an Attribute. Each frame,
 * Update either runs the death timer and sinks the structure, or refreshes the target and every
 * two seconds hands it to the weapon when it is within twice FightDistance.
 */
using UnityEngine;

public class Fri_building : Fri_AIController {
    public WeaponFight weapon;
    /// <summary>
    /// Seconds since the weapon target was last updated.
    /// </summary>
    float intertime;
    public bool canFight;
    void Start () {
        init_build ();
    }
    public void init_build () {
        if (isinit) {
            return;
        }

        m_transform = this.transform;
        maincam = plane_smothfollow.instance.mainCam;
        effectpoint = bodyself;
        lowhpsmoke = null;
        explosionobj = null;

        if (canFight && weapon != null) {
            weapon.isfriendweapon = true;
            weapon.parent_num = TypeIndex;
        }

        isinit = true;
    }

    public void init_info (Attribute curatt) {
        isdie = false;
        Cur_att = curatt;
        if (weapon != null) {
            // Machine guns take the machgun damage and penetration; any other weapon takes the
            // missile values.
            if (weapon.ismachinegun) {
                weapon.hurtdamage = curatt.curweapon.machgun;
                weapon.penetrationVal = curatt.curweapon.machgun_pen;
            } else {
                weapon.hurtdamage = curatt.curweapon.missile;
                weapon.penetrationVal = curatt.curweapon.missile_pen;
            }

        }

        health_con.set_heal (curatt.curhealatt);
    }

    /// <summary>
    /// init_build runs fully here because GetDamage cleared isinit; the stored Cur_att is reapplied
    /// and the UI HP refreshed.
    /// </summary>
    public override void Reset_Fri_AI () {
        base.Reset_Fri_AI ();
        init_build ();
        init_info (Cur_att);
        changeHP ();
    }

    void Update () {
        if (isdie) {
            diedfun ();
            diedmove ();
            return;
        }

        findTarget ();
        if (canFight) {
            intertime += Time.deltaTime;
            if (intertime > 2) {
                intertime = 0f;
                if (targetTra != null) {
                    if (Vector3.Distance (m_transform.position, targetTra.position) < FightDistance * 2) {
                        if (weapon != null) {
                            weapon.fighttarget = targetTra;
                            weapon.target_ai = targetAI;
                        }
                    } else {
                        if (weapon != null) {
                            weapon.fighttarget = null;
                            weapon.target_ai = null;
                        }
                    }
                }
            }
        }
    }

    public void diedmove () {
        // Sinks 20 units per second along local down while the death timer runs.
        m_transform.Translate (0, Time.deltaTime * -20, 0);
    }
}
