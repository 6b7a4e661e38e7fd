//车库武器种类
public enum weapontype{
	armour,		//装甲
	gun,		//机枪
	longrange,	//远程导弹
	multiple,	//多目标导弹
	miss,		//诱导弹
}
