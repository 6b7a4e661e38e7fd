//飞机的解锁和装备存档
[System.Serializable]
public struct DataSave_Plane
{
	public int islock;			//0 解锁 1 未解锁
	public int armourtype;		//装备的装甲
	public int guntype;			//装备的机枪
	public int longtype;		//装备的远程导弹
	public int multipletype;	//装备的多目标导弹 -1 无
	public int misstype;		//装备的诱导弹 -1 无
}
