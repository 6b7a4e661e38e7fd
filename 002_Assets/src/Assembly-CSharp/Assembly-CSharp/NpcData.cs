/*
 * Serializable record of four integer NPC fields for Unity's serializer.
 */
using System;

[Serializable]
public class NpcData
{
	public int ID;
	public int npctype;
	public int npcmode;
	public int attribute_id;
}
