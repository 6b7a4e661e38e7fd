/*
 * Serializable reward records: BoxData gives a gift-box item's quantity range and its chance of
 * being obtained, and BonusData gives a reward's item type and count.
 */
using System;
using UnityEngine;

[Serializable]
public class BoxData
{
    public int id;
    public int minnum;               //礼盒中道具所含的道具最小数量
    public int maxnum;               //礼盒中道具所含的道具最大数量
    public int gailv;                //获得该道具的概率
}

[Serializable]
public class BonusData
{
    public int type;                 //道具种类
    public int num;                  //道具数量
}
