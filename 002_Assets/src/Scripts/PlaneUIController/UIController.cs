/*
 * Drives the in-flight HUD: it turns button presses into weapon, throttle and decoy flags on the
 * plane and movement controllers, and it places screen-space markers such as aim reticles, enemy
 * and ally names, HP bars, direction arrows, lock frames and the destination flag. Every marker
 * method takes a screen-pixel position, converts it to UI units around the screen centre, and uses
 * Vector3.zero to mean "park off-screen". init_list must fill the per-AI lists from the hierarchy
 * before any method indexed by num is used. Update drives the machine-gun aim check and clears the
 * fight log once it has gone stale, and most toggles compare against the current state first so
 * that sounds, animations and target assignments fire only on a change.
 */
using UnityEngine;
using System.Collections.Generic;
public class UIController : MonoBehaviour
{
	/// <summary>
	/// Shared reference set by the first UIController to wake; other scripts and this class's own
	/// callers reach the HUD through it.
	/// </summary>
	public static UIController instance;
	public UIweaponCDcon weaponUIcon;
	public UIEventListener accflagBtn;
	public UIEventListener decflagBtn;
	public UIAnchor speedanchor;
	public UIWidget speedwi;
	public UIWidget joystickwi;
	public UIEventListener machinegunbtn;
	public UIEventListener missilebtn;
	public UIEventListener singlemissilebtn;
	public UIEventListener youdaodanbtn;
	public UIEventListener pausebtn;
	public UIEventListener setbtn;
	public UISprite playerAimFlag;
	public UISprite aiAimFlag;
	private bool ishaveAim;
	private bool missilehaveAim;
	public GameObject timeobj;
	public UILabel timelabel;
	public bool ishavesingle;
	public bool ishavemultiple;
	public List<UISprite> dirflags;
	public List<UISprite> frameflags;
	public List<UISprite> frameflags_red;
	public List<UIPlayTween> frameflagsAnima;
	public UISprite frameflag_yellow;
	public UIPlayTween yellow_frameAnima;
	public List<UISprite> hplist;
	public List<UILabel> aiplanenames;
	public List<UILabel> friplanenames;
	public UISprite missile_red_flag;
	public UISprite missile_yellow_flag;
	public UIWidget youdaodan_flag;
	public List<UISprite> fri_hplist;
	public List<UISprite> fri_dirflags;
	public UISlider player_hp;
	public UISprite playerhp_for;
	public UILabel speedlabel;
	public UISprite heightsp;
	public TweenAlpha heightanima;
	public UILabel heightlabel;
	public TickMove speedtick;
	public TickMove heighttick;
	/// <summary>
	/// Counts messages added since the log was last cleared; once it reaches 3, each new message
	/// pushes out the oldest line.
	/// </summary>
	private int fightlinenum=0;
	/// <summary>
	/// Seconds since the last fight message; Update clears the log after 10.
	/// </summary>
	private float showfightinfo_time=0;
	private bool have_fightinfo=false;
	public UILabel hitinfo_label;
	public UILabel hitinfo_label_down;
	public TweenAlpha hitinfo_anim;
	public UIWidget missilelockwi;
	public UILabel fight_info;
	public List<UIhole> holes;
	public UIshake shakeui;
	public UISprite Desdirflag;
	public UIWidget Desflag;
	private List<string> str_list=new List<string>();
	/// <summary>
	/// Off-screen parking spot for markers that are hidden or have no position.
	/// </summary>
	Vector3 disappearPos=new Vector3(-1000,-1000,0);
	/// <summary>
	/// True only while the current machine-gun target is an aircraft; it picks the wider 45-unit
	/// snap radius in bulletfocusAIM.
	/// </summary>
	private bool curai_isplane=false;
	private float aimcheck_dis=0;
	public int holesnum;
	private int width_screen=0;
	private float scalerate;//对枪眼图片进行随机缩放
	/// <summary>
	/// Arms the low-altitude warning only after the plane has first climbed above 200, so a
	/// take-off at low height does not trigger it.
	/// </summary>
	private bool showheightwarning=false;
	/// <summary>
	/// Guards height_warning and height_normal so that the sound and animation change only on a
	/// transition.
	/// </summary>
	private bool iswarning=false;
	public Transform dirflag_parent;
	public Transform dirflagfri_parent;
	public Transform hp_parent;
	public Transform hpfri_parent;
	public Transform lockframe_parent;
	public Transform ai_name_parent;
	public Transform holeparent;
	private Color yellowcolor=new Color(255f/255,198f/255,0f);
	/// <summary>
	/// Keeps the yellow lock-frame animation from restarting every frame while the frame stays
	/// shown.
	/// </summary>
	private bool playanima_yes=false;
	/// <summary>
	/// First instance wins; a later duplicate keeps running but is not reachable through instance.
	/// </summary>
	void Awake(){
		if(instance==null)
			instance=this;
	}
	/// <summary>
	/// Rebuilds every per-AI list from the children of its parent transforms, so an index num in
	/// the show methods maps to the child at that position. Clearing first lets the method be
	/// called again without duplicate entries.
	/// </summary>
	public void init_list(){
		dirflags.Clear();
		frameflags.Clear();
		frameflags_red.Clear();
		frameflagsAnima.Clear();
		hplist.Clear();
		fri_hplist.Clear();
		fri_dirflags.Clear();
		aiplanenames.Clear();
		friplanenames.Clear();
		holes.Clear();
		foreach(Transform t in dirflag_parent){
			dirflags.Add(t.GetComponent<UISprite>());
		};
		// Only children named "bodyframe" become lock frames, and each one's children feed both
		// frameflags_red and frameflagsAnima. The num-based methods index frameflags and
		// frameflags_red with the same number, so the two lists line up only when every bodyframe
		// has exactly one child.
		foreach (Transform t_frame in lockframe_parent) {
			if(t_frame.name.Equals("bodyframe")){
				frameflags.Add(t_frame.GetComponent<UISprite>());
				foreach(Transform t1 in t_frame){
					frameflags_red.Add(t1.GetComponent<UISprite>());
					frameflagsAnima.Add(t1.GetComponent<UIPlayTween>());
				}
			}
			

		}
		foreach(Transform t2 in hp_parent){
			hplist.Add(t2.GetComponent<UISprite>());
		}
		foreach (Transform t_fri in hpfri_parent) {
			fri_hplist.Add(t_fri.GetComponent<UISprite>());
		}
		foreach (Transform t_fridir in dirflagfri_parent) {
			fri_dirflags.Add(t_fridir.GetComponent<UISprite>());
		}
		// Enemy and ally name labels share one parent and are told apart by object name; children
		// with any other name are ignored.
		foreach(Transform t3 in ai_name_parent){
			switch(t3.name){
				case "name":
					aiplanenames.Add(t3.GetComponent<UILabel>());
				break;
				case "name_fri":
					friplanenames.Add(t3.GetComponent<UILabel>());
				break;
			}
		}
		foreach (Transform t_hole in holeparent) {
			holes.Add(t_hole.GetComponent<UIhole>());
		}
	}
	
