/*
 * Shows an ad-reward popup that grants either 10 diamonds or 100 coins, based on
 * MenuPlayerprefs.IsDiamondADReward when enable() runs. enable() sets the icon and amount,
 * activates the panel and starts the scale-in animation after a short delay. The claim button
 * credits the reward once and plays the same clip backward. disable() runs after the clip length
 * and returns the menu back-state.
 */
using UnityEngine;

public class ADrewards : MonoBehaviour {
	
	public UIEventListener	claimbtn;
	
	public Animation scaleanima;
	
	private GameObject	objui;
	
	private bool		isshow;
	/// <summary>
	/// Cached in enable() so save_info() credits the same currency the popup showed, even if the
	/// preference changes while it is open.
	/// </summary>
	private bool		isDiamondFlag;
	
	public UISprite		flagsp;
	public UILabel		getnumlabel;
		
	void Start ()
	{
		claimbtn.onClick = OnClickclaimBtn;
	}
		
	public void enable()
	{		
		isDiamondFlag = MenuPlayerprefs.IsDiamondADReward;
		
		if(isDiamondFlag)
		{
			flagsp.spriteName = "GY_zuanShi_03";
			getnumlabel.text = "10";
		}
		else
		{
			flagsp.spriteName = "CZ_jinBi_02";
			getnumlabel.text = "100";
		}
		
		isshow = true;
		if(objui == null)
			objui = this.gameObject;
		
		UnityVersionUtil.SetActiveRecursive(objui ,true);
		
		scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		// Waits about two frame durations so the 0.1 scale set above is in place before the pop-in
		// clip starts from time 0.
		Invoke("playanima",Time.deltaTime * 2.0f);		
	}
	
	public void playanima()
	{
		scaleanima["PopWinAnimation"].time = 0.0f;
		scaleanima["PopWinAnimation"].speed = 1.0f;
		scaleanima.Play();
	}
		
	public void OnClickclaimBtn(GameObject btn)
	{
		// isshow is cleared on the first click, so repeated clicks during the closing animation
		// cannot credit the reward twice.
		if(!isshow)
			return;
		
		isshow = false;
		save_info();
		MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond, 0);
		
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1.0f;
		scaleanima.Play();
		Invoke("disable",scaleanima.clip.length);
	}
	
	public void save_info()
	{
		if(isDiamondFlag)
		{
			MenuPlayerprefs.instance.AddDiamod(10, false);
		}else
		{			
			MenuPlayerprefs.instance.AddMoney(100,false);
		}
	}
		
	public void disable()
	{
		scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(objui,false);
	}	
}
