//武器的解锁和等级存档
[System.Serializable]
public struct weaponlock
{
	public int islock;	//0 解锁 1 未解锁
	public int curlv;	//当前等级
}
