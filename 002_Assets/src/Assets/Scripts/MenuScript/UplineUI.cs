/*
 * Runs the top bar that shows money, diamonds and energy. init_ui_info reloads the save, shows the
 * totals and catches up energy regeneration from a saved start time. Update then counts down one
 * energy point every 300 seconds and, after refershinfo, rolls the shown numbers to their new
 * totals over half a second. The buttons open charge pages, go back or home, or play a rewarded
 * video, and regaining app focus reruns init_ui_info.
 */
using UnityEngine;

public class UplineUI : MonoBehaviour {
	private GameObject uiobj;
	
	public UIEventListener moneybtn;
	public UIEventListener diamondbtn;
	public UIEventListener energybtn;
	public UIEventListener backbtn;
    public UIEventListener homebtn;
	
	public UIEventListener ADsBtn;

    public UILabel moneylabel;
	public UILabel diamondlabel;
	public UILabel energylabel;
	
	private long energystarttime;
	private bool calenergyflag=false;
	private long curtime;
	private int intersec;
	public int caltime=0;
	/// <summary>
	/// Seconds needed to regenerate one energy point; caltime counts down from it.
	/// </summary>
	private int onetime=300;
	private float temptime=0;
	
	public TweenPosition uplineanima;
	public TweenPosition parentanima;

    public UILabel AdLabel;
    public UISprite AdSp;
    public UISprite AdMoneySp;
    public TweenScale AdAnima;

	float curmoney;
	float curdiamond;
	float curenergy;
	float curmaxenergy;
	
	float endmoney;
	float enddiamond;
	float endenergy;
	float endmaxenergy;
	
	bool numaddflag=false;
	
	float stepmoney;
	float stepdiamond;
	float stepenergy;
	float stepmaxenergy;
	float numtime;

	bool islostfocus=false;						// 失焦标识
	// Use this for initialization
	void Start () {
		moneybtn.onClick=OnClickmoneyBtn;
		diamondbtn.onClick=OnClickdiamondBtn;
		energybtn.onClick=OnClickenergyBtn;
		backbtn.onClick=OnClickbackBtn;
        homebtn.onClick=OnClickhomeBtn;
		
		ADsBtn.onClick = OnClickAdsBtn;
		
		Adunion4Unity.Instance.CloseBanner ();
	}
	
