/*
 * Shows a two-page mission briefing that freezes the game. The first close click swaps page one
 * for page two, and the second click closes the panel. Closing pops the prior UI state and resumes
 * time only if that state is normal; otherwise the feature view reappears for the screen
 * underneath.
 */
using UnityEngine;

public class InterfaceUI : MonoBehaviour {

	GameObject uiobj;
	public UIEventListener closebtn;
	
	public UIWidget contain1;
	public UIWidget contain2;
	
	// Use this for initialization
	void Start () {
		closebtn.onClick = OnClickcloseBtn;
	}
	public void OnClickcloseBtn(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		
		if(contain2.alpha ==1){
			
			disable();
		}
		else{
			
			contain1.alpha = 0;
			contain2.alpha=1;
			
		}
		
	}
	
	public void init_ui_info()
	{
		Time.timeScale = 0;
		contain1.alpha = 1;
		contain2.alpha=0;
        Platform.HideFeatureView();
	}
	
	public void enable()
	{
        if (uiobj == null)
        {
            uiobj = gameObject;
        }
		NGUITools.SetActive(uiobj,true);
		
		init_ui_info();
	}
	
	public void disable()
	{
		NGUITools.SetActive(uiobj,false);
        gamebackctl.instance.BackGameUIstate();
        if (gamebackctl.instance.curstate == GameUIState.normal)
        {
            Time.timeScale = 1;
        }
        else
        {
            Platform.ShowFeatureView();
        }
	}
}
