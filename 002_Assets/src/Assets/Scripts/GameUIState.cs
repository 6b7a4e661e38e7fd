//战斗场景UI状态，gamebackctl返回键使用
public enum GameUIState
{
	/// <summary>
	/// normal is the first member, so a default GameUIState value is normal.
	/// </summary>
	normal,		//游戏中(默认状态，加载结束后返回到此)
	loading,	//加载
	pauselevel,	//关卡暂停
	pausedtb,	//据点模式暂停
	pauseffa,	//自由模式暂停
	pausesur,	//生存模式暂停
	pausetdm,	//组队模式暂停
	option,		//设置
	result,		//结算
	piece,		//展示道具
	rank,		//飞机战绩
	rate,		//评分
	inter,		//任务说明
	relive,		//复活
}
