/*
 * Serializable data for one game step, holding its type, hint text, destination, time limit and
 * enemy and friendly NPC groups with their positions and rotations.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


[Serializable]
public class GameStep
{
    public int ID;
    public int steptype;
    public string hitinfo;
    public Vector3 despos;
    public float timelimit;
    public List<NPC_ID_num> enemy_id_num = new List<NPC_ID_num>();
    public List<NPC_ID_num> fri_id_num = new List<NPC_ID_num>();
}
[Serializable]
public class NPC_ID_num
{
    public int ID;
    public int num;
    public List<PosRot> pos_rot = new List<PosRot>();
}
