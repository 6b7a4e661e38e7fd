/*
 * Drives the menu scene's UI. A single instance holds references to every menu panel. Each enable_
 * method activates a panel, and most of them push a MenuUIState onto MenuBackController; many
 * disable_ methods hide the panel and pop that state with BackMenuUIstate. On Start it shows the
 * loading panel and, after about 0.8 seconds, creates or hides the garage stand; firstshow later
 * opens the screen chosen by the static beginshow. Panels missing from the scene are built on
 * demand by loadui_res from Resources prefabs, and nextscene leaves for the game scene.
 */
using UnityEngine;
using System.Collections;
//菜单ui的管理类[单例模式控制]，初始化数据管理，传数据，参数设定

public enum BeginShow{
	level,		//直接上来的levelui
	level_energy,//停留上来的levelui
	main,		//直接上来的主菜单ui
	garage,		//直接上来的store
	challenge,	//直接上来的challenge
}

/// <summary>
/// Other scripts reach the menu UI through the static instance; beginshow is static so it can be
/// set before this scene loads and read when firstshow runs.
/// </summary>
public class MenuUIController : MonoBehaviour {
	//设置菜单ui状态
	
	public static BeginShow beginshow;
	//加载ui的父物体节点
	public Transform UIrootParent;

	//星球ui
	public ShowController showui;
	//基座对象
	public GameObject jikuobj;
	//基座对应的菜单摄像机
	public JikuCamera jikucam;
	
	//菜单加载ui
	public MenuLoad menuload;
	//状态栏ui
	public UplineUI uplineui;
	//车库ui
	public GarageUI garageui;
	//关卡选择ui
	public BattleUI battleui;
	//关卡界面
	public LevelUI levelui;
	//开始界面
	public StartUI startui;
	//主菜单ui
	public MainUI mainui;	
	//挑战ui
	public ChallengeUI challengeui; 
	//奖励ui
	public RewardUI rewardui;	
	//升级ui
	public UpgradeUI upgradeui;
	//提示框ui
	public hitinfoUI hitinfoui;
	//购买ui
	public ChargeUI chargeui;
	//显示飞机ui
	public ShowPieceUI showpieceui;
	//君衔ui
	public JunxianUI junxianui;
	//获得战机碎片UI
	public GetPieceUI getpieceui;
	//挑战详情ui
	public Chall_infoUI challinfoui;
	//退出客户端ui
	public ExitUI exitui;
	//签到奖励ui
	public DailyBonusUI dailybonusui;
	//option菜单
	public optionUI optionui;
	//制作人信息
	public CreditsUI creditsui;
	//打折促销ui
	public SaleUI saleui1;
	//抽奖促销ui
	public SaleUI saleui2;

	//特效ui
	public EffectUI effectui;
	//获得物品界面
	public GetRewards getreward;
	//宝箱物品界面
	public boxinfoUI boxinfoui;
	//获得广告奖励
	public ADrewards AdReward;
	//游戏说明界面
	public GuideUI guideui;

	/// <summary>
	/// Set in Awake only while empty, so a second controller in the scene keeps the first as
	/// instance; OnDestroy clears it.
	/// </summary>
	public static MenuUIController instance=null;

	/// <summary>
	/// Holds the object most recently instantiated by loadui_res; each load overwrites it.
	/// </summary>
	GameObject loadobj;

	void Awake () {
		if(instance==null)
			instance=this;

		// Runs in Awake, so it happens before any Start in the scene, including this class's own
		// Start.
		GlobalInf.SetBegin();

	}
	
	// Use this for initialization
	void Start () {
		Platform.cancleAllNotification();

		// The loading panel is shown and its state pushed first, so the menu state starts at
		// loading before anything else is enabled.
		enable_loading();

		StartCoroutine("initobj");
	}

