/*
 * Pause screen for stronghold mode. Each time it opens, it collects fight statistics for the AI
 * planes and for the friendly side plus the player, then sorts both lists. It fills five rows per
 * side with name, plane kills, deaths and strongholds destroyed, and also shows a team score and
 * the task time. Its buttons resume through GameUIController, end the match into that mode's
 * result screen, or hand off to settings, which reopens this panel afterwards. enable and disable
 * request and cancel a pause ad.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PauseUIDTB : MonoBehaviour {
	
	
	GameObject pauseobj;
	public UIEventListener continuebtn;
	public UIEventListener quitbtn;
	public UIEventListener settingbtn;
	public UILabel timelabel;
	
	List<planefightinfo> enemyfightinfo;
	List<planefightinfo> frifightinfo;
	
	public List<UIfightinfo> infoLabelsFri;
	public List<UIfightinfo> infoLabelsAI;

	public UILabel friScore;
	public UILabel aiScore;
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
		
		enemyfightinfo = AIPool.instance.GetFightInfo();
		frifightinfo = FriendPool.instance.GetFightInfo();
		// The player's entry has planeindex -1, which later marks the row labelled You.
		frifightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());
		
		sortinfo();
		int score1 = 0;
		int score2 = 0;
		// Exactly five rows per side are written, so infoLabelsAI and infoLabelsFri need at least
		// five entries each. Rows past a list's end are blanked.
		for(i = 0; i < 5; i++ )
		{
			if(i < enemyfightinfo.Count)
			{
				// A side's score sums killnum_build over the five displayed entries only. With
				// seven AI planes, the two lowest-ranked add nothing.
				score1 += enemyfightinfo[i].selfinfo.killnum_build;
				infoLabelsAI[i].name.text = (i+1) + ". " + GlobalInf.ai_names[enemyfightinfo[i].planeindex];
				infoLabelsAI[i].kill.text = ""+enemyfightinfo[i].selfinfo.killnum_plane;
				infoLabelsAI[i].death.text = ""+enemyfightinfo[i].selfinfo.diednum;
				infoLabelsAI[i].build.text = ""+enemyfightinfo[i].selfinfo.killnum_build;
			}
			else
			{
				infoLabelsAI[i].name.text = string.Empty;
				infoLabelsAI[i].kill.text = string.Empty;
				infoLabelsAI[i].death.text = string.Empty;
				infoLabelsAI[i].build.text = string.Empty;
			}
			if(i < frifightinfo.Count)
			{
				score2 += frifightinfo[i].selfinfo.killnum_build;
				if(frifightinfo[i].planeindex == -1)
				{
					infoLabelsFri[i].name.text = (i+1) + ". You";
					// The player's row gets its own background sprite. Other friendly rows,
					// including blank ones, alternate by index: B on even rows and A on odd ones.
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangC_TZ";
				}
				else
				{
					infoLabelsFri[i].name.text = (i+1) + ". " + GlobalInf.fri_names[frifightinfo[i].planeindex];
					if(i%2 == 0)
					{
						infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
					}
					else
					{
						infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
					}
				}
				infoLabelsFri[i].kill.text = ""+frifightinfo[i].selfinfo.killnum_plane;
				infoLabelsFri[i].death.text = ""+frifightinfo[i].selfinfo.diednum;
				infoLabelsFri[i].build.text = ""+frifightinfo[i].selfinfo.killnum_build;
			}
			else
			{
				infoLabelsFri[i].name.text = string.Empty;
				infoLabelsFri[i].kill.text = string.Empty;
				infoLabelsFri[i].death.text = string.Empty;
				infoLabelsFri[i].build.text = string.Empty;
				if(i%2 == 0)
				{
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
				}
				else
				{
					infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
				}
			}
		}
		aiScore.text = "Score:"+score1;
		friScore.text = "Score:"+score2;
	}

    #region 排序规则1摧毁据点数目2杀死数目3死亡数目
    /// <summary>
    /// Bubble sort in place, descending by strongholds destroyed, then by plane kills, then
    /// ascending by deaths. Fully equal entries are never swapped, so their order is kept. An empty
    /// or one-item list skips the loop.
    /// </summary>
    public void sortinfo()
    {
        int i, j;
        // j records the index of the last swap in a pass. Everything after it is already in order,
        // so the next pass stops there. A pass with no swap leaves j at 0 and ends the loop.
        for (i = enemyfightinfo.Count - 1; i > 0; i = j)
        {
            j = 0;
            for (int m = 0; m < i; m++)
            {
                // Example with builds [0,2,1]: pass one swaps at m=0, giving [2,0,1], then at m=1,
                // giving [2,1,0], so j=1. Pass two compares only m=0, makes no swap, and ends.
                if (enemyfightinfo[m].selfinfo.killnum_build < enemyfightinfo[m + 1].selfinfo.killnum_build)
                {
                    j = m;
                    planefightinfo tempinfo = enemyfightinfo[m];
                    enemyfightinfo[m] = enemyfightinfo[m + 1];
                    enemyfightinfo[m + 1] = tempinfo;
                }
                else if (enemyfightinfo[m].selfinfo.killnum_build == enemyfightinfo[m + 1].selfinfo.killnum_build)
                {
                    if (enemyfightinfo[m].selfinfo.killnum_plane < enemyfightinfo[m + 1].selfinfo.killnum_plane)
                    {
                        j = m;
                        planefightinfo tempinfo = enemyfightinfo[m];
                        enemyfightinfo[m] = enemyfightinfo[m + 1];
                        enemyfightinfo[m + 1] = tempinfo;
                    }
                    else if (enemyfightinfo[m].selfinfo.killnum_plane == enemyfightinfo[m + 1].selfinfo.killnum_plane)
                    {
                        if (enemyfightinfo[m].selfinfo.diednum > enemyfightinfo[m + 1].selfinfo.diednum)
                        {
                            j = m;
                            planefightinfo tempinfo = enemyfightinfo[m];
                            enemyfightinfo[m] = enemyfightinfo[m + 1];
                            enemyfightinfo[m + 1] = tempinfo;
                        }
                    }
                }
            }
        }
        // The same ordering is applied to the friendly list, which includes the player.
        for (i = frifightinfo.Count - 1; i > 0; i = j)
        {
            j = 0;
            for (int m = 0; m < i; m++)
            {
                if (frifightinfo[m].selfinfo.killnum_build < frifightinfo[m + 1].selfinfo.killnum_build)
                {
                    j = m;
                    planefightinfo tempinfo = frifightinfo[m];
                    frifightinfo[m] = frifightinfo[m + 1];
                    frifightinfo[m + 1] = tempinfo;
                }
                else if (frifightinfo[m].selfinfo.killnum_build == frifightinfo[m + 1].selfinfo.killnum_build)
                {
                    if (frifightinfo[m].selfinfo.killnum_plane < frifightinfo[m + 1].selfinfo.killnum_plane)
                    {
                        j = m;
                        planefightinfo tempinfo = frifightinfo[m];
                        frifightinfo[m] = frifightinfo[m + 1];
                        frifightinfo[m + 1] = tempinfo;
                    }
                    else if (frifightinfo[m].selfinfo.killnum_plane == frifightinfo[m + 1].selfinfo.killnum_plane)
                    {
                        if (frifightinfo[m].selfinfo.diednum > frifightinfo[m + 1].selfinfo.diednum)
                        {
                            j = m;
                            planefightinfo tempinfo = frifightinfo[m];
                            frifightinfo[m] = frifightinfo[m + 1];
                            frifightinfo[m + 1] = tempinfo;
                        }
                    }
                }
            }
        

        }
    } 
    #endregion
	
	//继续
	public void OnClickcontinueBtn(GameObject btn)
	{
		
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		
		GameUIController.instance.disable_pause_dtb();
	}
	
	public void OnClickquitBtn(GameObject btn)
	{
        // Quitting flags the player dead and the task and game over, stops music, and restores
        // normal time before the result screen opens.
        PlaneMoveController.instance.isdied = true;
        TasksController.instance.is_gameover = true;
		GlobalInf.gameover = true;
		MonoInstance<AudioController>.instance.stopgamemusic();
        Time.timeScale = 1;
		disable();
        GameUIController.instance.enable_result_dtb();
	}
	
	public void OnClicksetBtn(GameObject btn)
	{
		
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);

        // The panel hides itself before settings opens. disable_optionui reopens it when the
        // recorded state is pausedtb.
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
		// Statistics are refilled each time the panel opens, before it becomes visible.
		init_ui_info();
		
		NGUITools.SetActive(pauseobj,true);
	}
	
	public void disable()
	{
        // Cancels the ad requested in enable before hiding the panel.
        AdVedioCallBack.Instance.CancelPauseAd();
		NGUITools.SetActive(pauseobj,false);
	}
}
