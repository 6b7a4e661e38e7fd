/*
 * Holds the menu's data tables (levels, stars, challenge modes, planes, weapons, pieces and
 * rewards) and derives player stats and piece drop sources from them. The stat methods take a
 * plane's equipped type indices from MenuPlayerprefs.instance and look up each item's current
 * upgrade level there. They then use that level to index per-level arrays in these tables.
 * SetGlobalWeapon copies the results into GlobalInf.CurPlayerAtt. The piece lookups scan level and
 * challenge drop ids and mark each source locked or open against the player's curgamelevel.
 * join_level_star rewrites star ids into list positions in place.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// ExecuteInEditMode makes Awake and OnDestroy run in the editor too, so the static instance is
/// also set there.
/// </summary>
[ExecuteInEditMode]
public class MenuDataController : MonoBehaviour {

    public static MenuDataController instance;
    public List<level_info> levelinfo;
    public List<LevelStar> starinfo;
    public List<levellock> levellockinfo;
    public List<TDMData> tdmdata;
    public List<DTBData> dtbdata;
    public List<FFAData> ffadata;
    public List<SurData> surdata;
    public List<plane_buy> PlaneData;
    public List<weaopn_armour> ArmourData;
    public List<weapon_gun> MachineGunData;
    public List<weapon_gun> longmissileData;
    public List<weapon_gun> MultipleData;
    public List<weapon_miss> YoudaodanData;
    public List<PieceData> piecedata;
    public List<AchievementData> AchiData;
    public List<DailyData> DayData;
    public List<BoxData> Box_data;
    public List<BonusData> firstbonusdata;
    public List<BonusData> bonusdata;
    public List<LevelBox> levelboxdata;

    /// <summary>
    /// The first controller to wake becomes the shared instance, and later ones leave it unchanged.
    /// </summary>
    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    /// <summary>
    /// 将每关的ID与星星列表对应
    /// </summary>
    public void list_join()
    {
        join_level_star();
        
    }

    /// <summary>
    /// For every level, each starid other than -1 is replaced by the position of the star whose ID
    /// matches. For example, an ID of 12 found at starinfo[3] becomes 3. After this runs, starid
    /// holds positions, not IDs, so a second call would look those positions up as IDs. A missing
    /// ID is logged and left unchanged, and nothing is logged when starinfo is empty.
    /// </summary>
    public void join_level_star()
    {
        for (int i = 0; i < levelinfo.Count; i++)
        {
            for (int j = 0; j < levelinfo[i].starid.Count; j++)
            {
                if (levelinfo[i].starid[j] != -1)
                {
                    for (int k = 0; k < starinfo.Count; k++)
                    {
                        if (levelinfo[i].starid[j] == starinfo[k].ID)
                        {
                            levelinfo[i].starid[j] = k;
                            break;
                        }
                        else if (k == starinfo.Count - 1)
                        {
                            Debug.Log(" can not find the ID:level--star");
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Clears the shared reference whenever it is set.
    /// </summary>
    void OnDestroy()
    {
        if (instance != null)
            instance = null;
    }

    /// <summary>
    /// Sums the machine gun attack with the long-range and multiple attacks, where each comes from
    /// that weapon's att array indexed by its current upgrade level. The long-range and multiple
    /// weapons count only when their type is not -1. For example, gun att 10 plus long 30 with
    /// multipletype -1 gives 40.
    /// </summary>
    public int Getplane_atk(int curplane)
    {
        int att = 0;
        int index = MenuPlayerprefs.instance.DS_Plane[curplane].guntype;
        // The type index selects both the weapon data row and its lock entry, which supplies
        // curlv.
        att += MachineGunData[index].att[MenuPlayerprefs.instance.gunlock[index].curlv];
        index = MenuPlayerprefs.instance.DS_Plane[curplane].longtype;
        if (index != -1)
        {
            att += longmissileData[index].att[MenuPlayerprefs.instance.longlock[index].curlv];
        }
        index = MenuPlayerprefs.instance.DS_Plane[curplane].multipletype;
        if (index != -1)
        {
             att += MultipleData[index].att[MenuPlayerprefs.instance.multiplelock[index].curlv];
        }
        return att;
    }

    /// <summary>
    /// Defense here is the plane's base hp plus the armour hp at its current level. PlaneData is
    /// indexed by the same curplane as DS_Plane.
    /// </summary>
    public int Getplane_def(int curplane)
    {
        int def = 0;
        int index = MenuPlayerprefs.instance.DS_Plane[curplane].armourtype;
        def = PlaneData[curplane].hp + ArmourData[index].hp[MenuPlayerprefs.instance.armourlock[index].curlv];
        return def;
    }

    /// <summary>
    /// A type of -1 sets only the matching max count to 0. The other fields for that weapon keep
    /// whatever values they held before.
    /// </summary>
    public void SetGlobalWeapon(int curplane)
    {
        int index = MenuPlayerprefs.instance.DS_Plane[curplane].armourtype;
        GlobalInf.CurPlayerAtt.curheal.maxhp = PlaneData[curplane].hp + ArmourData[index].hp[MenuPlayerprefs.instance.armourlock[index].curlv];
        GlobalInf.CurPlayerAtt.curheal.def = ArmourData[index].def[MenuPlayerprefs.instance.armourlock[index].curlv];
        index = MenuPlayerprefs.instance.DS_Plane[curplane].guntype;
        GlobalInf.CurPlayerAtt.curweapon.machgun = MachineGunData[index].att[MenuPlayerprefs.instance.gunlock[index].curlv];
        GlobalInf.CurPlayerAtt.curweapon.machgun_pen = MachineGunData[index].pen[MenuPlayerprefs.instance.gunlock[index].curlv];
        GlobalInf.CurPlayerAtt.curweapon.machgun_max = MachineGunData[index].maxnum[MenuPlayerprefs.instance.gunlock[index].curlv];
        GlobalInf.CurPlayerAtt.curweapon.machgun_fill_time = MachineGunData[index].time[MenuPlayerprefs.instance.gunlock[index].curlv];

        index = MenuPlayerprefs.instance.DS_Plane[curplane].longtype;
        if (index == -1)
            GlobalInf.CurPlayerAtt.curweapon.missile_max = 0;
        else
        {
            GlobalInf.CurPlayerAtt.curweapon.missile = longmissileData[index].att[MenuPlayerprefs.instance.longlock[index].curlv];
            GlobalInf.CurPlayerAtt.curweapon.missile_pen = longmissileData[index].pen[MenuPlayerprefs.instance.longlock[index].curlv];
            GlobalInf.CurPlayerAtt.curweapon.missile_max = longmissileData[index].maxnum[MenuPlayerprefs.instance.longlock[index].curlv];
            GlobalInf.CurPlayerAtt.curweapon.missile_fill_time = longmissileData[index].time[MenuPlayerprefs.instance.longlock[index].curlv];
        }

        index = MenuPlayerprefs.instance.DS_Plane[curplane].multipletype;
        if (index == -1)
            GlobalInf.CurPlayerAtt.curweapon.missile_duo_max = 0;
        else
        {
            GlobalInf.CurPlayerAtt.curweapon.missile_duo = MultipleData[index].att[MenuPlayerprefs.instance.multiplelock[index].curlv];
            GlobalInf.CurPlayerAtt.curweapon.missile_duo_pen = MultipleData[index].pen[MenuPlayerprefs.instance.multiplelock[index].curlv];
            GlobalInf.CurPlayerAtt.curweapon.missile_duo_max = MultipleData[index].maxnum[MenuPlayerprefs.instance.multiplelock[index].curlv];
            GlobalInf.CurPlayerAtt.curweapon.missile_duo_fill_time = MultipleData[index].time[MenuPlayerprefs.instance.multiplelock[index].curlv];
        }

        index = MenuPlayerprefs.instance.DS_Plane[curplane].misstype;
        if (index == -1)
            GlobalInf.CurPlayerAtt.curweapon.youdaodan = 0;
        else
        {
            // Unlike the other weapons, this count does not depend on an upgrade level.
            GlobalInf.CurPlayerAtt.curweapon.youdaodan = YoudaodanData[index].num;
        }
    }

    /// <summary>
    /// Linear search by templateid that returns the first match, or null if none matches.
    /// </summary>
    public PieceData Getpiece(int id)
    {
        for (int i = 0; i < piecedata.Count; i++)
        {
            if (piecedata[i].templateid == id)
            {
                return piecedata[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Treats id as a list position rather than a templateid. An id at or past Count prints a
    /// message and returns null.
    /// </summary>
    public PieceData Getdroppiece(int id)
    {
        if (id < piecedata.Count)
        {
            return piecedata[id];
        }
        else
        {
            MonoBehaviour.print("not found piece!");
            return null;
        }
    }

    /// <summary>
    /// Returns the stored list itself, so changes made by the caller affect Box_data.
    /// </summary>
    public List<BoxData> Getboxdata()
    {
        return Box_data;
    }

    /// <summary>
    /// Each level whose first or second drop slot matches pieceindex adds one entry, with curlv set
    /// to the level's position. The level is open when curgamelevel is at least that position. For
    /// example, curgamelevel 3 leaves level 5 locked. Every level must have at least two dropitem
    /// entries.
    /// </summary>
    public List<gotoinfo> Getpiecelevel(int pieceindex)
    {
        List<gotoinfo> infolist = new List<gotoinfo>();
        gotoinfo tempinfo = new gotoinfo();
        for (int i = 0; i < levelinfo.Count; i++)
        {
            if (levelinfo[i].dropitem[0].dropid == pieceindex)
            {
                tempinfo.curlv = i;
                if (MenuPlayerprefs.instance.curgamelevel >= i)
                    tempinfo.islock = false;
                else 
                    tempinfo.islock = true;
                infolist.Add(tempinfo);
            }
            else if (levelinfo[i].dropitem[1].dropid == pieceindex)
            {
                tempinfo.curlv = i;
                if (MenuPlayerprefs.instance.curgamelevel >= i)
                    tempinfo.islock = false;
                else
                    tempinfo.islock = true;
                infolist.Add(tempinfo);
            }
        }
        return infolist;
    }
    /// <summary>
    /// Checks only the first three entries of each mode list and adds at most one entry per mode.
    /// The curlv field carries a negative code instead of a level: -1 for dtb, -2 for ffa, -3 for
    /// sur and -4 for tdm. Lock state compares curgamelevel with that challenge's openlevel.
    /// </summary>
    public List<gotoinfo> Getpiecechallenge(int pieceindex)
    {
        List<gotoinfo> infolist = new List<gotoinfo>();
        gotoinfo tempinfo = new gotoinfo();        
        for (int i = 0; i < 3; i++)
        {
            if (dtbdata[i].challdata.dropitem.dropid == pieceindex)
            {
                tempinfo.curlv = -1;
                if (MenuPlayerprefs.instance.curgamelevel >= dtbdata[i].challdata.openlevel)
                    tempinfo.islock = false;
                else
                    tempinfo.islock = true;
                infolist.Add(tempinfo);
                break;
            }
        }
        for (int i = 0; i < 3; i++)
        {
            if (ffadata[i].challdata.dropitem.dropid == pieceindex)
            {
                tempinfo.curlv = -2;
                if (MenuPlayerprefs.instance.curgamelevel >= ffadata[i].challdata.openlevel)
                    tempinfo.islock = false;
                else
                    tempinfo.islock = true;
                infolist.Add(tempinfo);
                break;
            }
        }
        for (int i = 0; i < 3; i++)
        {
            if (surdata[i].challdata.dropitem.dropid == pieceindex)
            {
                tempinfo.curlv = -3;
                if (MenuPlayerprefs.instance.curgamelevel >= surdata[i].challdata.openlevel)
                    tempinfo.islock = false;
                else
                    tempinfo.islock = true;
                infolist.Add(tempinfo);
                break;
            }
        }
        for (int i = 0; i < 3; i++)
        {
            if (tdmdata[i].challdata.dropitem.dropid == pieceindex)
            {
                tempinfo.curlv = -4;
                if (MenuPlayerprefs.instance.curgamelevel >= tdmdata[i].challdata.openlevel)
                    tempinfo.islock = false;
                else
                    tempinfo.islock = true;
                infolist.Add(tempinfo);
                break;
            }
        }
        return infolist;
    }

    /// <summary>
    /// Ids 6 to 9 select the sur, tdm, dtb and ffa lists, and any other id returns an empty list.
    /// Drop ids are kept in first-seen order without repeats, so drops 4, 2, 4 give pieces 4 and 2.
    /// </summary>
    public List<PieceData> GetChallgePiece(int id)
    {
        List<PieceData> templist = new List<PieceData>();
        List<int> mylist = new List<int>();
        int index = -1;
        switch (id)
        {
            case 6:
                for (int i = 0; i < surdata.Count; i++)
                {
                    index = surdata[i].challdata.dropitem.dropid;
                    if (mylist.IndexOf(index) == -1)
                        mylist.Add(index);
                }
                break;
            case 7:
                for (int i = 0; i < tdmdata.Count; i++)
                {
                    index = tdmdata[i].challdata.dropitem.dropid;
                    if (mylist.IndexOf(index) == -1)
                        mylist.Add(index);
                }
                break;
            case 8:
                for (int i = 0; i < dtbdata.Count; i++)
                {
                    index = dtbdata[i].challdata.dropitem.dropid;
                    if (mylist.IndexOf(index) == -1)
                        mylist.Add(index);
                }
                break;
            case 9:
                for (int i = 0; i < ffadata.Count; i++)
                {
                    index = ffadata[i].challdata.dropitem.dropid;
                    if (mylist.IndexOf(index) == -1)
                        mylist.Add(index);
                }
                break;
        }
        for (int i = 0; i < mylist.Count; i++)
        {
            // Like Getdroppiece, the drop id is used as a position in piecedata.
            templist.Add(piecedata[mylist[i]]);
        }
        return templist;

    }
}
