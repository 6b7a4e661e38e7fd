//游戏模式：关卡(剧情)或挑战
public enum TASKMODE{
	level,		//关卡
	chanllenge,	//挑战 6生存 7团队 8基地 9混战
	normal = level,	//普通战斗即关卡
}
