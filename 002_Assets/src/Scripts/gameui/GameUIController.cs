/*
 * Central hub for the battle screens. Panels and game code reach it through one static instance to
 * open and close the loading, relive, mission, rank, item, settings, pause and result screens for
 * the level, team, stronghold, free-for-all and survival modes. Each opener enables its panel and
 * records a GameUIState with gamebackctl. Each pause closer restores Time.timeScale to 1, pops the
 * state with BackGameUIstate and resumes sounds. The HUD widgets start transparent under the
 * loading screen until showmainui is called. Closing settings reads the recorded state to reopen
 * the pause panel that handed off to it.
 */
using UnityEngine;

public class GameUIController : MonoBehaviour {
    //所有战斗UI的游戏控制器
    public static GameUIController instance;

    public UIWidget mainui2d;
    public UIWidget mainui3d;

    public GameLoad loadui;
    //关卡通用UI
    public PauseUI_level pauseuilevel;
    public ResultUI_level_win resultuilevel_win;
    public ResultUI_level_lose resultuilevel_lose;
    //组队模式
    public PauseUITDM pause_tdm;
    public ResultUITDM result_tdm;
    //据点模式
    public PauseUIDTB pause_dtb;
    public ResultUIDTB result_dtb;
    //自由模式
    public PauseUIFFA pause_ffa;
    public ResultUIFFA result_ffa;
    //生存模式
    public PauseUISur pause_sur;
    public ResultUISur result_sur;

    //游戏通用UI
    public optionUI optionui;
    public InterfaceUI interfaceui;
    public ShowPieceUI showpieceui;
    public ShowRankUI showrankui;
    public ReliveUI reliveui;
    public GameGuideUI gameguideui;

    void Awake()
    {
        // Only the first controller to wake becomes the shared instance; later ones leave it
        // unchanged.
        if (instance == null)
        {
            instance = this;
        }
    }
    void Start()
    {
		// The 2D and 3D HUD stay invisible (alpha 0) behind the loading screen until showmainui
		// sets them back to 1.
		mainui2d.alpha = 0;
		mainui3d.alpha = 0;
        enable_loading();
    }

    public void showmainui()
    {
        mainui2d.alpha = 1;
        mainui3d.alpha = 1;
    }
	//复活UI的显示
	public void enable_reliveui()
	{
		// Invoke counts scaled time, so the relive screen appears three game-seconds later and
		// will not fire while Time.timeScale is 0.
		Invoke("ablerelive",3.0f);
	}
	
	public void ablerelive(){
		// The game may have ended during the delay; in that case the relive screen is not shown.
		if(!GlobalInf.gameover){
			reliveui.enable();
			gamebackctl.instance.ChangeGameUIstate(GameUIState.relive);
		}
        
	}
	

	#region 复活界面
	//复活UI
	public void disabel_relive()
	{
		// Closes the relive screen through its own no-button handler, passing null as the clicked
		// object.
		reliveui.OnClicknoBtn(null);
	} 
	#endregion

	#region 任务说明界面
	//任务说明UI
	public void enable_inter()
	{
		interfaceui.enable();
		gamebackctl.instance.ChangeGameUIstate(GameUIState.inter);
	}

	public void disable_inter()
	{
		interfaceui.disable();
	} 
	#endregion

	#region 飞机战绩界面
	public void enable_rankui()
	{
		showrankui.enable();
		gamebackctl.instance.ChangeGameUIstate(GameUIState.rank);
	}

	public void disable_rankui()
	{
		showrankui.disable();
	} 
	#endregion

	#region 展示道具界面
	public void enable_pieceui(PieceData pd)
	{
		showpieceui.enable(pd);
		gamebackctl.instance.ChangeGameUIstate(GameUIState.piece);
	}

	public void disable_pieceui()
	{
		showpieceui.disable();
	} 
	#endregion





