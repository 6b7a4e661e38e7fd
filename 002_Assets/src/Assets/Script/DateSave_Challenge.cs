//挑战次数存档
[System.Serializable]
public struct DateSave_Challenge
{
	public int challengenum;		//剩余挑战次数
	public string challengetime;	//开始恢复次数的时间
}