	// Update is called once per frame
	void Update () {
		if(calenergyflag==true)
		{
			// Only whole seconds decrement caltime, and the leftover fraction is dropped when
			// temptime resets.
			temptime=temptime+Time.deltaTime;
			if(temptime>=1)
			{
				caltime--;
				if(caltime<=0)
				{
					caltime=onetime;
					// When recoverEnergy returns true the countdown stops; otherwise the current
					// time is saved as the start of the next period.
					if(MenuPlayerprefs.instance.recoverEnergy(1)==true)
					{
						calenergyflag=false;
					}
					else
					{
						calenergyflag=true;
						MenuPlayerprefs.instance.SetEnergyStarttime(System.DateTime.Now.Ticks.ToString());
					}
					
				}
				temptime=0;
			}
		}
		
		if(numaddflag==true)
		{
			numtime=numtime+Time.deltaTime;
			
			// The step values are twice the gap, so the gap closes in 0.5 s; for example, money
			// going from 100 to 300 rises at 400 per second. The snap at 0.5 s below removes any
			// frame-time overshoot.
			if(curmoney!=endmoney)
			{
				curmoney=curmoney+stepmoney*Time.deltaTime;
			}
			if(curdiamond!=enddiamond)
			{
				curdiamond=curdiamond+stepdiamond*Time.deltaTime;
			}
			if(curenergy!=endenergy)
			{
				curenergy=curenergy+stepenergy*Time.deltaTime;
			}
			if(curmaxenergy!=endmaxenergy)
			{
				curmaxenergy=curmaxenergy+stepmaxenergy*Time.deltaTime;
			}
				
			if(numtime>0.5f)//动画完毕
			{
				curmoney=endmoney;
				curdiamond=enddiamond;
				curenergy=endenergy;
				curmaxenergy=endmaxenergy;
				numtime=0;
				numaddflag=false;
			}
			
			show_info();
		}
	}
	public void init_ui_info()
	{
		//读取存档
		MenuPlayerprefs.instance.readBaseData();
		MenuPlayerprefs.instance.readpiece();

		infoUpdate();
		
		if(MenuPlayerprefs.instance.allenergy<MenuPlayerprefs.instance.maxenergy)							//开始计算体力恢复
		{
			calenergyflag=true;
			energystarttime=long.Parse(MenuPlayerprefs.instance.EnergyStartTime);
			curtime=System.DateTime.Now.Ticks;
			// DateTime ticks are 100 ns, so dividing by 10,000,000 gives the whole seconds elapsed
			// since the saved start time.
			intersec=(int)((curtime-energystarttime)/10000000);
			
			if(intersec<0)//用户修改手机时间
			{
				intersec=0;
			}
			
			
			// With 700 seconds elapsed, two points are recovered. If energy is still short,
			// caltime becomes 200 and the saved start moves to 100 seconds ago, so the partial
			// period carries over to the next load.
			if(intersec>=onetime)
			{
				if(MenuPlayerprefs.instance.recoverEnergy(intersec/onetime)==true)
				{
					calenergyflag=false;
				}
				else
				{
					calenergyflag=true;
					caltime=onetime-intersec%onetime;
					energystarttime=(System.DateTime.Now.Ticks/10000000-intersec%onetime)*10000000;					//纠正开始计算时间
					MenuPlayerprefs.instance.SetEnergyStarttime (energystarttime.ToString ());
				}
			}
			else
			{
				calenergyflag=true;
				caltime=onetime-intersec%onetime;
				energystarttime=(System.DateTime.Now.Ticks/10000000-intersec%onetime)*10000000;					//纠正开始计算时间
				MenuPlayerprefs.instance.SetEnergyStarttime (energystarttime.ToString ());
			}
			
		}
		else
		{
			calenergyflag=false;
		}
		ShowAdsBtn();
	}
	
	public void infoUpdate(bool istrue=false)
	{
		// Below quality level1 the values always snap instead of animating; when istrue stays
		// true, the shown values are left for refershinfo to animate.
		if(GlobalInf.CurrentQuality<SetQuality.level1)
			istrue=false;
		if(istrue==false)
		{
			curmoney=MenuPlayerprefs.instance.allmoney;
			curdiamond=MenuPlayerprefs.instance.alldiamond;
			curenergy=MenuPlayerprefs.instance.allenergy;
			curmaxenergy=MenuPlayerprefs.instance.maxenergy;
			show_info();
			numaddflag=false;
		}
		// Restarts the full countdown whenever GetEnergyrota reports less than 1.
		if(MenuPlayerprefs.instance.GetEnergyrota()<1)			//	体力
		{
			calenergyflag=true;
			caltime=onetime;
		}
	}
	public void refershinfo()
	{
		numtime=0;
		endmoney=MenuPlayerprefs.instance.allmoney;
		enddiamond=MenuPlayerprefs.instance.alldiamond;
		endenergy=MenuPlayerprefs.instance.allenergy;
		endmaxenergy=MenuPlayerprefs.instance.maxenergy;
		
		stepmoney=(endmoney-curmoney)*2;
		stepdiamond=(enddiamond-curdiamond)*2;
		stepenergy=(endenergy-curenergy)*2;
		stepmaxenergy=(endmaxenergy-curmaxenergy)*2;
		
		// Only qualities above level1 animate; level1 and below snap at once.
		if(GlobalInf.CurrentQuality>SetQuality.level1)
			numaddflag=true;
		else
		{
			numaddflag=false;
			curmoney=endmoney;
			curdiamond=enddiamond;
			curenergy=endenergy;
			curmaxenergy=endmaxenergy;
			numtime=0;
			show_info();
		}
	}
	
