/*
 * Serializable per-plane battle tallies (deaths and kills of planes, ships and buildings) keyed by
 * plane index, plus a bundle of NGUI label and sprite references for showing one row.
 */
using System;
using UnityEngine;

[Serializable]
public class FightInfo 
{
    
    public int diednum;

    public int killnum_plane;
    public int killnum_ship;
    public int killnum_build;
}

[Serializable]
public class planefightinfo
{
    public int planeindex;
    public FightInfo selfinfo ;
}

[Serializable]
public class UIfightinfo
{
    public UILabel name;
    public UILabel kill;
    public UILabel death;
    public UILabel build;
    public UISprite bg;
}