	/// <summary>
	/// Hooks the buttons: the weapon and throttle buttons use onPress so release events arrive too,
	/// while pause and settings react to clicks only.
	/// </summary>
	void Start(){
		accflagBtn.onPress+=pressacc;
		decflagBtn.onPress+=pressdec;
		machinegunbtn.onPress+=machineBtn;
		missilebtn.onPress+=missileBtn;
		singlemissilebtn.onPress+=singleMissileBtn;
		youdaodanbtn.onPress+=youdaodanBtn;
		pausebtn.onClick+=pausegame;
		setbtn.onClick+=settingBtn;
		setcontrollUI();
	}
	/// <summary>
	/// 根据玩家的控制模式设置ＵＩ
	/// </summary>
	public void setcontrollUI(){
		// In button mode the joystick is shown faded at 0.3 and the speed widget is anchored right
		// of centre; in any other mode the joystick is invisible and the speed widget moves to the
		// left side.
		if(GlobalInf.PlaneCtrlType==PLANECTRLTYPE.BUTTON){
			joystickwi.alpha=0.3f;
			speedanchor.relativeOffset=new Vector2(0.2f,-0.35f);
			speedanchor.enabled=true;
		}else{
			joystickwi.alpha=0;
			speedanchor.relativeOffset=new Vector2(-0.35f,-0.35f);
			speedanchor.enabled=true;
		}
	}
	void Update(){
		// ishaveAim is set by setAIaim, so the reticle distance check runs each frame only while
		// an AI is in the aim area.
		if(ishaveAim){
			bulletfocusAIM();
		}
		if(have_fightinfo){
			// Time.deltaTime scales with Time.timeScale, so the 10-second timeout stands still
			// while the game is paused.
			showfightinfo_time+=Time.deltaTime;
			if(showfightinfo_time>10){
				fight_info.text=null;
				fightlinenum=0;
				str_list.Clear();
				have_fightinfo=false;
			}
		}
	}
	/// <summary>
	/// 战斗信息显示
	/// </summary>
	/// <param name="str">String.</param>
	public void show_fight_info(string str){
		// Keeps at most three lines: with three already shown, a fourth message drops the first
		// one before it is appended.
		if(fightlinenum>=3){
			str_list.RemoveAt(0);
		}
		str_list.Add(str);
		// Rebuilds the label from the first entry and joins the rest with newlines, oldest line on
		// top.
		fight_info.text=str_list[0];
		for(int i=1;i<str_list.Count;i++){
			fight_info.text=fight_info.text+"\n"+str_list[i];
		}
		have_fightinfo=true;
		fightlinenum++;
		// Each new message restarts the 10-second display window.
		showfightinfo_time=0;
		
	}
	/// <summary>
	/// 游戏暂停
	/// </summary>
	/// <param name="btn">Button.</param>
	public void pausegame(GameObject btn){
		// A null btn means a call from code rather than from a click, so no click sound is played.
		if(btn!=null){
			AudioController.instance.play(AudioType.UI_BTN,0);
		}
		Time.timeScale=0;
		if(GlobalInf.gamemode==TASKMODE.level){//判断游戏模式是否为关卡
			GameUIController.instance.enable_pauseui_level();
		}else{
			// Challenge ids 6 to 9 each open their own pause screen; for any other challenge id
			// time stops but no pause screen is opened here.
			switch(GlobalInf.chanllengeid){
			case 6:
				GameUIController.instance.enable_pause_sur();
				break;
			case 7:
				GameUIController.instance.enable_pause_tdm();
				break;
			case 8:
				GameUIController.instance.enable_pause_dtb();
				break;
			case 9:
				GameUIController.instance.enable_pause_ffa();
				break;
			}
		}
	}
	/// <summary>
	/// 设置按钮被点击时
	/// </summary>
	/// <param name="btn">Button.</param>
	public void settingBtn(GameObject btn){
		Time.timeScale=0;
		AudioController.instance.play(AudioType.UI_BTN,0);
		GameUIController.instance.enable_optionui();
	}
	/// <summary>
	/// 诱导弹发射
	/// </summary>
	/// <param name="btn">Button.</param>
	/// <param name="ispress">If set to <c>true</c> ispress.</param>
	public void youdaodanBtn(GameObject btn,bool ispress){
		// The decoy icon's alpha doubles as its availability flag: planeisaim sets it to 1 only
		// while a missile lock is active and decoys remain.
		if(youdaodan_flag.alpha!=1){//没有诱导弹直接返回
			return;
		}
		if(weaponUIcon.cur_youdaodan>0&&ispress){
			plane_smothfollow.instance.youdaodanfire();
			// Launching a decoy clears the lock warning and dims the icon again, so a second press
			// does nothing until the next lock.
			planeisaim(false);
		}
	}
	/// <summary>
	/// 飞机是否被瞄锁住
	/// </summary>
	/// <param name="istrue">If set to <c>true</c> istrue.</param>
	public void planeisaim(bool istrue){
		// On a lock the warning panel and sound start, and the decoy icon lights up only if
		// cur_youdaodan is above zero; when the lock ends everything is reset and the icon is
		// dimmed to 0.3.
		if(istrue){//是
			missilelock_appear();
			AudioController.instance.play(AudioType.warning,0);
			if(weaponUIcon.cur_youdaodan==0){
				if(youdaodan_flag.alpha!=0.3f)
					youdaodan_flag.alpha=0.3f;
			}else{
				if(youdaodan_flag.alpha!=1){
					youdaodan_flag.alpha=1;
				}
			}
		}else{
			missilelock_disappear();
			if(youdaodan_flag.alpha!=0.3f)
				youdaodan_flag.alpha=0.3f;
			AudioController.instance.stop(AudioType.warning);
		}
	}
	/// <summary>
	/// 机枪按钮
	/// </summary>
	/// <param name="btn">Button.</param>
	public void machineBtn(GameObject btn,bool ispress){
		// The weapon widget's press flags always follow the button, but the plane gets a firing
		// flag only while cur_gun is above zero, so an empty gun never fires even when held.
		weaponUIcon.recgun=ispress;
		weaponUIcon.regunflag=ispress;
		if(weaponUIcon.cur_gun>0){
			plane_smothfollow.instance.machinegunFlag=ispress;
		}else{
			plane_smothfollow.instance.machinegunFlag=false;//用于飞机
		}
	}
	
