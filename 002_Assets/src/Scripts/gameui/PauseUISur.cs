/*
 * Pause screen for survival. enable fills in the current wave and the stored best wave for the
 * current challenge mode, then shows the panel. Its buttons resume, quit into the survival result
 * screen, or open settings, which reopens this panel from the recorded pausesur state.
 */
using UnityEngine;

public class PauseUISur : MonoBehaviour {
	
	
	GameObject pauseobj;
	public UIEventListener continuebtn;
	public UIEventListener quitbtn;
	public UIEventListener settingbtn;
	
	
	public UILabel wavelabel;
	public UILabel bestlabel;
	
	// Use this for initialization
	void Start () {
		
		continuebtn.onClick = OnClickcontinueBtn;
		quitbtn.onClick = OnClickquitBtn;
		settingbtn.onClick = OnClicksetBtn;
		
		
	}
	public void initinfo()
	{
        // curwave is shown plus one, so a stored 0 reads as wave 1.
        wavelabel.text = "" + (TasksController.instance.curwave+1);
		bestlabel.text = ""+GamePlayerprefs.instance.readsurbestwave(GlobalInf.chanllenge_mode);
	}
	//继续
	public void OnClickcontinueBtn(GameObject btn)
	{
		
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);

        GameUIController.instance.disable_pause_sur();
	}
	
	public void OnClickquitBtn(GameObject btn)
	{
        // Quitting marks the player dead and the game over, and restores normal time before the
        // result screen opens.
        PlaneMoveController.instance.isdied = true;
        TasksController.instance.is_gameover = true;
		GlobalInf.gameover = true;
		MonoInstance<AudioController>.instance.stopgamemusic();
		Time.timeScale = 1;
		disable();
        GameUIController.instance.enable_result_sur();
	}
	
	public void OnClicksetBtn(GameObject btn)
	{
		
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);

        disable();
        GameUIController.instance.enable_optionui();
	}
	
	public void enable()
	{
        AdVedioCallBack.Instance.ShowDelayFullScreen("11");
		
		if(pauseobj == null)
		{
			pauseobj = gameObject;
		}
		initinfo();
		
		NGUITools.SetActive(pauseobj,true);
	}
	
	public void disable()
	{
        AdVedioCallBack.Instance.CancelPauseAd();
		NGUITools.SetActive(pauseobj,false);
	}
}
