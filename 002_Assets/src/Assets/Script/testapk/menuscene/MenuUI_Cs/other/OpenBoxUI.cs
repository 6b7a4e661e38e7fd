/*
 * Plays the box-opening reward sequence. enable activates the panel, and init_ui_info starts the
 * box animation and the timercal coroutine, which turns the lights on after set delays, hides the
 * box and frame, and then sets animaflag. Update then pops in the items queued by Additem, one
 * every 0.3 seconds, scaling each from 3 to 1 and sliding it up from (0,-60,0), and finally shows
 * the back hint. Callers fill showitemlist through clearlist and Additem before enable; tapping
 * the background calls disable, which stops the animation and pops the menu state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class OpenBoxUI : MonoBehaviour {

	GameObject uiobj;
	
	//摄像机对应对象
	public GameObject camobj;
	//宝箱对象
	public GameObject boxobj;
	//光环对象
	public GameObject lightobj;
	//光环对象
	public GameObject lightbobj;
	//框对象
	public GameObject kuangobj;
	//获得奖励
	public UIWidget GetRewardwi;

	//背景框
	public UIEventListener backbgbtn;
	//返回键	
	public UISprite backflag;

	//界面动画
	public Animation openanima;
	/// <summary>
	/// Set at the end of timercal and cleared when all items have played or the panel is disabled;
	/// Update does nothing while it is false.
	/// </summary>
	private bool animaflag;

	//item列表
	public List<int> showitemlist=new List<int>();
	//item的透明度
	public UIWidget[] itemwi;
	//缩放数组
	public TweenScale[] animaitemscales;
	//位置数组
	public TweenPosition[] animaitempos;

	//三个状态的间隔
	private float intertimevalue=0.3f;
	//从什么尺寸开始缩放
	private Vector3 fromscale=new Vector3(3f,3f,3f);
	//缩放到什么尺寸
	private Vector3 toscale=new Vector3(1f,1f,1f);
	//刚开始的尺寸
	private Vector3 frompos=new Vector3(0f,-60f,0);

	//时间计算
	private float timecal;
	//当前播放到第几个item
	private int curindex;

	
	// Use this for initialization
	void Start () {
		backbgbtn.onClick = backbgfun;
	}
	// Update is called once per frame
	void Update () {
		// With 3 queued items, items 0, 1 and 2 start about 0.3, 0.6 and 0.9 seconds after
		// animaflag is set. At 1.2 seconds curindex equals Count and is only incremented, and at
		// 1.5 seconds it exceeds Count, so the back hint appears one extra interval after the last
		// item.
		if(animaflag){
			//播放动画
			timecal+=Time.deltaTime;
			if(timecal>intertimevalue){
				
				//重置时间
				timecal=0;
				// timecal is reset to zero instead of reduced, so the time beyond 0.3 seconds in
				// that frame is dropped.
				if(curindex<showitemlist.Count){
					
					//播放动画
					animaitemscales[showitemlist[curindex]].from=this.fromscale;
					animaitemscales[showitemlist[curindex]].to=this.toscale;
					animaitempos[showitemlist[curindex]].from=this.frompos;
					animaitemscales[showitemlist[curindex]].duration=this.intertimevalue;
					animaitempos[showitemlist[curindex]].duration=this.intertimevalue;
					
					animaitemscales[showitemlist[curindex]].ResetToBeginning();
					animaitempos[showitemlist[curindex]].ResetToBeginning();
					
					animaitemscales[showitemlist[curindex]].PlayForward();
					animaitempos[showitemlist[curindex]].PlayForward();
					
					itemwi[showitemlist[curindex]].alpha=1;
					
					curindex++;
					
					
				}else if(curindex>showitemlist.Count){
					//此时为最后一个全部播放完毕产生时间状态
					animaflag=false;
					//显示界面
					backflag.alpha=1;
					//重置当前index
					curindex=0;
				}else{
					curindex++;
				}
				
				
			}
		}
	}

	public void clearlist(){
		//首先界面item清空
		showitemlist.Clear();
	}

	//获得物品增加item
	public void Additem(int itemnum){
		showitemlist.Add(itemnum);
	}
	
	/// <summary>
	/// Hides the panel directly, without the state pop that disable performs.
	/// </summary>
	public void SetFalseObj(){
		if(uiobj==null){
			uiobj=gameObject;
		}
		NGUITools.SetActive(uiobj,false);
	}
	
	public void init_ui_info(){
		// The box, camera and frame are shown with both lights off and the back hint transparent,
		// so each run starts from the same look.
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.openboxui);
		UnityVersionUtil.SetActiveRecursive(camobj, true);
		UnityVersionUtil.SetActiveRecursive(boxobj, true);
		UnityVersionUtil.SetActiveRecursive(kuangobj, true);
		UnityVersionUtil.SetActiveRecursive(lightobj, false);
		UnityVersionUtil.SetActiveRecursive(lightbobj, false);
		backflag.alpha=0;
		openanima.Play("openbox");
		//开始计时
		StartCoroutine("timercal");
	}
	
	//定时切换状态
	IEnumerator timercal(){
		//先延迟一会儿放灯光
		for (float i = 0; i < 0.2f; i += Time.deltaTime)
		{
			yield return 0;
		}
		//开始播放灯光
		UnityVersionUtil.SetActiveRecursive(lightobj, true);
		MonoInstance<AudioController>.instance.play(AudioType.openbox,0);

		//在开始播放第二个环形光
		for (float i = 0; i < 0.9f; i += Time.deltaTime)
		{
			yield return 0;
		}
		//开始播放灯光
		UnityVersionUtil.SetActiveRecursive(lightbobj, true);

		//最后开始播放奖励动画
		for (float i = 0; i < 0.15f; i += Time.deltaTime)
		{
			yield return 0;
		}
		// After about 1.25 seconds in total, the 0.2, 0.9 and 0.15 second waits, the box scene is
		// hidden and the reward widget shown; Update takes over from here.
		UnityVersionUtil.SetActiveRecursive(camobj, false);
		UnityVersionUtil.SetActiveRecursive(boxobj, false);
		UnityVersionUtil.SetActiveRecursive(kuangobj, false);
		
		GetRewardwi.alpha=1;
		
		//开启动画
		animaflag=true;
		//重置当前index
		curindex=0;
		timecal=0f;
		
	}
	
	public void backbgfun(GameObject btn){
		//隐藏界面
		if(UnityVersionUtil.IsActive(uiobj)){
			disable();
		}
	}
	
	public void enable(){
		if(uiobj==null){
			uiobj=gameObject;
		}
		NGUITools.SetActive(uiobj,true);
		
		init_ui_info();
		
	}
	
	public void disable(){
		animaflag=false;
		GetRewardwi.alpha=0;
		NGUITools .SetActive (uiobj, false);
		MenuBackController.instance.BackMenuUIstate();
	}
}
