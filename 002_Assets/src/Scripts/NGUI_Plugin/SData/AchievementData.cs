/*
 * Serializable achievement record: an id plus parallel three-slot arrays of required counts,
 * reward types and reward amounts, allocated in the constructor.
 */
using System;
using UnityEngine;

[Serializable]
public class AchievementData
{
    public int id;
    public int[] num;                //成就完成需要完成的数量
    public int[] rewardtype;         //奖励类型
    public int[] rewardnum;          //奖励数量

    public AchievementData()
    {
        num = new int[3];
        rewardtype = new int[3];
        rewardnum = new int[3];
    }
}
