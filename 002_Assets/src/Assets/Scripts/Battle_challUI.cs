/*
 * Drives the island (chapter) selection screen: each of the eight islands is shown as cleared with
 * its star count, reachable but locked, or greyed out. It also handles arrow-button scrolling, the
 * unlock-by-money confirm popup and video-ad icons that grant plane pieces. enable() must run
 * before the island handlers, because it fills levelinfo, cur_level_num and the lock table from
 * the saved data. Island n covers levels n*6 to n*6+5, so a level number divided by 6 gives its
 * island.
 */
using System.Collections.Generic;
using UnityEngine;


public class BattleUI : MonoBehaviour
{
	//关卡选择界面
	public UIScrollView scrollview;
	public UIScrollBar scrollbar;
	public UIEventListener lastbtn;
	public UIWidget lastwi;
	public UIEventListener nextbtn;
	public UIWidget nextwi;
	public UILabel allstarlabel;
	public List<UIEventListener> islandbtns;
	public List<UITexture> islandflags;
	public List<UIWidget> starwis;
	public List<UILabel> starlabels;
	public List<UIWidget> requirewi;
	public List<UILabel> requirelabel;
	public UIWidget confirmwi; //解锁关卡确认窗口
	public Animation confirmani;
	public UIEventListener buybtn;
	public UIEventListener closebtn;
	public UILabel reqlabel;
	public UILabel spendnumlabel;
	/// <summary>
	/// One packed int per island: a value of 1000000 or more means unlocked, and the low six digits
	/// hold the per-level stars.
	/// </summary>
	private int[] levelinfo;
	private List<levellock> levellockinfo;
	private int cur_level_num;
	private int next_level;
	private GameObject uiobj;
	private Color lockcolor = new Color(100f/255,100f/255,100f/255);
	/// <summary>
	/// Fraction of the scrollbar moved by one arrow press; Update covers it at 0.4 per second for
	/// 0.5 s.
	/// </summary>
	private float scrollstep =0.2f;
	/// <summary>
	/// Starting scroll position, indexed by the island of the current level (cur_level_num/6).
	/// </summary>
	private float[] initbar = new float[]{0,0.04f,0.04f,0.21f,0.446f,0.627f,1,1};
	private bool scrollmoveflag;
	private float starttime;
	private float intaltime;
	private float endval;
	private float scrollrate = 0;
	/// <summary>
	/// Island index waiting in the unlock popup; OnClickbuyBtn reads it.
	/// </summary>
	private int conformindex;
	private bool isshowconform = false;
	
	public float lastShowIcon;
	
	// Use this for initialization
	void Start ()
	{
		for (int i = 0; i < islandbtns.Count; i++) {
			islandbtns[i].onClick += OnClickisland;
		}
		lastbtn.onClick = OnClicklastBtn;
		nextbtn.onClick = OnClicknextBtn;
		buybtn.onClick = OnClickbuyBtn;
		closebtn.onClick = OnClickcloseBtn;
		// Deferred by roughly two frames' worth of seconds, so the scrollbar is positioned after
		// the UI has started.
		Invoke("initscroll",2*Time.deltaTime);
	}


	public void initscroll()
	{
		// Assigning -1 first means the next assignment always differs from the current value.
		scrollbar.value = -1;
		scrollbar.value = initbar[cur_level_num/6];
	}

	// Update is called once per frame
	void Update ()
	{
		// Arrow animation: the bar moves at scrollrate until intaltime has passed, then snaps to
		// endval. Pressing the scroll view cancels the move.
		if (scrollmoveflag) {
			if (scrollview.isbepress) {
				scrollmoveflag = false;
				return;
			}
			if ((Time.time-starttime) < intaltime) {
				scrollbar.value +=Time.deltaTime*scrollrate;
			} else {
				scrollbar.value = endval;
				scrollmoveflag = false;
			}
		}
		
		// A click on either piece icon plays a rewarded video, and VideoCallback_Piece pays out
		// afterwards.
		if(Adunion4Unity.Instance.ClickVideoByName("piece4_icon") || Adunion4Unity.Instance.ClickVideoByName("piece8_icon")){
			Adunion4Unity.Instance.ShowVideoAd("17");
			AdVedioCallBack.Instance.SetCallback(VideoCallback_Piece);
		}
	}