    #region 生存模式
    public void enable_pause_sur()
    {
        // Pause screens show the platform feature view while open; the matching disable hides it
        // again.
        Platform.ShowFeatureView();
        pause_sur.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.pausesur);
        MonoInstance<AudioController>.instance.pauseSounds();
    }
    public void disable_pause_sur()
    {
        Platform.HideFeatureView();
        // Unpausing restores normal speed before the panel is hidden and the previous UI state is
        // popped.
        Time.timeScale = 1;
        pause_sur.disable();
        gamebackctl.instance.BackGameUIstate();
        MonoInstance<AudioController>.instance.resumeSounds();
    }
    public void enable_result_sur()
    {
        // Result screens stop all audio, and each mode's result opener records the shared result
        // state.
        MonoInstance<AudioController>.instance.stopAll();
        result_sur.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.result);
    } 
    #endregion

    #region 自由模式
    public void enable_pause_ffa()
    {
        MonoInstance<AudioController>.instance.pauseSounds();
        Platform.ShowFeatureView();
        pause_ffa.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.pauseffa);
    }
    public void disable_pause_ffa()
    {
        Platform.HideFeatureView();
        Time.timeScale = 1;
        pause_ffa.disable();
        gamebackctl.instance.BackGameUIstate();
        MonoInstance<AudioController>.instance.resumeSounds();
    }
    public void enable_result_ffa()
    {
        MonoInstance<AudioController>.instance.stopAll();
        result_ffa.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.result);
    } 
    #endregion

    #region 据点模式
    public void enable_pause_dtb()
    {
        MonoInstance<AudioController>.instance.pauseSounds();
        Platform.ShowFeatureView();
        pause_dtb.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.pausedtb);
    }
    public void disable_pause_dtb()
    {
        Platform.HideFeatureView();
        Time.timeScale = 1;
        pause_dtb.disable();
        gamebackctl.instance.BackGameUIstate();
        MonoInstance<AudioController>.instance.resumeSounds();
    }
    public void enable_result_dtb()
    {
        MonoInstance<AudioController>.instance.stopAll();
        result_dtb.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.result);
    } 
    #endregion

    #region 组队模式

    public void enable_pause_tdm()
    {
        MonoInstance<AudioController>.instance.pauseSounds();
        Platform.ShowFeatureView();
        pause_tdm.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.pausetdm);
    }
    public void disable_pause_tdm()
    {
        Platform.HideFeatureView();
        Time.timeScale = 1;
        pause_tdm.disable();
        gamebackctl.instance.BackGameUIstate();
        MonoInstance<AudioController>.instance.resumeSounds();
    }
    public void enable_result_tdm()
    {
        MonoInstance<AudioController>.instance.stopAll();
        result_tdm.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.result);
    } 
    #endregion

    #region 通关模式
    public void enable_loading()
    {
        // Called from Start, so loading is the first state recorded for the battle.
        loadui.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.loading);
    }
    //通关
    //游戏中暂停
    public void enable_pauseui_level()
    {
        MonoInstance<AudioController>.instance.pauseSounds();
        Platform.ShowFeatureView();
        pauseuilevel.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.pauselevel);
    }
    public void disable_pauseui_level()
    {
        Platform.HideFeatureView();
        Time.timeScale = 1;
        pauseuilevel.disable();
        gamebackctl.instance.BackGameUIstate();
        MonoInstance<AudioController>.instance.resumeSounds(); 
    }



    //设置界面
    public void enable_optionui()
    {
        optionui.enable();
        gamebackctl.instance.ChangeGameUIstate(GameUIState.option);
    }

    public void disable_optionui()
    {
        optionui.disable();
        // Reached after a pause panel hid itself and opened settings. The state is read after
        // optionui.disable() has run. A pause state reopens its own pause panel, normal resumes
        // time, and any other state reopens nothing.
        switch (gamebackctl.instance.curstate)
        {
            case GameUIState.pauselevel:
                pauseuilevel.enable();
                break;
            case GameUIState.pausedtb:
                pause_dtb.enable();
                break;
            case GameUIState.pauseffa:
                pause_ffa.enable();
                break;
            case GameUIState.pausesur:
                pause_sur.enable();
                break;
            case GameUIState.pausetdm:
                pause_tdm.enable();
                break;
            case GameUIState.normal:
                Time.timeScale = 1;
                break;
        }
    }
    #endregion

    public void enable_resultui_level(bool issuc)
    {
        MonoInstance<AudioController>.instance.stopAll();
        // Unlike the other result openers, this one sets the result state before the panel is
        // chosen.
        gamebackctl.instance.ChangeGameUIstate(GameUIState.result);
        if (issuc)
        {
            // When the levelfirst_win flag is 1, code 2 is logged for the level and
            // setlevel_first_win is called. Code 3 is logged on every win.
            if (GamePlayerprefs.instance.levelfirst_win == 1)
            {
                Platform.flurryEvent_level(GlobalInf.CurrentLevel, 2);
                GamePlayerprefs.instance.setlevel_first_win(GlobalInf.CurrentLevel);
               
            }
            Platform.flurryEvent_level(GlobalInf.CurrentLevel, 3);
            resultuilevel_win.enable();
        }
        else
        {
            // The loss path mirrors the win path: code 4 is logged when levelfirst_lose is 1, and
            // code 5 on every loss.
            if (GamePlayerprefs.instance.levelfirst_lose == 1)
            {
                //统计关卡的失败
                Platform.flurryEvent_level(GlobalInf.CurrentLevel, 4);
               
                GamePlayerprefs.instance.setlevel_first_lose(GlobalInf.CurrentLevel);
               
            }
            Platform.flurryEvent_level(GlobalInf.CurrentLevel, 5);
            // When falsefirst is 1, the lose panel opens with true and setmenufirst is called;
            // otherwise it opens with false.
            if(GamePlayerprefs.instance.falsefirst==1)
            {	
                resultuilevel_lose.enable(true);
                GamePlayerprefs.instance.setmenufirst();
            }else{
                resultuilevel_lose.enable(false);
            }
            
            
        }
    }

    private void OnDestroy()
    {
        // Destroying any controller clears the shared reference, which stays null until a later
        // Awake assigns it.
        if (instance != null)
        {
            instance = null;
        }
    }
}
