/*
 * Pause screen for free-for-all. It merges the AI planes' fight statistics with the player's,
 * ranks them by plane kills and then by fewer deaths, and fills ten rows with name, kills and
 * deaths next to the task time. Its buttons resume through GameUIController, end the match into
 * its result screen, or open settings, which reopens this panel. enable and disable request and
 * cancel a pause ad.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PauseUIFFA : MonoBehaviour {
	
	GameObject pauseobj;
	public UIEventListener continuebtn;
	public UIEventListener quitbtn;
	public UIEventListener settingbtn;
	public UILabel timelabel;
	
	List<planefightinfo> allfightinfo;
	
	public List<UIfightinfo> rateinfo;
	
	// Use this for initialization
	void Start () {
		
		continuebtn.onClick = OnClickcontinueBtn;
		quitbtn.onClick = OnClickquitBtn;
		settingbtn.onClick = OnClicksetBtn;
	}
	
	public void init_ui_info()
	{
		timelabel.text = MyMath.TimeSet(TasksController.instance.CurTask.TimeCal);
		int i;

		allfightinfo = AIPool.instance.GetFightInfo();
		// The player's entry has planeindex -1, which picks the You label and its highlight sprite
		// below.
		allfightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());//这里增加玩家自己的战斗信息的统计
		
		sortinfo();
		
		// Ten rows are written, so rateinfo needs at least ten entries. Rows past the list's end
		// are blanked but still get a background.
		for(i = 0; i < 10; i++ )
		{
			if(i < allfightinfo.Count)
			{
				if(allfightinfo[i].planeindex == -1)
				{
					rateinfo[i].name.text = (i+1) + ". You";
					rateinfo[i].bg.spriteName = "JS_wenZiKuangC_TZ";
				}
				else
				{
					rateinfo[i].name.text = (i+1) + ". " + GlobalInf.ai_names[allfightinfo[i].planeindex];
					// The background pattern restarts at row 5, so rows 0 to 9 get B A B A B B A B
					// A B. The player's row overrides this with C.
					if(i < 5)
					{
						if(i%2 == 0)
						{
								rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
						}
						else
						{
								rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
						}
					}
					else{
						if(i%2 == 0)
						{
							rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
						}
						else
						{
							rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
						}
					}
				}
				rateinfo[i].kill.text = ""+allfightinfo[i].selfinfo.killnum_plane;
				rateinfo[i].death.text = ""+allfightinfo[i].selfinfo.diednum;
			}
			else
			{
				rateinfo[i].name.text = string.Empty;
				rateinfo[i].kill.text = string.Empty;
				rateinfo[i].death.text = string.Empty;
				if(i < 5)
				{
					if(i%2 == 0)
					{
							rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
					}
					else
					{
							rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
					}
				}
				else{
					if(i%2 == 0)
					{
						rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
					}
					else
					{
						rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
					}
				}
			}
		}
	}

    #region 自由模式，战绩排序规则1击杀飞机数目2死亡数目
    /// <summary>
    /// Same last-swap bubble sort as the stronghold screen: descending by kills, then ascending by
    /// deaths, with ties left in order. Lists of zero or one entry skip the loop.
    /// </summary>
    public void sortinfo()
    {
        int i, j;
        {
            for (i = allfightinfo.Count - 1; i > 0; i = j)
            {
                j = 0;
                for (int m = 0; m < i; m++)
                {
                    if (allfightinfo[m].selfinfo.killnum_plane < allfightinfo[m + 1].selfinfo.killnum_plane)//击杀数目
                    {
                        j = m;
                        planefightinfo tempinfo = allfightinfo[m];
                        allfightinfo[m] = allfightinfo[m + 1];
                        allfightinfo[m + 1] = tempinfo;
                    }
                    else if (allfightinfo[m].selfinfo.killnum_plane == allfightinfo[m + 1].selfinfo.killnum_plane)//相等的话进行死亡数目的判断
                    {
                        // Example: two entries both have 3 kills, with 4 and 1 deaths, so the
                        // entry with 1 death moves ahead.
                        if (allfightinfo[m].selfinfo.diednum > allfightinfo[m + 1].selfinfo.diednum)
                        {
                            j = m;
                            planefightinfo tempinfo = allfightinfo[m];
                            allfightinfo[m] = allfightinfo[m + 1];
                            allfightinfo[m + 1] = tempinfo;
                        }
                    }
                }
            }
        } 
    } 
    #endregion
	
    #region 暂停界面
    //继续
	public void OnClickcontinueBtn(GameObject btn)
	{
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);

        GameUIController.instance.disable_pause_ffa();
	}
	
	public void OnClickquitBtn(GameObject btn)
	{
        PlaneMoveController.instance.isdied = true;
        TasksController.instance.is_gameover = true;
		GlobalInf.gameover = true;
		MonoInstance<AudioController>.instance.stopgamemusic();
		// Normal time is restored before the panel hides and the result screen opens.
		Time.timeScale = 1;
		disable();
        GameUIController.instance.enable_result_ffa();
	}
	
	public void OnClicksetBtn(GameObject btn)
	{
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0);

        // Hides itself first; disable_optionui reopens this panel when the recorded state is
        // pauseffa.
        disable();
        GameUIController.instance.enable_optionui();
	}
    #endregion
	
	public void enable()
	{
        AdVedioCallBack.Instance.ShowDelayFullScreen("11");
        
		if(pauseobj == null)
		{
			pauseobj = gameObject;
		}
		// Rankings are rebuilt on every opening, before the panel becomes visible.
		init_ui_info();
		
		NGUITools.SetActive(pauseobj,true);
	}
	
	public void disable()
	{
        AdVedioCallBack.Instance.CancelPauseAd();
		NGUITools.SetActive(pauseobj,false);
	}
}
