//碎片获得途径
[System.Serializable]
public struct gotoinfo
{
	public int curlv;		//关卡 -1 DTB -2 FFA -3 Survival -4 TDM -5 宝箱
	public bool islock;
}
