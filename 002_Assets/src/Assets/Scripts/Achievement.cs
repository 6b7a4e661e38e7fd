/*
 * Drives one achievement row. It reads the claimed star count and the progress counter from
 * MenuPlayerprefs, and the tier thresholds and rewards from MenuDataController, then draws the
 * stars, text, progress bar and claim button. enable() returns whether the current tier's
 * threshold is met, and AchievementUI uses that to pick a row to scroll to. Claiming saves the
 * star through savestarachi, credits diamonds or coins, advances the local star count and redraws
 * the row.
 */
using UnityEngine;

public class Achi_item : MonoBehaviour {
	
	public		int		achi_index;		//成就标号
	public UISprite[]	stars;
	public UILabel		infolabel;
	public	UISprite	scrollsp;
	public	UILabel		scrolllabel;
	public UIWidget		notfinishwi;
	public UISprite		rewardflag;
	public UILabel		rewardlabel;
	public UISprite		claimsp;	
	public UIWidget		finishwi;
	public UIEventListener claimbtn;
	public UISprite		finishsp;
	public TweenScale	completeanima;
	
	/// <summary>
	/// Number of tiers already claimed; while below 3 it indexes num, rewardtype and rewardnum for
	/// the tier currently in progress.
	/// </summary>
	private int			starinfo;
	/// <summary>
	/// Progress counter for this achievement, compared against curitemdata.num[starinfo].
	/// </summary>
	private int			achiitemnum;
	private AchievementData		curitemdata;
	/// <summary>
	/// Set only by a successful claim, so the completion tween plays only when a click claims the
	/// last tier; showinfo() resets it at its end.
	/// </summary>
	private bool				isclick;
	/// <summary>
	/// Recomputed by showinfo(); true when the current tier's threshold is met, which is the value
	/// enable() returns.
	/// </summary>
	private bool				isfinish;
	
	void Start () {
		claimbtn.onClick = OnClickclaimBtn;
	}
	
	public bool enable(int ind)
	{
		achi_index = ind;
		
		starinfo = MenuPlayerprefs.instance.ds_star_achi[achi_index];
		achiitemnum = MenuPlayerprefs.instance.ds_item_achi[achi_index];
		curitemdata = MenuDataController.instance.AchiData[achi_index];
		isclick = false;
		isfinish = false;
		
		showinfo();
			
		return	isfinish;
	}
	
	public void showinfo()
	{
		// Star i is lit when starinfo > i; for example, starinfo 2 lights stars 0 and 1 and hides
		// star 2.
		for(int i = 0; i < 3; i++)
		{
			if(starinfo > i)
				stars[i].enabled = true;
			else
				stars[i].enabled = false;
		}
		
		// All three tiers are claimed: the row shows the last tier's text and a full bar, and
		// hides the reward and claim widgets.
		if(starinfo >= 3)
		{
			infolabel.text = GetDescinfo(2);
			
			scrollsp.fillAmount = 1.0f;
			scrolllabel.text = curitemdata.num[2] + "/" + curitemdata.num[2];
						
			finishwi.alpha = 1.0f;
			
			if(isclick)
				completeanima.PlayForward();
			
			notfinishwi.alpha = 0.0f;
			finishsp.enabled = false;
		}
		else
		{
			infolabel.text = GetDescinfo(starinfo);
			
			// Progress over the current threshold; for example, 3 kills against a threshold of 5
			// gives a fill of 0.6 and the text "3/5".
			scrollsp.fillAmount = (float)achiitemnum / (float)curitemdata.num[starinfo];
			scrolllabel.text = achiitemnum + "/" + curitemdata.num[starinfo];
			
			finishwi.alpha = 0.0f;
			
			notfinishwi.alpha = 1.0f;
			// Reward type 0 shows a diamond icon and 1 a coin icon; any other value leaves the
			// previous sprite unchanged.
			switch(curitemdata.rewardtype[starinfo])
			{
			case 0:  
				rewardflag.spriteName = "GY_zuanShi_01"; 
				break;
			case 1:
				rewardflag.spriteName = "CZ_jinBi_02";
				break;
			}
			rewardlabel.text = "" + curitemdata.rewardnum[starinfo];
			// Threshold reached: the button sprite switches to the active look, the finished
			// marker appears, and enable() will report the row as claimable.
			if(curitemdata.num[starinfo] <= achiitemnum)
			{
				claimsp.spriteName = "JS_anNiu";
				finishsp.enabled = true;
				
				isfinish = true;
			}
			else
			{
				claimsp.spriteName = "JS_anNiuHui";
				finishsp.enabled = false;
			}
		}		
		
		isclick = false;
	}
	
