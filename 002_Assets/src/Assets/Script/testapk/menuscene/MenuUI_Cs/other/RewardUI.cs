/*
 * Drives a reward panel with three tabbed pages: box (0), achievement (1) and daily (2). Start
 * wires the buttons, and enable shows the panel and opens a first page through init_ui_info. Tab
 * clicks switch pages through show_select_item, which records curshowitem, lights the matching
 * selectflag sprite and activates the matching itemobj, so both arrays are indexed in parallel.
 * GetHintinfo turns red dots on, and opening their page turns them off.
 */
using UnityEngine;

public class RewardUI : MonoBehaviour {
	
	GameObject uiobj;
	//箱子按钮
	public UIEventListener boxbtn;
	//成就按钮
	public UIEventListener achievementbtn;
	public UIEventListener dailybtn;
	
	
	//选择状态的sprite，根据当前的点击事件不同显示不同的
	//0-table 1--Other的状态设置
	public UISprite[] selectflag;
	//界面父物体
	public GameObject[] itemobj;
	
	//关闭按钮
	public UIEventListener closebtn;
	
	public AchievementUI achiui;

	public DailyUI dailyui;

	//当前显示的界面ui
	private int curshowitem;
	//成就新界面红点
	public UISprite achihint;

	//每日签到界面红点
	public UISprite dailyhint;

	//界面对象类
	public BoxUI boxui;
	
	// Use this for initialization
	void Start () {
		boxbtn.onClick=OnClickboxBtn;
		achievementbtn.onClick=OnClickachiBtn;
		dailybtn.onClick=OnClickdailyBtn;	
		closebtn.onClick=OnClickcloseBtn;
		
	}
	
	//初始化界面信息
	public void init_ui_info(int showitem=1){
		
		// Any value other than 1 opens the box page, so init_ui_info(2) shows box, not daily.
		if(showitem==1){
			if(achihint.enabled){
				achihint.enabled=false;
			}
			show_select_item(1);
			achiui.enable();
		}else{
			show_select_item(0);
			boxui.enable();
		}

	}

	//设置显示
	public bool GetHintinfo(){
		// Returns true if either hint is showing; it never switches a dot off.
		bool flag=false;
		//成就界面红点
		if(achiui.hintenable()){
			achihint.enabled=true;
			flag=true;
		}
		//签到红点显示
		if(dailyui.hintenable()){
			dailyhint.enabled=true;
			flag=true;
		}
		return flag;
	}
	
	//box按键
	public void OnClickboxBtn(GameObject btn){
		// Clicking the tab already shown does nothing, not even the sound.
		if(curshowitem!=0){
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
			show_select_item(0);
			boxui.enable();
		}
	}
	
	//achievement按键
	public void OnClickachiBtn(GameObject btn){
		if(curshowitem!=1){
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
			if(achihint.enabled){
				achihint.enabled=false;
			}
			show_select_item(1);
			achiui.enable();
		}
	}
	
	//daily按键
	public void OnClickdailyBtn(GameObject btn){

		if(curshowitem!=2){
			// The daily page opens only when server time is positive or exactly -1; 0 or any other
			// negative shows the toast and keeps the current page.
			if(Platform.GetServerTime()>0||Platform.GetServerTime()==-1){
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
				if(dailyhint.enabled){
					dailyhint.enabled=false;
				}
				show_select_item(2);
				dailyui.enable();
			}else{
				Platform.ToastLong("Network failure, please check the network!");
			}

		}
	}
		
	
	//设置窗口连接的开关
	public void show_select_item(int indexnum){
		curshowitem=indexnum;
		for (int i = 0; i < selectflag.Length; i++) {
			if(i==indexnum){
				selectflag[i].enabled=true;
				NGUITools.SetActive(itemobj[i],true);
			}else{
				selectflag[i].enabled=false;
				NGUITools.SetActive(itemobj[i],false);
			}
		}	
	}
	
	//关闭按键
	public void OnClickcloseBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		MenuBackController.instance.BackFun();
	}
	
	public void enable(int shownum){
		if(uiobj==null){
			uiobj=gameObject;
		}
		
		NGUITools .SetActive (uiobj, true);
		
		curshowitem=-1;
		init_ui_info(shownum);
		
	}
	
	/// <summary>
	/// Relies on enable having run first, since only enable sets uiobj.
	/// </summary>
	public void disable(){
		NGUITools.SetActive(uiobj,false);
	}
}