	public void show_info()
	{
		// N0 adds the current culture's group separators and the cast truncates, so 12345.7 shows
		// as 12,345.
		moneylabel.text=string.Format("{0:N0}",(int)curmoney);
		diamondlabel.text=string.Format("{0:N0}",(int)curdiamond);
		energylabel.text=string.Concat((int)curenergy,"/",(int)curmaxenergy);
	}
	
	public void OnClickmoneyBtn(GameObject btn)
	{
		//点击BTN播放音效
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1,0);
		
		MenuUIController.instance.enable_chargeui(0);
	}
	
	public void OnClickdiamondBtn(GameObject btn)
	{
		//点击BTN播放音效
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1,0);
		
		MenuUIController.instance.enable_chargeui(1);
	}
	
	public void OnClickenergyBtn(GameObject btn)
	{
		//点击BTN播放音效
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1,0);
		
		MenuUIController.instance.enable_chargeui(2);
	}
	
	public void OnClickbackBtn(GameObject btn)
	{
		//点击BTN播放音效
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		
		MenuBackController.instance.BackFun();
	}
	
    public void OnClickhomeBtn(GameObject btn)
        
	{
		MenuBackController.instance.StroeGoFun();
	}

    public void OnClickAdsBtn(GameObject btn)
    {
        Debug.Log("+++ UplineUI.OnClickAdsBtn");
		
        if(Platform.IsUnityAdsReady())
        {
            Platform.ShowRewardVideoUnityAds();
        }
        ShowAdsBtn();
    }

    public void ShowAdsBtn(){
        // When ads can't be shown the button is hidden and nothing else changes; otherwise it
        // stays greyed and still until a video is ready.
        if(Platform.IsUnityAdsCanShow())

        {
            NGUITools.SetActive(AdSp.gameObject,true);
        }
        else
        {
            NGUITools.SetActive(AdSp.gameObject,false);
            return;
        }
		
        if(Platform.IsUnityAdsReady())
        {
			AdSp.spriteName = "GY_shiPinGuangGao";
			AdAnima.enabled=true;
			AdAnima.PlayForward();
        }
        else
        {
			AdSp.spriteName = "GY_shiPinGuangGaoHui";
			AdAnima.ResetToBeginning();
			AdAnima.enabled=false;
        }

        // The reward icon and amount depend on IsDiamondADReward: +10 when it is set, +100
        // otherwise.
        if(MenuPlayerprefs.IsDiamondADReward){
			AdMoneySp.spriteName = "GY_zuanShi_01";
            AdLabel.text = "+10";
        }
        else{
			AdMoneySp.spriteName = "CZ_jinBi_02";
            AdLabel.text = "+100";
        }
    }
	
	public void AnimaPlayF()							//动画
	{
		uplineanima.PlayForward();
	}
	
	public void AnimaPlayR()
	{
		uplineanima.PlayReverse();
	}
	
	public void parentanimaPF()
	{
		parentanima.PlayForward();
	}
	public void setfixedpos()//设置父物体的位置
	{
		parentanima.transform.localPosition=Vector3.zero;
	}
	public void enable()
	{
		if(uiobj==null)
		{
			uiobj=gameObject;			
		}
		NGUITools.SetActive(uiobj,true);
		init_ui_info();
	}
	
	public void disable()
	{
		NGUITools.SetActive(uiobj,false);
	}

	void OnApplicationFocus(bool isfocus)
	{
		// 获得焦点时再更新界面
		if(isfocus)
		{
			// islostfocus is never cleared, so after the first loss every regain reloads the save
			// and recalculates energy.
			if(islostfocus)
			{
				init_ui_info();
			}
		}
		else
		{
			islostfocus=true;
		}

	}
}
