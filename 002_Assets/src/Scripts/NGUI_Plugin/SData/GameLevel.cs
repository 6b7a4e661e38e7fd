/*
 * Serializable level configuration: GameLevel holds the map setup, energy cost, success rewards,
 * step and star ids and drop entries, and level_info holds a reward-side subset with a levelflag.
 * LevelStar, DropItem, levellock, LevelBox and RewardItem are small records used by or alongside
 * these.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class GameLevel
{
    public int island;//岛屿样式
    public PosRot start_pr;
    public Vector3 center;
    public int jidi1id;
    public int jidi2id;
    public int energy;
    public int success_exp;
    public int success_gold;
    /// <summary>
    /// The number passed to each list is only its initial capacity; the lists start empty, so
    /// gamestepid[0] throws ArgumentOutOfRangeException until values are added.
    /// </summary>
    public List<int> gamestepid = new List<int>(3);
    public List<int> starid = new List<int>(3);
    public List<DropItem> dropitem = new List<DropItem>(2);

    
}
[Serializable]
public class level_info
{
    public int success_exp;
    public int success_gold;
    public int energy;
    public int levelflag;
    public List<int> starid = new List<int>(3);
    public List<DropItem> dropitem = new List<DropItem>(2);
}



[Serializable]
public class LevelStar 
{
    public int ID;
    public int type;
    public int sontype;
}
[Serializable]
public class DropItem 
{
    public int dropid;
    public int gailv;
}
[Serializable]
public class levellock 
{
    public int maxstar;
    public int moneybuy;
}

[Serializable]
public class LevelBox
{
    /// <summary>
    /// Capacities 2 and 3 only reserve space; both boxes start with no RewardItem entries.
    /// </summary>
    public List<RewardItem> boxone = new List<RewardItem>(2);
    public List<RewardItem> boxtwo = new List<RewardItem>(3);
}
[Serializable]
public class RewardItem
{
    public int typeid;
    public int num;
}
