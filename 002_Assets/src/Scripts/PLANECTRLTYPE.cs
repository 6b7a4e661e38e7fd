//操控方式，存于PlayerPrefs "controltype"
public enum PLANECTRLTYPE{
	BUTTON,		//摇杆按钮 0
	GRAVITY,	//重力感应 1
}