	/// <summary>
	/// 导弹按钮
	/// </summary>
	/// <param name="btn">Button.</param>
	public void missileBtn(GameObject btn,bool ispress){
		// Same pattern as the machine gun: the widget follows the press, and the fire flag is
		// forced false when cur_missile is zero.
		weaponUIcon.recmissile=ispress;
		weaponUIcon.remissileflag=ispress;
		if(weaponUIcon.cur_missile>0){
			plane_smothfollow.instance.guidedmissileFlag=ispress;
		}else{
			plane_smothfollow.instance.guidedmissileFlag=false;
		}
	}
	/// <summary>
	/// Single-missile button; the fire flag is passed on only while cur_singlemissile is above
	/// zero.
	/// </summary>
	public void singleMissileBtn(GameObject btn,bool ispress){
		weaponUIcon.recsinglemissile=ispress;
		weaponUIcon.recsinglemissileflag=ispress;
		if(weaponUIcon.cur_singlemissile>0){
			plane_smothfollow.instance.singlemissileFlag=ispress;
		}else{
			plane_smothfollow.instance.singlemissileFlag=false;
		}
	}
	/// <summary>
	/// Sets the same accelerate flag on both movement scripts and lights the speed widget fully
	/// while held, dimming it back to 0.3 on release.
	/// </summary>
	public void pressacc(GameObject btn,bool ispress){
		PlaneMoveController.instance.accflagstate=ispress;
		plane_smothfollow.instance.accflag=ispress;
		if(ispress){
			speedwi.alpha=1;
		}else{
			speedwi.alpha=0.3f;
		}
	}
	/// <summary>
	/// Brake counterpart of pressacc, with the same widget highlighting.
	/// </summary>
	public void pressdec(GameObject btn,bool ispress){
		PlaneMoveController.instance.decflagstate=ispress;
		plane_smothfollow.instance.decflag=ispress;
		if(ispress){
			speedwi.alpha=1;
		}else{
			speedwi.alpha=0.3f;
		}
	}
	/// <summary>
	/// 玩家自己飞机的自瞄
	/// </summary>
	/// <param name="aimpos">Aimpos.</param>
	/// <param name="istrue">If set to <c>true</c> istrue.</param>
	public void SetPlayerAim(Vector3 aimpos,bool istrue){
		NGUITools.SetActive(playerAimFlag.gameObject,istrue);
		if(istrue){
			// Converts screen pixels to UI units around the centre: on a 1280x720 screen with
			// ratio 2, a point at (1000, 500) becomes ((1000-640)/2, (500-360)/2) = (180, 70).
			// Screen.width/2 is integer division.
			playerAimFlag.transform.localPosition =new Vector3((aimpos.x-Screen.width/2)/GlobalInf.ratioReltoUI,(aimpos.y-Screen.height/2)/GlobalInf.ratioReltoUI,0);
		}else{
			playerAimFlag.transform.localPosition =disappearPos;
		}
	}
	public void appearPlayeraim(){
		playerAimFlag.enabled=true;
	}
	public void disPlayeraim(){
		playerAimFlag.enabled=false;
	}
	/// <summary>
	/// 当AI进入被瞄准区域时开怪机枪自瞄
	/// </summary>
	/// <param name="aiaimpos">Aiaimpos.</param>
	/// <param name="istrue">If set to <c>true</c> istrue.</param>
	public void setAIaim(Vector3 aiaimpos,bool istrue,AI_TYPE typeai=AI_TYPE.aiplane){
		// ishaveAim stays true for non-aircraft targets too, so bulletfocusAIM still runs for
		// them, using the 30-unit radius, while their aim marker stays hidden.
		ishaveAim=istrue;
		if(typeai!=AI_TYPE.aiplane){
			curai_isplane=false;
			NGUITools.SetActive(aiAimFlag.gameObject,false);
		}else{
			curai_isplane=istrue;
			NGUITools.SetActive(aiAimFlag.gameObject,istrue);		
		}
		if(!istrue){
			aiAimFlag.transform.localPosition =disappearPos;
		}else{
			aiAimFlag.transform.localPosition =new Vector3((aiaimpos.x-Screen.width/2)/GlobalInf.ratioReltoUI,(aiaimpos.y-Screen.height/2)/GlobalInf.ratioReltoUI,0);
		}
		// A red reticle is reset to green and the gun target is cleared on every call; the next
		// Update's bulletfocusAIM turns it red again if the reticle is still close enough.
		if(playerAimFlag.color!=Color.green){//玩家瞄准框不为绿色时恢复为绿色，并清除当前机枪目标
			playerAimFlag.color=Color.green;
			plane_smothfollow.instance.curAI=null;
		}
	}
	/// <summary>
	/// 判断距离是否达到机枪自瞄射击距离
	/// </summary>
	public void bulletfocusAIM(){
		// The snap radius is in UI units between the two reticles: 45 for aircraft and 30 for
		// other AI.
		if(curai_isplane){//如果AI是飞行器
			aimcheck_dis=45;
		}else{//其他AI舰船
			aimcheck_dis=30;
		}
		// The reticle colour serves as the lock state, so curAI is assigned or cleared only when
		// the colour flips, not every frame.
		if(Vector3.Distance(playerAimFlag.transform.localPosition,aiAimFlag.transform.localPosition)<aimcheck_dis){
			if(playerAimFlag.color!=Color.red){
				playerAimFlag.color=Color.red;
				plane_smothfollow.instance.curAI=AIPool.instance.curaimAI;
			}
		}else{
			if(playerAimFlag.color!=Color.green){
				playerAimFlag.color=Color.green;
				plane_smothfollow.instance.curAI=null;
			}
		}
	}
	/// <summary>
	/// AI的名字显示
	/// </summary>
	/// <param name="namepos">Namepos.</param>
	/// <param name="num">Number.</param>
	/// <param name="istrue">If set to <c>true</c> istrue.</param>
	public void ai_nameshow(Vector3 namepos,int num,bool istrue){
		// The activity check keeps SetActive from running every frame when the state is unchanged.
		if(UnityVersionUtil.IsActive(aiplanenames[num].gameObject)!=istrue){
			NGUITools.SetActive(aiplanenames[num].gameObject,istrue);
		}
		if(namepos!=Vector3.zero){
			// The name is written once, with NGUI colour markup for red, and kept until the label
			// text is emptied again.
			if(aiplanenames[num].text.Equals(string.Empty)){
				aiplanenames[num].text="[FF0000]"+GlobalInf.ai_names[num]+"[-]";
			}
			// The added 35*ratio pixels become 35 UI units after the division, so the name sits 35
			// units above the AI's screen point.
			aiplanenames[num].transform.localPosition =new Vector3((namepos.x-Screen.width/2)/GlobalInf.ratioReltoUI,(namepos.y+35*GlobalInf.ratioReltoUI-Screen.height/2)/GlobalInf.ratioReltoUI,0);
		}else{
			aiplanenames[num].transform.localPosition =disappearPos;
		}
	}
	public void fri_nameshow(Vector3 namepos,int num,bool istrue=true){
		if(UnityVersionUtil.IsActive(friplanenames[num].gameObject)!=istrue){
			NGUITools.SetActive(friplanenames[num].gameObject,istrue);
		}
		if(namepos!=Vector3.zero){
			if(friplanenames[num].text.Equals(string.Empty)){
				// Ally names use the same markup, in blue, and are looked up by the same num index
				// in fri_names.
				friplanenames[num].text="[0000FF]"+GlobalInf.fri_names[num]+"[-]";
			}
			friplanenames[num].transform.localPosition =new Vector3((namepos.x-Screen.width/2)/GlobalInf.ratioReltoUI,(namepos.y+35*GlobalInf.ratioReltoUI-Screen.height/2)/GlobalInf.ratioReltoUI,0);
		}else{
			friplanenames[num].transform.localPosition =disappearPos;
		}
	}
	public void fri_showHP(Vector3 hppos,int num,bool istrue=true){
		NGUITools.SetActive(fri_hplist[num].gameObject,istrue);
		if(hppos!=Vector3.zero){
			// The 22*ratio offset places the bar 22 UI units above the ally, below the name
			// label's 35.
			fri_hplist[num].transform.localPosition=new Vector3((hppos.x-Screen.width/2)/GlobalInf.ratioReltoUI,(hppos.y+22*GlobalInf.ratioReltoUI-Screen.height/2)/GlobalInf.ratioReltoUI,0);
		}else{
			fri_hplist[num].transform.localPosition=disappearPos;
		}
	}
	public void fri_changeHP(int num,int curhp,int maxhp){
		// The float cast avoids integer division: 50 of 200 HP gives a fill of 0.25 rather than 0.
		fri_hplist[num].fillAmount=(float)curhp/maxhp;
	}
	/// <summary>
	/// 任务目的地的显示
	/// </summary>
	/// <param name="despos">Despos.</param>
	/// <param name="istrue">If set to <c>true</c> istrue.</param>
	/// <param name="scalerate">Scalerate.</param>
	public void Des_flagshow(Vector3 despos,bool istrue,float scalerate=0.6f){
		NGUITools.SetActive(Desflag.gameObject,istrue);
		if(despos!=Vector3.zero){
			Desflag.transform.localPosition=new Vector3((despos.x-Screen.width/2)/GlobalInf.ratioReltoUI,(despos.y-Screen.height/2)/GlobalInf.ratioReltoUI,0);
			// Scale defaults to 0.6 and is applied only when a position is given.
			Desflag.transform.localScale=new Vector3(scalerate,scalerate,scalerate);
		}else{
			Desflag.transform.localPosition =disappearPos;
		}
	}
	/// <summary>
	/// 任务目标方向指示
	/// </summary>
	/// <param name="despos">Despos.</param>
	/// <param name="istrue">If set to <c>true</c> istrue.</param>
	/// <param name="scalerate">Scalerate.</param>
	public void Des_dirshow(Vector3 despos,bool istrue,float scalerate=0.6f){
		NGUITools.SetActive(Desdirflag.gameObject,istrue);
		if(despos!=Vector3.zero){
			Desdirflag.transform.localPosition=new Vector3((despos.x-Screen.width/2)/GlobalInf.ratioReltoUI,(despos.y-Screen.height/2)/GlobalInf.ratioReltoUI,0);
			// Setting up to the arrow's own offset from screen centre turns the arrow to point
			// outward, toward the destination.
			Desdirflag.transform.up=Desdirflag.transform.localPosition;
			Desdirflag.transform.localScale=new Vector3(scalerate,scalerate,scalerate);
		}else{
			Desdirflag.transform.localPosition =disappearPos;
		}
	}
	/// <summary>
	/// 队友方向指示
	/// </summary>
	/// <param name="dirpos">Dirpos.</param>
	/// <param name="num">Number.</param>
	/// <param name="istrue">If set to <c>true</c> istrue.</param>
	/// <param name="scalerate">Scalerate.</param>
	public void fri_dirshow(Vector3 dirpos,int num,bool istrue,float scalerate=0.6f,AI_TYPE typeai=AI_TYPE.aiplane){
		NGUITools.SetActive(fri_dirflags[num].gameObject,istrue);
		if(dirpos!=Vector3.zero){
			if(typeai==AI_TYPE.aiplane){
				// Aircraft get the first arrow sprite and every other AI type the second; the name
				// is compared first so the sprite is set only on a change.
				if(fri_dirflags[num].spriteName!="DT_A_jiantou_01"){
					fri_dirflags[num].spriteName="DT_A_jiantou_01";
				}
			}else{
				if(fri_dirflags[num].spriteName!="DT_A_jiantou_02"){
					fri_dirflags[num].spriteName="DT_A_jiantou_02";
				}
			}
			fri_dirflags[num].transform.localPosition=new Vector3((dirpos.x-Screen.width/2)/GlobalInf.ratioReltoUI,(dirpos.y-Screen.height/2)/GlobalInf.ratioReltoUI,0);
			// Turns the arrow to point from the screen centre toward the ally.
			fri_dirflags[num].transform.up=fri_dirflags[num].transform.localPosition;
			fri_dirflags[num].transform.localScale=new Vector3(scalerate,scalerate,scalerate);
		}else{
			fri_dirflags[num].transform.localPosition =disappearPos;
		}
	}
	/// <summary>
	/// AI的HP显示
	/// </summary>
	/// <param name="hppos">Hppos.</param>
	/// <param name="num">Number.</param>
	/// <param name="istrue">If set to <c>true</c> istrue.</param>
	public void ai_showHP(Vector3 hppos,int num,bool istrue){
		NGUITools.SetActive(hplist[num].gameObject,istrue);
		if(hppos!=Vector3.zero){
			// Same placement as the ally bars: 22 UI units above the AI's screen point.
			hplist[num].transform.localPosition=new Vector3((hppos.x-Screen.width/2)/GlobalInf.ratioReltoUI,(hppos.y+22*GlobalInf.ratioReltoUI-Screen.height/2)/GlobalInf.ratioReltoUI,0);
		}else{
			hplist[num].transform.localPosition=disappearPos;
		}
	}
	public void changeHP(int num,int curhp,int maxhp){
		// Fill is current over max HP as a float, so 30 of 120 gives 0.25.
		hplist[num].fillAmount=(float)curhp/maxhp;
	}
	/// <summary>
	/// 玩家自己的血量显示
	/// </summary>
	/// <param name="curhp">Curhp.</param>
	/// <param name="maxhp">Maxhp.</param>
	public void change_playerHP(int curhp,int maxhp,bool is_bullet=false){
		// Values under 0.006 that are still above zero are raised to 0.006 so a sliver of the bar
		// stays visible; for example 1 of 500 HP gives 0.002, which is shown as 0.006. At zero or
		// below the foreground sprite is hidden.
		player_hp.value=(float)curhp/maxhp;
		if(player_hp.value<0.006f){
			if(player_hp.value>0){
				player_hp.value=0.006f;
			}else{
				if(playerhp_for.enabled==true){
					playerhp_for.enabled=false;
				}
				player_hp.value=0;
			}
		}else{
			if(playerhp_for.enabled==false){
				playerhp_for.enabled=true;
			}
		}
		// Every HP change shakes the HUD, and hits flagged as bullets also add a bullet-hole
		// decal.
		shakeui.showshake();
		if(is_bullet){
			show_holes();
		}
	}
	/// <summary>
	/// 飞机的飞行速度和飞行高度
	/// </summary>
	/// <param name="speed">Speed.</param>
	/// <param name="height">Height.</param>
	public void showspeedandheight(int speed,int height){
		speedlabel.text=speed+"kph";
		speedtick.scrollmove(speed);
		// Once armed, a height below 200 warns and 200 or more is normal; before arming, a height
		// above 200 arms the warning and the display stays normal.
		if(showheightwarning){//显示过高度警示
			if(height<200){
				height_warning();
			}else{
				height_normal();
			}
		}else{//没有显示过高度警示
			if(height>200){//高度比200高后才开启高度警示
				showheightwarning=true;
			}
			height_normal();
		}
		// The shown altitude is twice the passed height, clamped at zero; a height of 150 is shown
		// as 300m and -10 as 0m.
		height*=2;
		if(height<0){
			height=0;
		}
		heightlabel.text=height+"m";
		heighttick.scrollmove(height);
	}
	/// <summary>
	/// 飞机飞行高度过低警示
	/// </summary>
	public void height_warning(){
		// The red icon, the animation and the warning sound start only on entering the warning
		// state.
		if(!iswarning){
			heightsp.spriteName="CZ_A_BiaoShi_2";
			heightlabel.color=Color.red;
			heightanima.PlayForward();
			iswarning=true;
			AudioController.instance.play(AudioType.warning,0);
		}
	}
	/// <summary>
	/// 飞机高度状态的正常状态
	/// </summary>
	public void height_normal(){
		if(iswarning){
			heightsp.spriteName="CZ_A_BiaoShi_1";
			heightlabel.color=Color.white;
			// The tween is disabled and alpha set back to 1 so the icon does not stay frozen
			// partway through its fade.
			heightanima.enabled=false;
			heightsp.alpha=1;
			iswarning=false;
			// This stops the same warning sound type that planeisaim plays for missile locks.
			AudioController.instance.stop(AudioType.warning);
		}
		
	}
	/// <summary>
	/// AI的方向指示
	/// </summary>
	/// <param name="dirpos">Dirpos.</param>
	/// <param name="num">Number.</param>
	/// <param name="istrue">If set to <c>true</c> istrue.</param>
	/// <param name="scalerate">Scalerate.</param>
	public void ai_dirshow(Vector3 dirpos,int num,bool istrue,float scalerate=0.6f,AI_TYPE typeai=AI_TYPE.aiplane){
		NGUITools.SetActive(dirflags[num].gameObject,istrue);
		if(dirpos!=Vector3.zero){
			// Aircraft use the first arrow sprite and other AI the second, matching the ally
			// arrows.
			if(typeai==AI_TYPE.aiplane){
				if(dirflags[num].spriteName!="DT_A_jiantou_01"){
					dirflags[num].spriteName="DT_A_jiantou_01";
				}
			}else{
				if(dirflags[num].spriteName!="DT_A_jiantou_02"){
					dirflags[num].spriteName="DT_A_jiantou_02";
				}
			}
			dirflags[num].transform.localPosition=new Vector3((dirpos.x-Screen.width/2)/GlobalInf.ratioReltoUI,(dirpos.y-Screen.height/2)/GlobalInf.ratioReltoUI,0);
			dirflags[num].transform.up=dirflags[num].transform.localPosition;
			dirflags[num].transform.localScale=new Vector3(scalerate,scalerate,scalerate);
		}else{
			dirflags[num].transform.localPosition =disappearPos;
		}
	}
	/// <summary>
	/// 敌方锁定框的显示红色
	/// </summary>
	/// <param name="framepos">Framepos.</param>
	/// <param name="num">Number.</param>
	/// <param name="istrue">If set to <c>true</c> istrue.</param>
	/// <param name="typeai">Typeai.</param>
	public void ai_frameshow(Vector3 framepos,int num,bool istrue,AI_TYPE typeai=AI_TYPE.aiplane){
		NGUITools.SetActive(frameflags[num].gameObject,istrue);
		if(framepos!=Vector3.zero){
			// Bosses get their own lock-frame sprite; every other type uses the standard one.
			if(typeai==AI_TYPE.aiboss){
				if(frameflags[num].spriteName!="DT_A_suoDing_Boss"){
					frameflags[num].spriteName="DT_A_suoDing_Boss";
				}
			}else{
				if(frameflags[num].spriteName!="DT_A_suoDing_01"){
					frameflags[num].spriteName="DT_A_suoDing_01";
				}
			}
			frameflags[num].transform.localPosition=new Vector3((framepos.x-Screen.width/2)/GlobalInf.ratioReltoUI,(framepos.y-Screen.height/2)/GlobalInf.ratioReltoUI,0);
		}else{
			frameflags[num].transform.localPosition =disappearPos;
		}
	}
	/// <summary>
	/// 当距离一定时出现的锁定框_黄色
	/// </summary>
	/// <param name="framepos">Framepos.</param>
	/// <param name="num">Number.</param>
	/// <param name="istrue">If set to <c>true</c> istrue.</param>
	public void missileframe_yellow(Vector3 framepos,int num,bool istrue){
		if(istrue){
			if(ishavesingle){
				// The lock test measures from the enemy's current frame position to the player
				// reticle, with a threshold of 150 times ratioReltoUI.
				if(Vector3.Distance(frameflags[num].transform.localPosition,playerAimFlag.transform.localPosition)<150*GlobalInf.ratioReltoUI){
					frameflag_yellow.transform.localPosition=new Vector3((framepos.x-Screen.width/2)/GlobalInf.ratioReltoUI,(framepos.y-Screen.height/2)/GlobalInf.ratioReltoUI,0);
					// While the yellow frame is shown it takes the place of the body frame.
					if(frameflags[num].enabled){
						frameflags[num].enabled=false;
					}
					NGUITools.SetActive(frameflag_yellow.gameObject,true);
					if(!playanima_yes){
						yellow_frameAnima.Play(true);
						playanima_yes=true;				
					}
					// With single missiles left, the frame turns yellow and the aimed AI becomes
					// the missile target; with none left, the frame turns white and no target is
					// set.
					if(weaponUIcon.cur_singlemissile>0){
						if(frameflag_yellow.color!=yellowcolor){
							frameflag_yellow.color=yellowcolor;
						}
						if(!missile_yellow_flag.enabled){
							missile_yellow_flag.enabled=true;
						}
						plane_smothfollow.instance.missileCurAi=AIPool.instance.curaimAI;
					}else{
						if(frameflag_yellow.color!=Color.white){
							frameflag_yellow.color=Color.white;
						}
						if(missile_yellow_flag.enabled){
							missile_yellow_flag.enabled=false;
						}
						plane_smothfollow.instance.missileCurAi=null;
					}
				}else{
					NGUITools.SetActive(frameflag_yellow.gameObject,false);
					if(missile_yellow_flag.enabled){
						missile_yellow_flag.enabled=false;
					}
					// The body frame comes back only if the red multi-missile frame is not using
					// that slot, so the two lock styles do not overlap.
					if(!frameflags[num].enabled&&!frameflags_red[num].enabled){
						frameflags[num].enabled=true;
					}
					frameflag_yellow.transform.localPosition =disappearPos;
					plane_smothfollow.instance.missileCurAi=null;
					playanima_yes=false;
				}
			}else{
				NGUITools.SetActive(frameflag_yellow.gameObject,false);
				if(missile_yellow_flag.enabled){
					missile_yellow_flag.enabled=false;
				}
				if(!frameflags[num].enabled&&!frameflags_red[num].enabled){
					frameflags[num].enabled=true;
				}
				frameflag_yellow.transform.localPosition =disappearPos;
				plane_smothfollow.instance.missileCurAi=null;
				playanima_yes=false;
			}
		}else{
			// When the target is not shown, the yellow frame, its icon and the missile target are
			// all reset and the animation may play again next time.
			NGUITools.SetActive(frameflag_yellow.gameObject,false);
			if(missile_yellow_flag.enabled){
				missile_yellow_flag.enabled=false;
			}
			frameflag_yellow.transform.localPosition =disappearPos;
			plane_smothfollow.instance.missileCurAi=null;
			playanima_yes=false;
		}
	}
	/// <summary>
	/// 多管弹道导弹的锁定框_红色
	/// </summary>
	/// <returns><c>true</c>, if lockai was missilelocked, <c>false</c> otherwise.</returns>
	/// <param name="num">Number.</param>
	/// <param name="istrue">If set to <c>true</c> istrue.</param>
	public bool missilelockai_red(int num,bool istrue){
		if(istrue){
			if(ishavemultiple){
				if(UnityVersionUtil.IsActive(frameflags[num].gameObject)){
					if(Vector3.Distance(frameflags[num].transform.localPosition,playerAimFlag.transform.localPosition)<150*GlobalInf.ratioReltoUI){
						if(!frameflags_red[num].enabled){
							frameflags_red[num].enabled=true;
							frameflagsAnima[num].Play(true);
						}
						// The frame turns red while more missiles remain than AIs already locked:
						// 4 missiles with 3 locked gives red, while 3 with 3 locked gives white.
						if(weaponUIcon.cur_missile>plane_smothfollow.instance.curAIList.Count){
							if(frameflags_red[num].color!=Color.red){
								frameflags_red[num].color=Color.red;
							}
						}else{
							if(frameflags_red[num].color!=Color.white){
								frameflags_red[num].color=Color.white;
							}
						}

						if(frameflags[num].enabled){
							frameflags[num].enabled=false;
						}
						return true;
					}else{
						if(frameflags_red[num].enabled){
							frameflags_red[num].enabled=false;
						}
						// Every branch that drops the red frame restores the body frame unless the
						// yellow single-missile frame is active.
						if(!frameflags[num].enabled&&!UnityVersionUtil.IsActive(frameflag_yellow.gameObject)){
							frameflags[num].enabled=true;
						}
						return false;
					}
				}else{
					if(frameflags_red[num].enabled){
						frameflags_red[num].enabled=false;
					}
					if(!frameflags[num].enabled&&!UnityVersionUtil.IsActive(frameflag_yellow.gameObject)){
						frameflags[num].enabled=true;
					}
					return false;
				}
			}else{
				if(frameflags_red[num].enabled){
					frameflags_red[num].enabled=false;
				}
				if(!frameflags[num].enabled&&!UnityVersionUtil.IsActive(frameflag_yellow.gameObject)){
					frameflags[num].enabled=true;
				}
				return false;
			}
		}else{
			if(frameflags_red[num].enabled){
				frameflags_red[num].enabled=false;
			}
			if(!frameflags[num].enabled&&!UnityVersionUtil.IsActive(frameflag_yellow.gameObject)){
				frameflags[num].enabled=true;
			}
			return false;
		}
	}
	/// <summary>
	/// 根据距离远近设置多管导弹锁定框的可见性
	/// </summary>
	/// <param name="state">If set to <c>true</c> state.</param>
	public void setred_flag_showbtn(bool state){
		if(missile_red_flag.enabled!=state){
			missile_red_flag.enabled=state;
		}
	}
	/// <summary>
	/// 显示剩余子弹数量
	/// </summary>
	/// <param name="guntype">Guntype.</param>
	public void showbulletnum(int guntype){
		// -1 is passed as showweaponnum's second argument.
		weaponUIcon.showweaponnum(guntype,-1);
		
	}
	public void show_hitinfo(string str){
		hitinfo_label.text=str;
		
	}
	/// <summary>
	/// 快达目的地时的播报
	/// </summary>
	/// <param name="str">String.</param>
	public void show_hitinfo_down(string str){
		hitinfo_label_down.text=str;
	}
	/// <summary>
	/// 快达目的地时的播报（进）
	/// </summary>
	public void hitinfo_appear(){
		hitinfo_anim.PlayForward();
	}
	/// <summary>
	/// 快达目的地时的播报（出）
	/// </summary>
	public void hitinfo_disappear(){
		// Invoke runs on scaled time, so the fade-out starts one second later and waits while the
		// game is paused.
		Invoke("hitdis",1);
	}
	public void hitdis(){
		hitinfo_anim.PlayReverse();
	}
	/// <summary>
	/// 导弹锁定时的警示界面 
	/// </summary>
	public void missilelock_appear(){
		missilelockwi.alpha=1;
	}
	public void missilelock_disappear(){
		missilelockwi.alpha=0;
	}
	/// <summary>
	/// 显示关卡倒计时
	/// </summary>
	/// <param name="time">Time.</param>
	public void show_time(float time){
		// A time of zero or less hides the countdown.
		if(time>0){
			if(!UnityVersionUtil.IsActive(timeobj)){
				NGUITools.SetActive(timeobj,true);
			}
			timelabel.text=MyMath.TimeSet(time);
		}else{
			NGUITools.SetActive(timeobj,false);
		}
	}
	/// <summary>
	/// 显示枪眼
	/// </summary>
	public void show_holes(){
		// Holes are used in child order and the method stops adding once all of them are shown;
		// holesnum is not reset here.
		if(holesnum>=holes.Count){
			return;
		}
		if(width_screen==0){
			width_screen=(int)GlobalInf.screenRatioWidth;
		}
		// Random.Range with ints excludes the upper bound, so holes land on a grid from -320 to
		// 320 in x (steps of 80) and from -270 to 270 in y (steps of 90).
		holes[holesnum].transform.localPosition=new Vector3(Random.Range(-4,5)*80,Random.Range(-3,4)*90,0);
		// Scale is 0.5 to 1.0 in steps of 0.1, and rotation is a multiple of 36 degrees.
		scalerate=Random.Range(5,11)/10f;
		holes[holesnum].transform.localScale=new Vector3(scalerate,scalerate,scalerate);
		holes[holesnum].transform.localRotation=Quaternion.Euler(new Vector3(0,0,Random.Range(0,11)*36));
		holes[holesnum].showhole();
		holesnum++;
	}

	/// <summary>
	/// Clears the shared reference so later lookups get null instead of a destroyed object.
	/// </summary>
	void OnDestroy(){
		if(instance!=null)
			instance=null;
	}
	void OnApplicationFocus(bool isfocus){
		if(!isfocus){
			
		}
	}
}
