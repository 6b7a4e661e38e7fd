/*
 * Runs the level-victory result panel. enable shows the panel, starts the ShowStar coroutine and
 * calls init_ui_info, which through levelinfoshow fills in the time, the star objectives, the
 * rewards and the random piece drops, then saves stars, experience and money to GamePlayerprefs.
 * Update moves the experience bar from the old total to the new one, and each frame expshow
 * redraws the rank icons and may open the rank UI once. After the stars appear, ShowStar either
 * opens the rate prompt or shows platform views, and the two buttons reload scene 1 with different
 * menu start screens.
 */
using UnityEngine;
using System.Collections;

public class ResultUI_level_win : MonoBehaviour
{
    GameObject resultobj;
    public UIEventListener mainbtn;
    public UIEventListener nextbtn;
    public UILabel timelabel;
    public UILabel[] taskstarlabel;
    public UISprite[] starflag;
	public UISprite[] upstarflag;
    public UILabel explabel;
    public UILabel moneylabel;
    public Transform[] fixobj;
    public GameObject[] getobj;
    public Piece_item[] getpiece;
    private GameLevel curgamelevel_info;
    public UISlider expslider;
    public UISprite currankflag;
    public UISprite nextrankflag;
    public UILabel exp_label;
    /// <summary>
    /// Marks which of the three upper stars are still waiting to be revealed; levelinfoshow sets it
    /// and each reveal clears its slot, so no star is enabled twice.
    /// </summary>
    private bool[] starshowflag = new bool[3];
	private float curexp;
	private float rateexp;
	private int endexp;
	private bool exprunflag;
	public UIWidget ratewi;
	public Animation scaleanima;
	public UIEventListener rateyesbtn;
	public UIEventListener rateclosebtn;
	public UIWidget colliderwi;
	/// <summary>
	/// poprankui limits the rank popup to one time; firstlevel and temp_first hold the level seen
	/// on the first expshow call; isshowrate blocks the rank popup once the rate prompt is up.
	/// </summary>
	private bool poprankui;
	private int firstlevel;
	private bool temp_first;
	private bool isshowrate;
    void Start()
    {
		mainbtn.onClick=OnClickmainBtn;
		nextbtn.onClick=OnClicknextBtn;
		rateyesbtn.onClick=OnClickrateyesBtn;
		rateclosebtn.onClick=OnClickratecloseBtn;
    }
	/// <summary>
	/// The bar advances rateexp per second until it reaches endexp, then is clamped to exactly
	/// endexp and stops; expshow runs every frame while the bar moves, including the final clamped
	/// frame.
	/// </summary>
	void Update(){
		if(exprunflag){
            if(curexp<endexp){
			   curexp+=Time.deltaTime*rateexp;
			   }else{
			    curexp=endexp;
			    exprunflag=false;
			   }
			expshow((int)curexp);
		}
	}
	/// <summary>
	/// Reveals one star the same way a ShowStar step does, but with no delay or sound; step must be
	/// 0 to 2.
	/// </summary>
	public void starstep(int step){
	    if(starshowflag[step]){
		   starshowflag[step]=false;
	       upstarflag[step].enabled = true;
	    }else{
		   return;
		}
	}
	