	//初始化主菜单ui
	IEnumerator initobj(){
		
		// Waits about 0.8 seconds by adding each frame's delta time; yield return 0 resumes on the
		// next frame.
		float timer = 0f;
		while (timer < 0.8f)
		{
			yield return 0;
			timer +=Time.deltaTime;
		}
		
		//基座和摄像机基础信息
		if(jikuobj==null){
			// Used only when no stand was assigned in the inspector: the garage prefab is loaded
			// from Resources and its JikuCamera taken from the same object.
			jikuobj=Instantiate(Resources.Load("obj/garage")) as GameObject;
			jikucam=jikuobj.GetComponent<JikuCamera>();
		}
		// The stand always starts hidden; enable_jiku shows it when the garage opens.
		UnityVersionUtil.SetActiveRecursive(jikuobj,false);

	}

	//显示界面第一设置
	public void firstshow(){

		// Starts the menu music, then opens the screen named by beginshow; a value with no case
		// shows only the music.
		MonoInstance<AudioController>.instance.play(AudioType.Menu_BG,0);
		switch (beginshow) {
		case BeginShow.main:
			enable_upline();
			show_planetime();
			enable_mainui();
			break;
		case BeginShow.level:
			enable_upline();
			enable_mainui();
			// enable_mainui also loads battleui when the field is null, so calling it before
			// enable_battleui makes sure battleui exists; it is then hidden again and its state
			// popped before the battle screen opens.
			disable_mainui();
			enable_battleui();
			battleui.AutoEnterLevel();
		    break;
		case BeginShow.level_energy:
			enable_upline();
			enable_mainui();
			disable_mainui();
			enable_battleui();
			// Opens the battle screen with the charge panel in mode 2 on top instead of entering a
			// level.
			enable_chargeui(2);
			break;
		case BeginShow.challenge:
			enable_upline();
			enable_mainui();
			// Challenge and garage open through the main menu's own button handlers, passing null
			// as the sender.
			mainui.OnClickchallengeBtn(null);
		    break;
		case BeginShow.garage:
			enable_upline();
			enable_mainui();
			mainui.OnClickstoreBtn(null);
			break;
		default:
			break;
		}
		
	}

	//自动触发大转盘界面
	public void AutoSaleui(){
		// Returns to the home screen through MenuBackController before pressing the sale button,
		// so the sale panel opens from the main menu.
		MenuBackController.instance.HomeFun();
		mainui.OnClicksaleBtn(null);
	}

	//自动触发挑战场景
	public void AutoGotoui(int levelind){

		//关闭获得战机碎片界面
		disable_getpieceui();

		//如果正在打开停留界面先关闭
		if(MenuBackController.instance.curstate==MenuUIState.garageui){
			// A garage or upgrade screen still open is closed first; for upgrade, both the upgrade
			// panel and the garage underneath are closed, each popping its own state.
			disable_garage(true);
			show_planetime();
		}else if(MenuBackController.instance.curstate==MenuUIState.upgradeui){
			disable_upgradeui();
			disable_garage(true);
			show_planetime();
		}

		//星球显示
		if(levelind<0){
			// Negative values pick a non-level screen: -1, -2 and -3 open challenge tabs 1, 2 and
			// 3, -4 opens tab 0, and -5 opens reward panel 0. Any other negative value opens
			// nothing after the panels above are closed.
			switch (levelind){
			case -1:
				enable_challengeui(1);
				break;
			case -2:
				enable_challengeui(2);
				break;
			case -3:
				enable_challengeui(3);
				break;
			case -4:
				enable_challengeui(0);
				break;
			case -5:
				enable_rewardui(0);
				break;
			}

		}else{
			//关卡界面
			enable_battleui();
			// For a level, for example 4, the battle screen jumps to level 4 and then the start
			// panel for level 4 opens on top of it.
			battleui.AutoEnterGotoLevel(levelind);
				
			//显示点击星球界面
			enable_startui(levelind);
		}

	}
	
