/*
 * Static state shared across scenes. The menu's mode, level and challenge choice is read by the
 * battle's loader. SetBegin loads settings from PlayerPrefs. Flags such as gameover, loading_over
 * and isInternalInjury pass state between menu, loading and battle code. The screen-to-UI
 * conversions assume a UI 480 units high.
 */
using UnityEngine;

//全局信息，跨场景保存
public static class GlobalInf {
	//菜单选择的模式与关卡，带入游戏场景
	public static TASKMODE gamemode;
	public static int CurrentLevel;
	public static int chanllengeid;
	public static int chanllenge_mode;
	//当前飞机属性
	public static PlayerAtt CurPlayerAtt = new PlayerAtt();

	//设置，option写入PlayerPrefs，SetBegin读出
	public static PLANECTRLTYPE PlaneCtrlType;
	public static bool isinverty;
	public static bool ismusic = true;
	public static bool issfx = true;
	public static SetQuality CurrentQuality = SetQuality.level2;

	public static bool gamefirst;		//第一局教学
	public static bool menuuifirst;		//菜单教学中
	public static bool gameover;
	public static bool loading_over;
	public static bool ishavespeedsmoke = true;
	public static bool isInternalInjury;	//混战 敌机互相攻击

	//战场中心与AI飞行范围
	public static Vector3 centerpoint = Vector3.zero;
	public static int flyrange_AI = 8000;

	//屏幕像素与ui单位之比(ui高480)，ui宽
	public static float ratioReltoUI { get { return Screen.height / 480f; } }
	/// <summary>
	/// On a screen 1080 pixels high the ratio is 2.25, so a 1920-pixel-wide screen is about 853 UI
	/// units wide.
	/// </summary>
	public static float screenRatioWidth { get { return Screen.width / ratioReltoUI; } }

	public static string[] ai_names = {"Viper","Cobra","Raven","Ghost","Wolf","Hawk","Shark","Blade","Fang","Storm",
		"Reaper","Talon","Venom","Skull","Bandit","Havoc","Rogue","Spectre","Jackal","Scorpion"};
	public static string[] fri_names = {"Eagle","Falcon","Phoenix","Maverick","Ace","Knight","Lancer","Comet","Arrow","Guardian"};
	public static string[] tips = {
		"Upgrade armour and weapons in the garage to survive longer.",
		"Energy refills by 1 every 5 minutes.",
		"Collect 9 and 18 stars on an island to open its chests.",
		"Missile lures break an enemy missile lock.",
		"Switch between button and gravity control in Options.",
	};

	//进入菜单场景时调用
	public static void SetBegin(){
		//没有刚结束的战斗(冷启动)显示主菜单，战斗结束后显示结算指定的界面
		if(!gameover)
			MenuUIController.beginshow = BeginShow.main;

		// Missing keys fall back to button control, non-inverted Y, music and sound on, and the
		// first-game tutorial still pending.
		PlaneCtrlType = (PLANECTRLTYPE)PlayerPrefs.GetInt("controltype", 0);
		isinverty = PlayerPrefs.GetInt("isinverty", 0) == 1;
		ismusic = PlayerPrefs.GetInt("ismusic", 1) == 1;
		issfx = PlayerPrefs.GetInt("issfx", 1) == 1;
		gamefirst = PlayerPrefs.GetInt("gamefirst", 1) == 1;
	}
}
