/*
 * Row for one of seven daily tasks. enable loads saved progress and task data for index ind, then
 * showinfo draws progress, the reward and the claim button. It returns whether the reward can be
 * claimed. A claim checks progress against the target, pays diamonds or money, marks the task with
 * -1 and redraws it with the completion animation.
 */
using UnityEngine;

public class daily_item : MonoBehaviour {
	public int dailyitemnum;
	
	public UILabel infolabel;
	public UISprite scrollsp;
	public UILabel scrolllabel;

	public UIWidget notfinishwi;
	public UISprite rewardflag;
	public UILabel rewardlabel;

	public UISprite claimsp;

	public UIWidget finishwi;
	public UIEventListener claimbtn;
	public UISprite finishsp;

	public TweenScale completeanima;
	
	/// <summary>
	/// Targets per task index; dailyitemnum indexes this array, so only indices 0 through 6 fit.
	/// </summary>
	int[] finishNum = new int[7]{6,3,2,3,1,20,10};


    DailyData curdailydata;
    /// <summary>
    /// Current progress; -1 marks a claimed task, which showinfo and the claim handler both test.
    /// </summary>
    int daytaskitem;

    bool isclick = false;
    bool isfinish = false;
	
	void Start () {
		claimbtn.onClick = OnClickclaimBtn;
	}
	
	public bool enable(int ind){
		dailyitemnum = ind;

		daytaskitem = MenuPlayerprefs.instance.daytask_item[ind];
		if(daytaskitem != -1 && ind == 0)
		{
			daytaskitem = MenuPlayerprefs.instance.readdaytask_zero();
		}
		if(daytaskitem != -1 && ind == 6)
		{
			// Task 6 adds seconds since startup and converts to whole minutes: a stored 300 plus
			// Time.time 300 gives 600/60 = 10, which meets its target of 10.
			daytaskitem = daytaskitem + (int)Time.time;
			daytaskitem = daytaskitem/(60);
		}

		curdailydata = MenuDataController.instance.DayData[ind];
	
		isclick = false;
		isfinish = false;
		showinfo();
		return isfinish;
	}
	
	public void showinfo(){
		
		infolabel.text = curdailydata.docstr;
		
		if (daytaskitem == -1){
			scrollsp.fillAmount = 1.0f;
			scrolllabel.text = finishNum[dailyitemnum] + "/" + finishNum[dailyitemnum];
		
			finishwi.alpha = 1.0f;
			// isclick is set only by a successful claim, so the completion animation plays right
			// after claiming and not on a plain refresh.
			if (isclick){
				completeanima.PlayForward();
			}
			
			notfinishwi.alpha = 0.0f;
			finishsp.enabled = false;
		}else{
			
			// For example, 1 of 3 gives a fill of about 0.33.
			scrollsp.fillAmount = (float)daytaskitem/(float)finishNum[dailyitemnum];
			scrolllabel.text = daytaskitem + "/" + finishNum[dailyitemnum];
			
			finishwi.alpha = 0.0f;
			notfinishwi.alpha = 1.0f;
			switch (curdailydata.rewardtype){
				case 0:
				rewardflag.spriteName = "GY_zuanShi_01";
				break;
				
				case 1:
				rewardflag.spriteName = "CZ_jinBi_02";
				break;
			}
			
			rewardlabel.text = "" + curdailydata.rewardnum;
			// Progress at or above the target lights the claim button and sets isfinish, which
			// enable returns.
			if (finishNum[dailyitemnum] <= daytaskitem){
				claimsp.spriteName = "JS_anNiu";
				finishsp.enabled = true;
				isfinish = true;
			}else{
				claimsp.spriteName = "JS_anNiuHui";
				finishsp.enabled = false;
			}
		}
		
		isclick = false;
	}
	
	public void OnClickclaimBtn(GameObject btn){
		if (finishNum[dailyitemnum] <= daytaskitem){
			MonoInstance<AudioController>.instance.play(AudioType.UI_getmoney,0.0f);
			MenuPlayerprefs.instance.setdailytask(dailyitemnum,-1);
			switch (curdailydata.rewardtype){
				case 0:
				MenuPlayerprefs.instance.AddDiamod(curdailydata.rewardnum,true);
				MenuUIController.instance.enable_effectui(rewardflag.transform.position,1);
				MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond,0.0f);
				break;
				
				case 1:
				MenuPlayerprefs.instance.AddMoney(curdailydata.rewardnum,true);
				MenuUIController.instance.enable_effectui(rewardflag.transform.position,0);
				MonoInstance<AudioController>.instance.play(AudioType.UI_getmoney,0.0f);
				break;
				
			}
			// The local copy is reset too, because showinfo reads daytaskitem and not the saved
			// value.
			daytaskitem = -1;
			
			isclick = true;
			isfinish = false;
			showinfo();   
			
			Platform.flurryEvent_dailytask(dailyitemnum);
			
		}else{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit,0.0f);
		}
	}




}