	//初始化界面数据
	public void init_ui_info()
	{
		MenuPlayerprefs.instance.readAllLevel();
		levelinfo = new int[8];
		levelinfo = MenuPlayerprefs.instance.biglevelinfo;
		cur_level_num = MenuPlayerprefs.instance.curgamelevel;
		next_level = MenuPlayerprefs.instance.nextlevel;
		levellockinfo = MenuDataController.instance.levellockinfo;
		
		for (int i = 0; i < 8; i++) {
			changelevel(i);
		}
		scrollbar.value = initbar[cur_level_num/6];
		allstarlabel.text = "" +MenuPlayerprefs.instance.GetAllstar();
	}

	public void changelevel(int id)
	{
		// Three states: unlocked shows stars out of 18 (six levels at three each); reached but
		// locked shows a white flag plus the star requirement; otherwise the flag is dimmed with
		// lockcolor.
		if (levelinfo[id] / 1000000 >= 1) {
			islandflags [id].color = Color.white;
			requirewi [id].alpha = 0;
			starwis [id].alpha = 1;
			starlabels [id].text = "" + callevel_star(levelinfo [id]) + "/18";
		} else if (cur_level_num >= id*6) {
			islandflags [id].color = Color.white;
			requirewi [id].alpha = 1;
			starwis [id].alpha = 0;
			requirelabel [id].text = "Require " + levellockinfo[id].maxstar;
		} else {
			islandflags [id].color = lockcolor;
			requirewi [id].alpha = 1;
			starwis [id].alpha = 0;
			requirelabel [id].text = "Require " + levellockinfo[id].maxstar;
		}
	}

	//自动进入下一关
	public void AutoEnterLevel()
	{
		// Opens the island holding next_level only if that island is unlocked; otherwise it does
		// nothing.
		if (levelinfo [next_level / 6] / 1000000 == 1) {
			island_click(next_level / 6);
		}
	}

	//自动进入指定的挑战关卡
	public void AutoEnterGotoLevel(int levelid)
	{
		if (levelinfo [levelid / 6] / 1000000 == 1) {
			island_click(levelid / 6);
		}
	}
	
	//计算关卡星级总数
	public int callevel_star(int num)
	{
		// Drops the unlock flag and sums the remaining decimal digits. Example: 1032103 becomes
		// 32103, and 3+2+1+0+3 gives 9.
		num %= 1000000;
		if (num < 10) {
			return num;
		} else {
			int gd = 0;
			while (num > 0) {
				gd += num%10;
				num /= 10;
			}
			return gd;
		}
	}

	//小范围左右 alpha 两边显示箭头消失
	public void ChangeScroll()
	{
		// Each arrow hides within 0.01 of its end of the scroll range.
		if (scrollbar.value < 0.01f) {
			lastwi.alpha = 0;
		} else if (lastwi.alpha != 1){
			lastwi.alpha = 1;
		}
		if (scrollbar.value > 0.99f) {
			nextwi.alpha = 0;
		} else if (nextwi.alpha != 1){
			nextwi.alpha = 1;
		}
	}

	//向左按键
	public void OnClicklastBtn(GameObject btn)
	{

		if (scrollmoveflag||(scrollbar.value == 0))
			return;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
		scrollmoveflag = true;
		starttime = Time.time; 
		intaltime = 0.5f;
		scrollrate = -0.4f;
		endval = scrollbar.value - scrollstep;
		// Near the edge the move is shortened in proportion. From 0.1, intaltime = 0.1/0.2*0.5 =
		// 0.25 s, and 0.25*0.4 lands on 0.
		if (scrollbar.value < scrollstep) {
			intaltime = (scrollbar.value/scrollstep)*intaltime;
			endval = 0;
		}
	}

	//向右按键
	public void OnClicknextBtn(GameObject btn)
	{

		if (scrollmoveflag||(scrollbar.value == 1))
			return;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
		scrollmoveflag = true;
		starttime = Time.time; 
		intaltime = 0.5f;
		scrollrate = 0.4f;
		endval = scrollbar.value + scrollstep;
		// Mirror of the left arrow: from 0.9, intaltime is 0.25 s and endval is 1.
		if (1-scrollbar.value < scrollstep) {
			intaltime = ((1-scrollbar.value)/scrollstep)*intaltime;
			endval = 1;
		}
	}


	public void OnClickisland(GameObject btn)
	{
		for (int i = 0; i < islandbtns.Count; i++) {
			// Buttons must be named "btn1", "btn2", …; the 1-based suffix maps to island index i.
			if (btn.name.Equals ("btn" + (i + 1))) {
				island_click(i);
				return;
			}
		}
	}

