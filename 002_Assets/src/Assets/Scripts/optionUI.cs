/*
 * Options panel for music, sound effects, inverted Y and the control scheme. Each toggle writes
 * GlobalInf and the matching PlayerPrefs key as 0 or 1 and slides its knob between x −24 (on) and
 * 24 (off). The button and gravity choices act as a pair and store the enum value. enable() syncs
 * the visuals from GlobalInf and, unless MidLoading.loadlevel is 2, plays the pop-in clip. When
 * loadlevel is 2, closing is routed through GameUIController and gamebackctl; otherwise the clip
 * plays backward and disable() pops MenuBackController's state.
 */
using UnityEngine;

public class optionUI : MonoBehaviour {

	private GameObject	optionobj;
	public UIEventListener	musicbtn;
	public UIEventListener	sfxbtn;		
	public UIEventListener	invertybtn;		
	public UIEventListener	buttonctlbtn;
	public UIEventListener	gravityctlbtn;
	public UIEventListener	closebtn;
	public UIEventListener	creditsbtn;

	public UISprite			musicselect;
	public UISprite			sfxselect;
	public UISprite			yselect;
	public UISprite			btnselect;
	public UISprite			graselect;
		
	public Animation scaleanima;
	
	/// <summary>
	/// Set by enable() and cleared by the first close click, so the reverse animation and the
	/// delayed disable() are scheduled only once.
	/// </summary>
	private bool		isshow;
	
	
	void Start () {
		musicbtn.onClick = OnClickmusicBtn;
		sfxbtn.onClick = OnClicksfxBtn;
		invertybtn.onClick = OnClickyBtn;
		buttonctlbtn.onClick = OnClickbuttonctlBtn;
		gravityctlbtn.onClick = OnClickgravityctlBtn;
		closebtn.onClick = OnClickcloseBtn;
		creditsbtn.onClick = OnClickcreditsBtn;
	}
	
	
	public void initinfo()
	{
		if(GlobalInf.PlaneCtrlType == PLANECTRLTYPE.BUTTON)
		{
			btnselect.enabled = true;
			graselect.enabled = false;
		}
		else
		{
			btnselect.enabled = false;
			graselect.enabled = true;
		}
		
		// The knob at −24 means on and at 24 means off; the sound-effects and invert-Y knobs use
		// the same convention.
		if(GlobalInf.ismusic)
			musicselect.transform.localPosition = new Vector3(-24, 0, 0);
		else
			musicselect.transform.localPosition = new Vector3(24, 0, 0);
		
		if(GlobalInf.issfx)
			sfxselect.transform.localPosition = new Vector3(-24, 0, 0);
		else
			sfxselect.transform.localPosition = new Vector3(24, 0, 0);
		
		if(GlobalInf.isinverty)
			yselect.transform.localPosition = new Vector3(-24, 0, 0);
		else
			yselect.transform.localPosition = new Vector3(24, 0, 0);
		
		// When loadlevel is 2 no pop-in plays. Elsewhere any running clip is stopped, the scale is
		// reset to 0.1, and animplay starts about two frame durations later.
		if(MidLoading.loadlevel != 2)
		{
			scaleanima.Stop();
			scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
			Invoke("animplay",Time.deltaTime * 2.0f);
		}
	}
	
	public void enable()
	{		
		// Cached lazily; disable() repeats the check so it works even if enable() never ran.
		if(optionobj == null)
			optionobj = this.gameObject;
		
		initinfo();
		
		NGUITools.SetActive(optionobj, true);
		
		isshow = true;
	}
	
	public void OnClickmusicBtn(GameObject btn)
	{
		if(GlobalInf.ismusic)
		{
			musicselect.transform.localPosition = new Vector3(24, 0, 0);
			GlobalInf.ismusic = false;
			PlayerPrefs.SetInt("ismusic", 0);
			
			MonoInstance<AudioController>.instance.turnOffMusic();
		}
		else
		{
			musicselect.transform.localPosition = new Vector3(-24, 0, 0);
			GlobalInf.ismusic = true;
			PlayerPrefs.SetInt("ismusic", 1);
			
			// The setting is always saved, but playback restarts here only when loadlevel is 0.
			if(MidLoading.loadlevel == 0)
				MonoInstance<AudioController>.instance.turnOnMusic();
		}
	}
	