	public string GetDescinfo(int numind)
	{
		// achi_index selects the sentence and numind selects which tier's count is inserted; an
		// index outside 0 to 17 yields an empty string.
		switch(achi_index)
		{
		case 0:
			return  "Complete level " + curitemdata.num[numind] + "-6";			
		case 1:
			return "Complete level " + curitemdata.num[numind] + "-6";			
		case 2:
			return "Own " + curitemdata.num[numind] + " planes";			
		case 3:
			return "Unlock " + curitemdata.num[numind] + " machine guns";			
		case 4:
			return "Unlock " + curitemdata.num[numind] + " long_range missile";			
		case 5:
			return "Unlock " + curitemdata.num[numind] + " multi target missile";			
		case 6:
			return "Kill " + curitemdata.num[numind] + " enemy planes";			
		case 7:
			return "Kill " + curitemdata.num[numind] + " battleship";			
		case 8:
			return "Destroy " + curitemdata.num[numind] + " buildings";			
		case 9:
			return "Killed by enemy " + curitemdata.num[numind] + " times";			
		case 10:
			return "Play the challenge mode " + curitemdata.num[numind] + " times";			
		case 11:
			return "Pass " + curitemdata.num[numind] + " waves in survival mode(easy)";			
		case 12:
			return "Pass " + curitemdata.num[numind] + " waves in survival mode(normal)";			
		case 13:
			return "Pass " + curitemdata.num[numind] + " waves in survival mode(difficult)";			
		case 14:
			return "Kill " + curitemdata.num[numind] + " enemy planes in team death match";			
		case 15:
			return "Continuous shooting down " + curitemdata.num[numind] + " planes in free for all";			
		case 16:
			return "Win Defend The Base " + curitemdata.num[numind] + " times";
		case 17:
			return "Landing safely " + curitemdata.num[numind] + " times.";			
		}
		
		return string.Empty;
	}
	
	public void OnClickclaimBtn(GameObject btn)
	{
		// Repeats the threshold test from showinfo(), so clicking an unfinished tier only plays
		// the hit sound.
		if(curitemdata.num[starinfo] <= achiitemnum)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_getmoney, 0);
				
			MenuPlayerprefs.instance.savestarachi(achi_index);
				
			switch(curitemdata.rewardtype[starinfo])
			{
			case 0:
				MenuPlayerprefs.instance.AddDiamod(curitemdata.rewardnum[starinfo],true);
				MenuUIController.instance.enable_effectui(rewardflag.transform.position,1);
				MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond, 0);
				break;
			case 1:
				MenuPlayerprefs.instance.AddMoney(curitemdata.rewardnum[starinfo],true);
				MenuUIController.instance.enable_effectui(rewardflag.transform.position,0);
				MonoInstance<AudioController>.instance.play(AudioType.UI_getmoney, 0);
				break;
			}
				
			//取得star
			starinfo ++;
				
			// Lets the showinfo() below play completion tween if this claim took starinfo to 3;
			// isfinish is cleared so the redraw recomputes it.
			isclick = true;
			isfinish = false;
			
			showinfo();
		}
		else
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit, 0);
		}
	}
		
}
