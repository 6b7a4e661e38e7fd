/*
 * Serializable daily task record: an id, a text string, and one reward type with its amount.
 */
using System;
using UnityEngine;

[Serializable]
public class DailyData
{
    public int id;
    public string docstr;
    public int rewardtype;
    public int rewardnum;
}