	//显示loading界面
	public void enable_loading(){
		menuload.enable();
		// Each enable_ below that calls ChangeMenuUIstate records its panel as the current state,
		// which MenuBackController uses for curstate checks such as the ones in AutoGotoui.
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.loading);
	}

	//显示星球ui
	public void show_planetime(){
		// The planet panel is optional, so both show and hide do nothing when showui is not set.
		if(showui!=null)
		   showui.enable();
	}

	//隐藏星球ui
	public void disappear_planetime(){
		if(showui!=null)
			showui.disable();
	}

	//特效ui界面
	public void enable_effectui(Vector3 start,int type){
		effectui.enable(start,type);
	}
	
	/////////////////////战机解锁界面////////////////////////
	
	//打折促销界面
	public void enable_saleui1(){
		// Skipped when sale1 is already the current state, so repeated calls neither reopen the
		// panel nor push the state twice.
		if(MenuBackController.instance.curstate!=MenuUIState.sale1){
			saleui1.enable();
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.sale1);
		}
	}

	//第二界面信息
	public void enable_getreward(int id,bool isone){
		getreward.enable(id,isone);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.getreward);
	}

	//广告奖励界面
	public void enable_adreward(){
		AdReward.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.ADReward);
	}

	public void disable_saleui1(){
		// No state change here, because SaleUI.disable pops the state itself.
		saleui1.disable();
	}
	
	/////////////////抽奖促销界面//////////////////////

	public void enable_saleui2(){
		if(MenuBackController.instance.curstate!=MenuUIState.sale2){
			// Same guard as sale1, keyed on the sale2 state.
			saleui2.enable();
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.sale2);
		}
	}

	public void disable_saleui2(){
		saleui2.disable();
	}

	////////////////////////制作组信息界面//////////////////////
	public void enable_creditsui(){
		creditsui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.creditsui);
	}

	public void disable_creditsui(){
		creditsui.disable();
	}


	////////////////////////option信息界面//////////////////////
	
	public void enable_optionui(){
		optionui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.optionui);
	}

	public void disable_optionui(){
		optionui.disable();
	}

	
	////////////////////////每日签到界面//////////////////////
	
	//每日签到界面
	public void enable_dailybonusui(){
		dailybonusui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.bonusui);
	}
	
	public void disable_dailybonusui(){
		dailybonusui.disable();
	}

	////////////////////////退出游戏界面//////////////////////
	
	//退出游戏界面
	public void enable_exitui(){
		exitui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.exitui);
	}
	
	public void disable_exitui(){
		exitui.disable();
	}

	public void enable_guideui(bool isone){
		// The guide panel opens without changing the menu state.
		guideui.enable(isone);
	}

	////////////////////////显示宝箱信息界面//////////////////////
	public void enable_boxinfoui(){
		boxinfoui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.boxinfo);
	}
	public void disable_boxinfoui(){
		boxinfoui.disable();
	}
	
	////////////////////////显示挑战详情界面//////////////////////

	//显示挑战详情界面信息
	public void enable_challinfoui(int id){
		challinfoui.enable(id);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.challinfo);
	}
	
	//关闭挑战详情界面
	public void disable_challinfoui(){
		challinfoui.disable();
	}

	////////////////////////获得战机碎片的展现界面//////////////////////
	
	//显示获得战机碎片的展现界面信息
	public void enable_getpieceui(PieceData pd){
		getpieceui.enable(pd);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.getpiece);
	}
	
	//关闭获得战机碎片的展现界面
	public void disable_getpieceui(){
		getpieceui.disable();
	}

	////////////////////////君衔界面//////////////////////

	//显示君衔界面
	public void enable_junxianui(){
		junxianui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.showjunxian);
	}
	
	//关闭君衔界面
	public void disable_junxianui(){
		junxianui.disable();
	}

	////////////////////////飞机界面//////////////////////

	//显示飞机界面信息
	public void enable_pieceui(PieceData pd){
		showpieceui.enable(pd);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.showpieceui);
	}

	//关闭飞机界面
	public void disable_pieceui(){
		showpieceui.disable();
	}
	
	////////////////////////提示框界面//////////////////////

	//显示提示框界面信息
	public void enable_hitinfoui(hitinfoid curid,string str=null){
		// The hint box opens without changing the menu state; str is optional and passed on as
		// given.
		hitinfoui.enable(curid,str);
	}

	////////////////////购买界面/////////////////////////
	//显示充值界面(2,库存不足提示界面)
	public void enable_chargeui(int num){
		//防止此界面上面的广告遮挡，这里先隐藏
		Platform.HideFeatureView();
		// The charge panel receives num as its mode; the feature view is hidden before it opens.
		chargeui.enable(num);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.chargeui);
	}
	
	//隐藏充值界面
	public void disable_chargeui(){
		chargeui.disable();
		// Unlike several hide methods above, closing charge, upgrade, reward, main, challenge,
		// start, battle and level panels also pops the menu state.
		MenuBackController.instance.BackMenuUIstate();	
	}

	/////////////////////升级界面////////////////////////
	
	//显示升级界面
	public void enable_upgradeui(int planeindex){
		upgradeui.enable(planeindex);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.upgradeui);
	}
	
	public void disable_upgradeui(){
		upgradeui.disable();
		MenuBackController.instance.BackMenuUIstate();	
	}
	
	/// <summary>
	/// With no argument the reward panel opens with item 1.
	/// </summary>
	public void enable_rewardui(int item=1){
		rewardui.enable(item);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.rewardui);
	}
	
	public void disable_rewardui(){
		rewardui.disable();
		MenuBackController.instance.BackMenuUIstate();	
	}
	
	/////////////////////主菜单界面////////////////////////
	public void enable_mainui(){
		mainui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.mainui);
		// Builds the battle panel from Resources the first time the main menu opens without one in
		// the scene.
		if(battleui==null)
			loadui_res(MenuUIState.battleui);
	}
	
	public void disable_mainui(){
		mainui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}

	//显示设置挑战界面
	public void enable_challengeui(int id=0){
		// An id of -1 is treated as 0, so both open the same challenge tab.
		if(id==-1){
			id=0;
		}
		// The feature view stays visible while the challenge panel is open and is hidden again in
		// disable_challengeui; the planet panel is hidden so it does not show behind.
		Platform.ShowFeatureView();

		disappear_planetime();

		challengeui.enable(id);

		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.challengeui);
	}
	
	public void disable_challengeui(){
		Platform.HideFeatureView();
		
		challengeui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}
	
	//显示开始界面
	public void enable_startui(int lvnum){
		// GlobalInf.menuuifirst decides whether the feature view is shown; the start and level
		// panels open either way.
		if(!GlobalInf.menuuifirst){//当没有进入关卡的时候才会打开
			Platform.ShowFeatureView();
		}

		startui.enable(lvnum);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.startui);
	}
	
	public void disable_startui(){
		startui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}
	
	////////////////////////////附加界面选择////////////////////////
	
	//显示场景选择界面
	public void enable_battleui(){
		// Loads the level panel ahead of time the first time the battle screen opens, so
		// enable_levelui has a panel to show.
		if(levelui==null)
			loadui_res(MenuUIState.levelui);
		
		disappear_planetime();
		
		battleui.enable();
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.battleui);
	}
	
	public void disable_battleui(){
		battleui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}
	
	//显示mapui界面
	public void enable_levelui(int lvnum){
		if(!GlobalInf.menuuifirst){
			Platform.ShowFeatureView();
		}

		levelui.enable(lvnum);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.levelui);
	}
	
	//隐藏levelui界面
	public void disable_levelui(){
		if(!GlobalInf.menuuifirst){
			Platform.HideFeatureView();
		}

		levelui.disable();
		MenuBackController.instance.BackMenuUIstate();
	}
	
	/////////////////////根据主界面对应基座状态显示////////////////////////
	
	//显示基座界面
	public void enable_jiku(){
		// The stand object is shown and hidden with all its children; jikuobj must exist, which
		// initobj ensures after its 0.8 second wait.
		UnityVersionUtil.SetActiveRecursive(jikuobj,true);
	}
	
	//隐藏基座界面
	public void disable_jiku(){
		UnityVersionUtil.SetActiveRecursive(jikuobj,false);
	}
	
	//显示车库界面
	public void enable_garage(int num){
		// Hides the planet panel and shows the stand before the garage panel opens, then records
		// the garage state.
		disappear_planetime();
		enable_jiku();
		garageui.enable(num);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.garageui);
	}
	
	//is true的话说明还要加载出来
	public void disable_garage(bool isres){
		// isres is passed unchanged to the garage panel; the stand is hidden and the state popped
		// in every case.
		garageui.disable(isres);
		disable_jiku();
		MenuBackController.instance.BackMenuUIstate();	
	}
	
	/////////////////////状态栏显示界面////////////////////////
	
	public void enable_upline(){
		uplineui.enable();
	}
	
	public void disable_upline(){
		uplineui.disable();
	}

	public void updateenergy(){
		// Refreshes the status bar energy, and the charge panel's energy count when one exists.
		uplineui.infoUpdate(false);
		if(chargeui!=null){
			chargeui.showenergynum();
		}
	}

	/////////////////////GameScene加载跳转///////////////////////

	public void nextscene(){
		// The feature view is hidden before leaving the menu. loadlevel is set to 2, which
		// Piece_item reads to send taps to GameUIController instead of this class.
		Platform.HideFeatureView();
		Application.LoadLevel(1);
		MidLoading.loadlevel=2;
		GlobalInf.gameover=false;
	}

	void OnDestroy () {
		// Clears the static reference so nothing reaches a destroyed controller.
		if(instance!=null)
			instance=null;
	}

	//!特殊方式加载ui资源
	public void loadui_res(MenuUIState needstate){

		// Each case instantiates a prefab from Resources under UI/menuui, parents it to
		// UIrootParent, resets local position to zero and local scale to one so it sits at the
		// root's origin, stores its component in the matching field and hides it. States with no
		// case load nothing. A call does not check whether the panel already exists, so callers
		// test the field for null first.
		switch(needstate){
		case MenuUIState.garageui:
			Debug.Log("garageui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/garageUI")) as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1, 1, 1);
			garageui=loadobj.GetComponent<GarageUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		case MenuUIState.battleui:
			loadobj=Instantiate(Resources.Load("UI/menuui/BattleUI")) as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1, 1, 1);
			battleui=loadobj.GetComponent<BattleUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		case MenuUIState.levelui:
			loadobj=Instantiate(Resources.Load("UI/menuui/LevelUI")) as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1, 1, 1);
			levelui=loadobj.GetComponent<LevelUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		case MenuUIState.startui:
			Debug.Log("startui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/StartUI")) as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1, 1, 1);
			startui=loadobj.GetComponent<StartUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		case MenuUIState.challengeui:
			Debug.Log("challengeui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/challengeUI")) as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1, 1, 1);
			challengeui=loadobj.GetComponent<ChallengeUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		case MenuUIState.rewardui:
			Debug.Log("garageui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/rewardUI")) as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1, 1, 1);
			rewardui=loadobj.GetComponent<RewardUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		case MenuUIState.upgradeui:
			Debug.Log("upgradeui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/upgradeUI")) as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1, 1, 1);
			upgradeui=loadobj.GetComponent<UpgradeUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		case MenuUIState.chargeui:
			Debug.Log("chargeui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/ChargeUI")) as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1, 1, 1);
			chargeui=loadobj.GetComponent<ChargeUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		case MenuUIState.showpieceui:
			Debug.Log("showpieceui load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/PieceUI")) as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1, 1, 1);
			showpieceui=loadobj.GetComponent<ShowPieceUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		case MenuUIState.showjunxian:
			Debug.Log("showjunxian load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/JunxianUI")) as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1, 1, 1);
			junxianui=loadobj.GetComponent<JunxianUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		case MenuUIState.getpiece:
			Debug.Log("getpiece load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/GetPieceUI")) as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1, 1, 1);
			getpieceui=loadobj.GetComponent<GetPieceUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		case MenuUIState.challinfo:
			Debug.Log("challinfo load......");
			loadobj=Instantiate(Resources.Load("UI/menuui/chall_infoUI")) as GameObject;
			loadobj.transform.parent=UIrootParent;
			loadobj.transform.localPosition=Vector3.zero;
			loadobj.transform.localScale=new Vector3(1, 1, 1);
			challinfoui=loadobj.GetComponent<Chall_infoUI>();
			UnityVersionUtil.SetActiveRecursive(loadobj,false);
			break;
		default:
			break;
		}

	}

}
