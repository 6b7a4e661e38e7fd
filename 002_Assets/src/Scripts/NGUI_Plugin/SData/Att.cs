/*
 * Serializable data records for aircraft, their weapons and armour parts, and unlockable pieces;
 * they hold values only and have no behaviour. PlayerAtt bundles a plane index with a
 * player_weapon and a heal_att, while Attribute pairs a weapon_att with a heal_att. The part
 * classes weaopn_armour and weapon_gun keep their stats in ten-slot arrays that their constructors
 * allocate.
 */
using System;
using UnityEngine;

[Serializable]
public class Attribute
{
    public int ID;
    public int maxspeed;

    public weapon_att curweapon;
    public heal_att curhealatt;
}
[Serializable]
public class PlayerAtt
{
    public int planeindex;  //机型编号

    /// <summary>
    /// Created inline so a newly constructed PlayerAtt never starts with a null weapon or heal
    /// record.
    /// </summary>
    public player_weapon curweapon = new player_weapon();

    public heal_att curheal = new heal_att();

    
}

[Serializable]
public class player_weapon
{
    /// <summary>
    /// Each weapon kind uses the same four fields: a base value, a _pen value, a _max count and a
    /// float _fill_time; the pattern repeats for missile and missile_duo, while youdaodan has only
    /// one field.
    /// </summary>
    public int machgun;
    public int machgun_pen;
    public int machgun_max;
    public float machgun_fill_time;

    public int missile;
    public int missile_pen;
    public int missile_max;
    public float missile_fill_time;

    public int missile_duo;
    public int missile_duo_pen;
    public int missile_duo_max;
    public float missile_duo_fill_time;

    public int youdaodan;
}
[Serializable]
public class weapon_att
{
    public int machgun;
    public int machgun_pen;
    public int missile;
    public int missile_pen;
    public bool havemiss;
}

[Serializable]
public class heal_att
{
    public int maxhp;
    public int def;
}

[Serializable]
public class ctl_att
{
    public int takeoffspeed;
    public int maxspeedlimit;       //速度上限值
    public int maxspeed;        //基础最高速度
    public int accspeed;        //加速度
    public int rotatex;     //x轴扭转力度
    public int rotatey;     //y轴扭转力度
    public int bodyz;       //机身滚动x轴扭转力度
}

//机体外壳数据
[Serializable]
public class weaopn_armour
{
    public int id;
    public string name;     //配件名字
    public int[] hp ;          //生命值
    public int[] def;         //防御值
    public int[] levelupgold;    //升级需要的金币

    public int unlocktype;           //解锁需要什么
    public int unlocknum;            //解锁需要的数量

    public int planelevel;
    public float star;
    public weaopn_armour()
    {
        // hp, def and levelupgold are parallel arrays of ten entries each, read by the same index;
        // any index outside 0 to 9 throws IndexOutOfRangeException.
        hp = new int[10];
        def = new int[10];
        levelupgold=new int[10];
    }

}
//机炮数据
[Serializable]
public class weapon_gun
{
    public int id;
    public string name;     //配件名字
    public int[] att;
    public int[] pen;
    public int[] maxnum;        //初始化包里的子弹数量
    public float[] time;          //子弹补充的时间
    public int[] levelupgold;    //升级需要的金币

    public int unlocktype;           //解锁需要什么
    public int unlocknum;            //解锁需要的数量

    public int planelevel;
    public float star;

    public weapon_gun()
    {
        // All five stat arrays get ten slots and share one index; time is the only float array,
        // the others hold ints.
        att = new int[10];
        pen = new int[10];
        maxnum = new int[10];
        time = new float[10];
        levelupgold = new int[10];
    }

}
//导弹数据
[Serializable]
public class weapon_miss
{
    public int id;
    public string name;     //配件名字
    /// <summary>
    /// Unlike weapon_gun and weaopn_armour, a missile record keeps a single num value rather than
    /// per-index arrays.
    /// </summary>
    public int num;
    public int unlocktype;           //解锁需要什么
    public int unlocknum;            //解锁需要的数量
    public int planelevel;

    public float star;
}

//机体数据
[Serializable]
public class plane_buy 
{
    public int id;
    public string name;     //配件名字
    public int level;       //机体等级
  
    public int hp;          //机体生命值
    public int unlocklevel;    //需要解锁链接的机体等级

    public int unlocktype;           //解锁需要什么
    public int unlocknum;            //解锁需要的数量
    public int weapons;              //武器数量

    public float star;
}
//碎片化数据
[Serializable]
public class PieceData
{
    public int id;
    public int type;            //碎片化的类型  1:机体碎片  2：武器碎片  3:商城购买的材料
    public int templateid;      //对应的Att信息
    public string description;  //碎片描述
}
