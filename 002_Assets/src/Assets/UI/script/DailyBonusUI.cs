/*
 * Shows a daily-bonus popup. enable fills every bonus item from the platform's bonus counts, using
 * either the first-time or the regular bonus table, and then plays a pop-in scale animation. The
 * close button plays the same clip backward and deactivates the window when the clip ends. isshow
 * stops repeated close clicks during that reverse playback.
 */
using UnityEngine;

public class DailyBonusUI : MonoBehaviour {
    private GameObject uiobj;
    public DailyBonusItem[] bonusitems;
	public int daycount;
	public int alreadgetcount;
	public UIEventListener closebtn;
	public Animation scaleanima;  
	private bool isshow;
    void Start() {
	    closebtn.onClick = OnClickcloseBtn;

    }
   	
 
    public void init_ui_info() {
        daycount = Platform.GetBonusCount();
		// A count of -1 means the day count is unavailable, so the number already collected is
		// wrapped into a seven-day cycle: for example, 9 collected gives 2. Otherwise the day
		// count itself serves as the collected count.
		if(daycount==-1)
		{			
			alreadgetcount = Platform.GetBonusAlreadyGot();
			alreadgetcount = alreadgetcount%7;
		}else{
		    // A day count of 0 while bonusisfirst is above 1 calls setbonusfirst(0) before the
		    // choice of bonus table below.
		    if(daycount == 0 &&  MenuPlayerprefs.instance.bonusisfirst>1){
			  MenuPlayerprefs.instance.setbonusfirst(0);
			}
			alreadgetcount =  daycount;
		}
		if(MenuPlayerprefs.instance.bonusisfirst > 0){
		  for(int i=0;i<bonusitems.Length;i++)
		    bonusitems[i].enable(i,MenuDataController.instance.firstbonusdata[i],daycount,alreadgetcount);
		}else{
		 for(int i=0;i<bonusitems.Length;i++)
		    bonusitems[i].enable(i,MenuDataController.instance.bonusdata[i],daycount,alreadgetcount);
		}
		scaleanima.Stop();
		// The window starts at 0.1 scale, and animplay runs after about two frames' worth of time
		// to grow it.
		scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
        Invoke("animplay",Time.deltaTime*2);

    }
	public void animplay (){
	   scaleanima["PopWinAnimation"].time = 0;
	   scaleanima["PopWinAnimation"].speed = 1;
	   scaleanima.Play();
	}
    public void enable() {

        if (uiobj == null) {
            uiobj = gameObject;
        }
        init_ui_info();
        NGUITools.SetActive(uiobj, true);
		isshow = true;

    }
	public void OnClickcloseBtn(GameObject btn) {
	   if(!isshow)return;
	   isshow = false;
	   MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
	   // Starting at the clip's end with speed -1 plays the pop animation in reverse, and disable
	   // is scheduled one clip length later so the window hides after the shrink.
	   scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
	   scaleanima["PopWinAnimation"].speed = -1;
	   scaleanima.Play();
	   Invoke("disable",scaleanima.clip.length);
	}
	public void disable() 
	{
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(uiobj, false);
	}

   	 
}
