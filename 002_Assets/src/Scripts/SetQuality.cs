//画质，按int与100/101比较
public enum SetQuality{
	level0 = 100,	//低
	level1,		//中
	level2,		//高
}