	/// <summary>
	/// Waits about 0.3 s before each of the three slots and reveals only flagged stars, so with two
	/// stars earned it lights slots 0 and 1 and still waits out the third slot.
	/// </summary>
	IEnumerator ShowStar()
	{
	   for(int i=0;i<3;i++){
       float temprate=0.3f;
	   for(float  animtime=0;animtime<temprate;animtime+=Time.deltaTime)
	   {
		   yield return 0;
	   }
	    if(starshowflag[i]){
		   starshowflag[i]=false;
	       upstarflag[i].enabled = true;
		   MonoInstance<AudioController>.instance.play(AudioType.UI_star, 0f);
	    }
	  }
	   float animtime1=0.3f;
        for(float  animtime=0;animtime<animtime1;animtime+=Time.deltaTime)
	    {
		   yield return 0;
	    }
	    // Hides colliderwi, which enable set visible, once the star sequence is over.
	    colliderwi.alpha=0;
		// The rate prompt is shown and the back-navigation state set to rate only when showrate
		// reads 0; setrate is called right after.
		if(GamePlayerprefs.instance.showrate==0){
		   showrate();
		   gamebackctl.instance.ChangeGameUIstate(GameUIState.rate);
		   GamePlayerprefs.instance.setrate();
		}else{
		   Platform.ShowFeatureView();
           Platform.ShowFullScreenSmall();
		}
	}
    /// <summary>
    /// StartCoroutine runs ShowStar up to its first yield, which comes before any flag is read, so
    /// starshowflag is already set by init_ui_info when the stars are checked; resultobj is filled
    /// here, and disable depends on it.
    /// </summary>
    public void enable()
    {
        if (resultobj == null)
        {
            resultobj = gameObject;
        }
        NGUITools.SetActive(resultobj, true);
        StartCoroutine("ShowStar");
        init_ui_info();
		MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_suc, 0f);
		colliderwi.alpha=1;
    }
	/// <summary>
	/// levelinfoshow must run first because it sets curgamelevel_info, which the reward fields
	/// below read.
	/// </summary>
	public void init_ui_info(){
	    levelinfoshow();
		saveAchi();
		AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.Level);
		AdVedioCallBack.Instance.mission_coins=curgamelevel_info.success_gold;
		AdVedioCallBack.Instance.mission_exp=curgamelevel_info.success_exp;
		AdVedioCallBack.Instance.mission_diamonds=0;
	}
	public void saveAchi(){
		GamePlayerprefs.instance.readachievement();
	    GamePlayerprefs.instance.readdailytask();
		GamePlayerprefs.instance.savefightinfo();
		GamePlayerprefs.instance.savedailytask(1,1);
	}
    public void levelinfoshow()
    {
        // The per-objective results are indexed 0 to 2 below, so check_star must return at least
        // three entries.
        bool[] tempbool = TasksController.instance.check_star();
		// On the first game every objective counts as met and the displayed time is capped: an
		// alltime over 300 shows 280.
		if(GlobalInf.gamefirst){
		    for(int i=0;i<tempbool.Length;i++){
			    tempbool[i]=true;
            }
			if(TasksController.instance.alltime>300){
			   timelabel.text = MyMath.TimeSet(280);
			}else{
			   timelabel.text = MyMath.TimeSet(TasksController.instance.alltime);
			}
			GamePlayerprefs.instance.set_popsaleflag();
		}else{
		   timelabel.text = MyMath.TimeSet(TasksController.instance.alltime);
		}
			// Upper stars light in slot order by count, not by objective: results
			// {true,false,true} give starnum 2 and light slots 0 and 1, while starflag below
			// follows each objective's own result.
			int starnum=0;
            for (int i = 0; i < 3; i++)
            {
                if (tempbool[i])
				{
				   starnum++;
				}
		    }
		for(int i=0;i<3;i++){
			if(i<starnum){
			   starshowflag[i] = true;
			}else{
			   starshowflag[i] = false;
			}
		}
        LevelStar tempstar = new LevelStar();
        for (int i = 0; i < 3; i++)
        {               
            tempstar = TasksController.instance.StarList[i];
            taskstarlabel[i].text = (i + 1) + ". ";
            
            // sontype is the percentage for type 2, seconds for type 5 (integer division, so 150
            // shows "2 min") and the target kind for types 3 and 4; an unmatched value leaves only
            // the "n. " prefix.
            switch (tempstar.type)
            {
                case 1:
                    taskstarlabel[i].text += "complete the level";  
                    break;
                case 2:
                    taskstarlabel[i].text +="at least "+tempstar.sontype+"% HP";   
                    break;
                case 3:
                    switch (tempstar.sontype)
                    {
                        case 0:
                            taskstarlabel[i].text += "kill all enemy";                           
                            break;
                        case 1:
                            taskstarlabel[i].text += "shoot down all the fighters";
                            break;
                        case 2:
                            taskstarlabel[i].text += "destroy all buildings";
                            break;
                        case 3:
                            taskstarlabel[i].text += "destroy all warships";
                            break;
                    }
                    break;
                case 4:
                    switch (tempstar.sontype)
                    {
                        case 0:
                            taskstarlabel[i].text += "protect all friendly units";
                            break;
                        case 1:
                            taskstarlabel[i].text += "protect all friendly fighters";
                            break;
                        case 2:
                            taskstarlabel[i].text += "protect all friendly buildings";
                            break;
                        case 3:
                            taskstarlabel[i].text += "protect all friendly warships";
                            break;
                    }
                    break;
                case 5:
				   taskstarlabel[i].text +="finish the level in "+tempstar.sontype/60+" min";  
                    break;
                case 6:
                    taskstarlabel[i].text += "latent task success";
                    break;
                case 7:
                    taskstarlabel[i].text += "success the speed competition";
                    break;
                default:
                    break;
            }
            if (tempbool[i])
            {
                starflag[i].enabled = true;
            }
            else
            {
                starflag[i].enabled = false;
            }
        }
        curgamelevel_info = TasksController.instance.curgamelevel;
        explabel.text = "" + curgamelevel_info.success_exp;
        moneylabel.text = "" + curgamelevel_info.success_gold;
		// The bar starts from the saved total before add_exp runs at the end; allexp 1200 with
		// success_exp 100 gives endexp 1300 and rateexp 50, so the fill takes about two seconds.
		curexp=GamePlayerprefs.instance.allexp;
		endexp=(int)curexp+curgamelevel_info.success_exp;
		rateexp=curgamelevel_info.success_exp/2f;
		expshow((int)curexp);
		exprunflag=true;
		int getpieceid;
        int havegetnum=0;
        // Each of the two drop slots with a dropid other than -1 rolls 1 to 100 inclusive, so
        // gailv acts as a percent: gailv 30 wins on rolls 1 to 30. A win shows and stores the
        // piece; otherwise the slot is hidden.
        for (int i = 0; i < 2; i++)
        {
            if (curgamelevel_info.dropitem[i].dropid != -1)
            {
                if (Random.Range(1, 101) <= (curgamelevel_info.dropitem[i].gailv))
                {
                    GamePlayerprefs.instance.readpiece();
                    getpieceid = curgamelevel_info.dropitem[i].dropid;
                    PieceData pdd = DataController.instance.Getpiece(getpieceid);
                    getpiece[i].enable(pdd, 1);
                    GamePlayerprefs.instance.addpiece(pdd.id, 1);
                    havegetnum++;
                }
                else
                {
                    NGUITools.SetActive(getobj[i], false);
                }
            }else{
				   NGUITools.SetActive(getobj[i], false);
				}
        }
		// Re-centres the reward row: with no drops the two fixed items sit at ±30; with one drop
		// they move left and the visible drop goes to +60; with two drops the scene positions are
		// kept.
		if(havegetnum==0){
		   fixobj[0].transform.localPosition = new Vector3(-30, -18, 0);
            fixobj[1].transform.localPosition = new Vector3(+30, -18, 0);
		   }else if(havegetnum==1){
		   fixobj[0].transform.localPosition = new Vector3(-60, -18, 0);
            fixobj[1].transform.localPosition = new Vector3(+0, -18, 0);
			if(UnityVersionUtil.IsActive(getobj[0])){
				 getobj[0].transform.localPosition=new Vector3(+60, -18, 0);
			}else{
			    getobj[1].transform.localPosition=new Vector3(+60, -18, 0);
			}
		   }
		// The event value is 5 plus the star count, so 5 to 8.
		Platform.flurryEvent_level(GlobalInf.CurrentLevel,5+starnum);
        GamePlayerprefs.instance.save_level_info(tempbool);
		GamePlayerprefs.instance.add_exp(curgamelevel_info.success_exp);
		GamePlayerprefs.instance.add_money(curgamelevel_info.success_gold);
    }
    /// <summary>
    /// GetExp turns the total experience into a level, progress within that level and rank names;
    /// sprite names take the form "level.name".
    /// </summary>
    public void expshow(int expnum)
    {
        expdata ed = GamePlayerprefs.instance.GetExp(expnum);
        // At level 19 or above the bar is full, the text is cleared and the next-rank icon is
        // hidden.
        if (ed.level >= 19)
        {
            expslider.value = 1;
            exp_label.text = "";
            currankflag.spriteName = "19." + ed.name;
            nextrankflag.enabled = false;
                currankflag.SetDimensions(56, 48);
                nextrankflag.SetDimensions(56, 48);
        }
        else
        {
            expslider.value = (float)ed.curexp / (float)ed.maxexp;
            exp_label.text = "" + ed.curexp + "/" + ed.maxexp;
            currankflag.spriteName = "" + ed.level + "." + ed.name;
            nextrankflag.spriteName = "" + (ed.level + 1) + "." + ed.nextname;
            // Icons are 56x48 from level 15 and 40x44 below 14; level 14 pairs a small current
            // icon with a large next icon, since the next rank is 15.
            if (ed.level >= 15)
            {
                currankflag.SetDimensions(56, 48);
                nextrankflag.SetDimensions(56, 48);
            }
            else if (ed.level < 14)
            {
                currankflag.SetDimensions(40, 44);
			    nextrankflag.SetDimensions(40, 44);
            }
            if (ed.level == 14)
            {	
                currankflag.SetDimensions(40, 44);
                nextrankflag.SetDimensions(56, 48);
            }
        }
        showrankeui(ed.level);
    }
	/// <summary>
	/// The first call records the starting level; the rank UI opens when the animated level equals
	/// that level plus one, and not at all once the rate prompt has appeared.
	/// </summary>
	public void showrankeui(int level){
	    if(poprankui||isshowrate){
		   return;
		}
		if(!temp_first){
		   firstlevel=level;
		   temp_first=true;
		}
		if(level==firstlevel+1){
		   GameUIController.instance.enable_rankui();
		   poprankui=true;
		}
	}
    /// <summary>
    /// Resets timeScale to 1 before loading scene 1, so the menu does not inherit a changed time
    /// scale; the menu opens on its main screen.
    /// </summary>
    public void OnClickmainBtn(GameObject btn)
    {
	   Adunion4Unity.Instance.HiddenVideoIcon();
	   Platform.HideFeatureView();
	   MenuUIController.beginshow=BeginShow.main;
	   Time.timeScale=1;
	   Application.LoadLevel(1);
	   MidLoading.loadlevel=0;
    }
    /// <summary>
    /// Same as the main button, except the menu opens on level selection.
    /// </summary>
    public void OnClicknextBtn(GameObject btn)
    {
	   Adunion4Unity.Instance.HiddenVideoIcon();
	   Platform.HideFeatureView();
	   MenuUIController.beginshow=BeginShow.level;
	   Time.timeScale=1;
	   Application.LoadLevel(1);
	   MidLoading.loadlevel=0;
	   Debug.Log("+++ ===================== OnClicknextBtn");
    }
	
	/// <summary>
	/// Setting isshowrate here also stops any later rank popup.
	/// </summary>
	public void showrate(){
	    ratewi.alpha=1;
	    isshowrate=true;
	    animplay();
	}
	/// <summary>
	/// Closes the prompt and restores the previous UI state before logging the event and opening
	/// the rating.
	/// </summary>
	public void OnClickrateyesBtn(GameObject btn){
	    ratewi.alpha=0;
	    gamebackctl.instance.BackGameUIstate();
		Platform.flurryEvent_guide_rate();
        Platform.Rating();
	}
	public void OnClickratecloseBtn(GameObject btn){
	    ratewi.alpha=0;
	    gamebackctl.instance.BackGameUIstate();
	}
	
	/// <summary>
	/// Rewinds PopWinAnimation to its start at normal speed, so each call replays it from the
	/// beginning.
	/// </summary>
	public void animplay(){
	  scaleanima["PopWinAnimation"].time = 0;
      scaleanima["PopWinAnimation"].speed = 1f;
      scaleanima.Play();
	}
	
	/// <summary>
	/// Closes the rate prompt the same way as its close button, for callers without a button.
	/// </summary>
	public void dis_rate(){
	    ratewi.alpha=0;
	    gamebackctl.instance.BackGameUIstate();
	}
    /// <summary>
    /// resultobj is only set by enable, so this expects enable to have run first.
    /// </summary>
    public void disable()
    {
        NGUITools.SetActive(resultobj, false);
    }
}
