/*
 * Serializable configuration for challenge game modes. ChallengeData carries the opening level,
 * energy cost and rewards plus one DropItem; GameChaInfo carries the island, start position,
 * centre and two base ids. DTBData, TDMData and FFAData each pair a plane attribute index with
 * these two records, DTBData adding building and ship attribute lists, while SurData has no plane
 * index and adds enemy and per-reward lists instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


[Serializable]
public class ChallengeData
{
    public int openlevel;

    public int energy;
    public int exp;
    public int diamond;
    public int money;

    public int falseexp;//跟exp类似
    public int falsemoney;

    public DropItem dropitem = new DropItem();//掉落数据 

}

[Serializable]
public class GameChaInfo 
{
    public int island;//岛屿样式
    public PosRot start_pr;
    public Vector3 center;
    public int jidi1id;
    public int jidi2id;
}
[Serializable]
public class DTBData
{
    public int planeatt;
    public ChallengeData challdata = new ChallengeData();
    public GameChaInfo gcinfo = new GameChaInfo();

    public List<int> buildatt = new List<int>() ;
    public List<int> shipatt = new List<int>();

}
[Serializable]
public class TDMData
{
    public int planeatt;
    public ChallengeData challdata = new ChallengeData();
    public GameChaInfo gcinfo = new GameChaInfo();
}
[Serializable]
public class FFAData
{
    public int planeatt;
    public ChallengeData challdata = new ChallengeData();
    public GameChaInfo gcinfo = new GameChaInfo();
}
[Serializable]
public class SurData
{

    public ChallengeData challdata = new ChallengeData();
    public GameChaInfo gcinfo = new GameChaInfo();
    /// <summary>
    /// enemynum and enemyatt are separate lists, as are the five reward and probability lists
    /// below; nothing in this class keeps their lengths in step.
    /// </summary>
    public List<int> enemynum = new List<int>();
    public List<int> enemyatt = new List<int>();

    public List<int> explist = new List<int>();//增加的经验
    public List<int> moneylist = new List<int>();//增加的金币
    public List<int> gemlist = new List<int>();//增加的钻石
    public List<int> piecelist = new List<int>();//增加的碎片

    public List<int> gailvlist = new List<int>();//掉落的概率   
  
}