	public void island_click(int num)
	{
	    Debug.Log ("+++ island_click");
		Adunion4Unity.Instance.ShowFullScreenAd("26");
		
		// An unlocked island opens its level list and hides this screen. A locked island that the
		// player has reached opens the buy popup; any other island shows a lock hint.
		if (levelinfo [num] / 1000000 != 0) {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
			MenuUIController.instance.enable_levelui(num);
			disable();
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit, 0);

			
			if (cur_level_num >= (num * 6)) {
				conformindex = num;
				isshowconform = true;
				confirmwi.alpha = 1;
				confirmani ["PopWinAnimation"].time = 0;
				confirmani ["PopWinAnimation"].speed = 1;
				confirmani.Play ();
				MenuBackController.instance.ChangeMenuUIstate(MenuUIState.confirm_unlocklevel);

				reqlabel.text = "Require " + levellockinfo[num].maxstar;
				spendnumlabel.text = "spend " + levellockinfo[num].moneybuy;
			} else {
				MenuUIController.instance.enable_hitinfoui (hitinfoid.battlelock, null);
			}
		}
	}

	public void OnClickbuyBtn(GameObject btn)
	{
		// DecMoney reports whether the price could be paid. On failure the charge screen opens
		// instead, and in both cases the popup is hidden at once.
		if (MenuPlayerprefs.instance.DecMoney(levellockinfo[conformindex].moneybuy)) {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0);
			MenuPlayerprefs.instance.Setlevelunlock();
			changelevel(conformindex);
			MenuBackController.instance.BackMenuUIstate();
			Platform.flurryEvent_buylevel(conformindex);
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
			MenuUIController.instance.enable_chargeui(0);
		}
		confirmwi.alpha = 0;
		isshowconform = false;
	}

	public void OnClickcloseBtn(GameObject btn)
	{
		// The flag ignores repeated close clicks while the reverse animation plays.
		if (!isshowconform) return ;
		isshowconform = false;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
		// Plays the popup animation backwards from its end, then hides the popup once the clip
		// length has passed.
		confirmani ["PopWinAnimation"].time = confirmani.clip.length;
		confirmani ["PopWinAnimation"].speed = -1;
		confirmani.Play ();
		Invoke("confirmClose",confirmani.clip.length);
	}
	
	public void confirmClose()
	{
		confirmwi.alpha = 0;
		MenuBackController.instance.BackMenuUIstate();
	}


	public void enable()
	{
		Debug.Log ("+++ ================>BattleUI.onable");
		Adunion4Unity.Instance.ShowFullScreenAd("25");
		
		if (uiobj == null) {
			uiobj = gameObject;
		}
		
		NGUITools.SetActive(uiobj, true);
		init_ui_info ();

		//飞机部件
		if( MenuPlayerprefs.instance.DS_Plane[3].islock != 0 && PlayerPrefs.GetInt("piecenum0", 0)<15 && Time.realtimeSinceStartup -300 - lastShowIcon>60){
			lastShowIcon = Time.realtimeSinceStartup ;
			Adunion4Unity.Instance.ShowVideoIcon("piece4_icon");
		}else if(MenuPlayerprefs.instance.DS_Plane[7].islock != 0 && PlayerPrefs.GetInt("piecenum1", 0)<50 && Time.realtimeSinceStartup -300 - lastShowIcon>60) {
			lastShowIcon = Time.realtimeSinceStartup ;
			Adunion4Unity.Instance.ShowVideoIcon("piece8_icon");
		}
	}

	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
	}
	
	//视频回调，赠送零件
	public void VideoCallback_Piece(){
		// Which reward is paid depends on the icon name currently stored in
		// Adunion4Unity.iconName; any name other than piece4_icon pays the second reward.
		if(Adunion4Unity.iconName.Equals("piece4_icon")){
			MenuPlayerprefs.instance.addpiece(0, 3);
			Adunion4Unity.Instance.HiddenVideoIcon();
			Adunion4Unity.Instance.Toast("Congratulation! Get piece of " + "Phantom-2000 x 3");
		} else{
			MenuPlayerprefs.instance.addpiece(1, 5);
			Adunion4Unity.Instance.HiddenVideoIcon();
			Adunion4Unity.Instance.Toast("Congratulation! Get piece of " + "Tr-50 x 5");
		}
	}
}