	public void OnClicksfxBtn(GameObject btn)
	{
		// The sound-effects toggle only changes the flag and the saved key; it plays no sound and
		// calls no audio method.
		if(GlobalInf.issfx)
		{
			sfxselect.transform.localPosition = new Vector3(24, 0, 0);
			GlobalInf.issfx = false;
			PlayerPrefs.SetInt("issfx", 0);
		}
		else
		{
			sfxselect.transform.localPosition = new Vector3(-24, 0, 0);
			GlobalInf.issfx = true;
			PlayerPrefs.SetInt("issfx", 1);
		}
	}
	
	public void OnClickyBtn(GameObject btn)
	{		
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
		
		if(GlobalInf.isinverty)
		{			
			yselect.transform.localPosition = new Vector3(24, 0, 0);
			GlobalInf.isinverty = false;
			PlayerPrefs.SetInt("isinverty", 0);
		}
		else
		{			
			yselect.transform.localPosition = new Vector3(-24, 0, 0);
			GlobalInf.isinverty = true;
			PlayerPrefs.SetInt("isinverty", 1);
		}
	}
	
	public void OnClickbuttonctlBtn(GameObject btn)
	{
		// Choosing the scheme already active does nothing: no sound, no save and no UI change.
		if(GlobalInf.PlaneCtrlType != PLANECTRLTYPE.BUTTON)
		{
			GlobalInf.PlaneCtrlType = PLANECTRLTYPE.BUTTON;
			
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
			
			// When loadlevel is 2 the control UI is rebuilt immediately so the new scheme takes
			// effect.
			if(MidLoading.loadlevel == 2)
			{
				UIController.instance.setcontrollUI();
			}
			
			btnselect.enabled = true;
			graselect.enabled = false;
			
			// Saved as the enum's int value under "controltype"; the gravity handler writes the
			// same key.
			PlayerPrefs.SetInt("controltype", (int)PLANECTRLTYPE.BUTTON);
		}
	}
	
	public void OnClickgravityctlBtn(GameObject btn)
	{
		if(GlobalInf.PlaneCtrlType != PLANECTRLTYPE.GRAVITY)
		{
			GlobalInf.PlaneCtrlType = PLANECTRLTYPE.GRAVITY;
			
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);
			
			if(MidLoading.loadlevel == 2)
			{
				UIController.instance.setcontrollUI();
			}
			
			btnselect.enabled = false;
			graselect.enabled = true;
			
			PlayerPrefs.SetInt("controltype", (int)PLANECTRLTYPE.GRAVITY);
		}
	}
	
	public void OnClickcreditsBtn(GameObject btn)
	{
		Debug.Log("+++ Click credits !!!");
		// When loadlevel is 0 the options close before the credits open; otherwise
		// GameUIController.enable_inter is shown instead.
		if(MidLoading.loadlevel == 0)
		{		
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
			
			disable();
			MenuUIController.instance.enable_creditsui();
			
		}
		else
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
			GameUIController.instance.enable_inter();
		}
	}
	
	public void animplay()
	{
		// Plays forward from the start; the close path runs the same clip from its end at speed −1
		// to shrink the panel.
		scaleanima["PopWinAnimation"].time = 0.0f;
		scaleanima["PopWinAnimation"].speed = 1.0f;
		scaleanima.Play();
	}
	
	public void OnClickcloseBtn(GameObject btn)
	{
		if(!isshow)
			return;
		
		isshow = false;
		
		// When loadlevel is 2, GameUIController handles the close and no reverse animation plays
		// here.
		if(MidLoading.loadlevel == 2)
		{
			GameUIController.instance.disable_optionui();
		}
		else
		{
			scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
			scaleanima["PopWinAnimation"].speed = -1.0f;
			scaleanima.Play();
			
			Invoke("disable",scaleanima.clip.length);			
		}
		
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
	}
	
	public void disable()
	{
		if(optionobj == null)
			optionobj = this.gameObject;
		
		NGUITools.SetActive(optionobj, false);
		
		// Pops the back-state stack that matches the current level, undoing the push made when the
		// panel opened.
		if(MidLoading.loadlevel == 2)
		{			
			gamebackctl.instance.BackGameUIstate();
		}
		else
		{			
			MenuBackController.instance.BackMenuUIstate();
		}
	}	
}
