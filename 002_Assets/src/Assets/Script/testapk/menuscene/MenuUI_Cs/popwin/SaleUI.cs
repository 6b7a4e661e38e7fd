/*
 * Pop-up sale window used for both sale panels of MenuUIController. enable scales it in, the buy
 * button starts the purchase picked by MenuPlayerprefs saleid, and the close button plays the pop
 * animation backwards before disable hides it and pops the menu state.
 */
using UnityEngine;

public class SaleUI : MonoBehaviour {

	GameObject uiobj;
	//收费按钮
	public UIEventListener buybtn;
	//关闭界面按钮
	public UIEventListener closebtn;

	//弹出动画
	public Animation scaleanima;
	//计时计数
	public UILabel timelabel;
	//是否正在显示中
	private bool isshow=false;

	
	// Use this for initialization
	void Start () {
		buybtn.onClick=OnClickbuyBtn;
		closebtn.onClick=OnClickcloseBtn;
	}
	void Update(){
		// The countdown text is refreshed every frame from the shared MainUI.caltime, formatted by
		// MyMath.longtimeset.
		this.timelabel.text=MyMath.longtimeset(MainUI.caltime);

	}

	
	public void OnClickbuyBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1,0);

		// A saleid of 0 or 2 starts billing for its product; any other value shows a toast
		// instead.
		if(MenuPlayerprefs.instance.saleid==0){
			//表示1$, product 12
			Platform.Billing(12);
		}else if(MenuPlayerprefs.instance.saleid==2){
			//表示5$, product 13
			Platform.Billing(13);
		}else{
			Platform.ToastShort("You've already bought it!");
		}

	}
	
	//初始化界面信息
	public void init_ui_info(){

		if(isshow)
			return;
		
		isshow=true;
		scaleanima.Stop();
		// The window starts at one tenth scale, and the pop animation starts about two frames
		// later from time zero, running forward.
		scaleanima.transform.localScale=new Vector3(0.1f, 0.1f, 0.1f);
		Invoke("animplay",Time.deltaTime*2);
	}

	//播放动画:延迟播放
	public void animplay(){

		scaleanima["PopWinAnimation"].time=0;
		scaleanima["PopWinAnimation"].speed=1;
		scaleanima.Play();
	}
	
	public void enable(){

		// Cancels a disable still pending from a close animation, so reopening during the close is
		// not hidden afterwards.
		CancelInvoke("disable");
		if(uiobj==null){
			uiobj=gameObject;
		}
		init_ui_info();
		NGUITools .SetActive (uiobj, true);
	}

	//关闭按键,点击btn需要返回入口
	public void OnClickcloseBtn(GameObject btn){

		// isshow stops a second close while one is already running; a null btn closes without the
		// click sound.
		if(!isshow)
			return;
		
		isshow=false;

		if(btn!=null){
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		}
		
		//播放关闭动画
		scaleanima["PopWinAnimation"].time=scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed=-1;
		scaleanima.Play();
		Invoke("disable",scaleanima.clip.length);
		
	}
	
	public void disable(){
		isshow=false;
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(uiobj,false);
	}
}
