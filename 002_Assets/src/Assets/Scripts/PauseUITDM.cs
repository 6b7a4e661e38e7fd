/*
 * Fills and toggles a pause panel that shows the remaining time and a ranked kills/deaths table
 * for the enemy and friendly sides. enable pulls fight records from AIPool, FriendPool and the
 * player, sorts each side with sortinfo, writes five rows per side plus each side's score, and
 * only then activates the panel. The buttons wired in Start resume play, quit straight to the
 * result screen, or swap this panel for the options panel, and both quit and settings hide it
 * through disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseUITDM : MonoBehaviour
{
    GameObject pauseobj;

    public UIEventListener continuebtn;
    public UIEventListener quitbtn;
    public UIEventListener settingbtn;

    //倒计时
    public UILabel timelabel;
    //所有飞机信息
    List<planefightinfo> enemyfightinfo;
    List<planefightinfo> frifightinfo;
    /// <summary>
    /// Both row lists need at least five entries, because init_ui_info indexes rows 0 to 4 on every
    /// call.
    /// </summary>
    public List<UIfightinfo> infoLabelsFri;//友军信息界面
    public List<UIfightinfo> infoLabelsAI;//敌军信息界面
    public UILabel friScore;
    public UILabel aiScore;

    void Start()
    {
        continuebtn.onClick = OnClickcontinueBtn;
        quitbtn.onClick = OnClickquitBtn;
        settingbtn.onClick = OnClicksetBtn;
    }

    public void init_ui_info()
    {
        timelabel.text = MyMath.TimeSet(TasksController.instance.CurTask.TimeCal);
        //显示队伍成员击杀数及死亡数
        enemyfightinfo = AIPool.instance.GetFightInfo();
        frifightinfo = FriendPool.instance.GetFightInfo();
        // The player's record joins the friendly list so it is ranked among the allies; rows whose
        // planeindex is -1 are then labelled "You".
        frifightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());
        sortinfo();
        int focescore = 0;
        int friescore = 0;
        // Exactly five rows are written per side: rows past a list's end are blanked, and only the
        // first five sorted entries add to that side's score.
        for (int i = 0; i < 5; i++)
        {
            if (i < enemyfightinfo.Count)
            {
                focescore += enemyfightinfo[i].selfinfo.killnum_plane;
                infoLabelsAI[i].name.text = (i + 1) + ". " + GlobalInf.ai_names[enemyfightinfo[i].planeindex];
                infoLabelsAI[i].kill.text = "" + enemyfightinfo[i].selfinfo.killnum_plane;
                infoLabelsAI[i].death.text = "" + enemyfightinfo[i].selfinfo.diednum;
            }
            else
            {
                infoLabelsAI[i].name.text = string.Empty;
                infoLabelsAI[i].kill.text = string.Empty;
                infoLabelsAI[i].death.text = string.Empty;
            }
            if (i < frifightinfo.Count)
            {
                friescore += frifightinfo[i].selfinfo.killnum_plane;
                // The player's row gets its own background whatever its position, while ally rows
                // alternate by even and odd index.
                if (frifightinfo[i].planeindex == -1)
                {
                    infoLabelsFri[i].name.text = (i + 1) + ". You";
                    infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangC_TZ";
                }
                else
                {
                    infoLabelsFri[i].name.text = (i + 1) + ". " + GlobalInf.fri_names[frifightinfo[i].planeindex];
                    if (i % 2 == 0)
                        infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                    else
                        infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                }
                infoLabelsFri[i].kill.text = "" + frifightinfo[i].selfinfo.killnum_plane;
                infoLabelsFri[i].death.text = "" + frifightinfo[i].selfinfo.diednum;
            }
            else
            {
                infoLabelsFri[i].name.text = string.Empty;
                infoLabelsFri[i].kill.text = string.Empty;
                infoLabelsFri[i].death.text = string.Empty;
                // Blank rows keep the alternating background so the striping stays unbroken when a
                // side has fewer than five entries.
                if (i % 2 == 0)
                {
                    infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                }
                else
                {
                    infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                }
            }
        }
        aiScore.text = "Score:" + focescore;
        friScore.text = "Score:" + friescore;
    }

    /// <summary>
    /// Bubble-sorts each side in place, more plane kills first and, on equal kills, fewer deaths
    /// first. After a pass, bound drops to the index of the last swap, since everything past it is
    /// already in order; a pass with no swap leaves t at 0 and ends the loop. Lists of zero or one
    /// entry skip the loop. Example: kills/deaths (2,0),(5,3),(5,1) become (5,3),(5,1),(2,0) after
    /// the first pass and (5,1),(5,3),(2,0) after the second.
    /// </summary>
    public void sortinfo()
    {
        int bound = enemyfightinfo.Count - 1;

        while (bound > 0)
        {
            int t = 0;
            for (int i = 0; i < bound; i++)
            {
                if (enemyfightinfo[i].selfinfo.killnum_plane < enemyfightinfo[i + 1].selfinfo.killnum_plane)
                {
                    t = i;
                    planefightinfo temp = enemyfightinfo[i];
                    enemyfightinfo[i] = enemyfightinfo[i + 1];
                    enemyfightinfo[i + 1] = temp;

                }
                else if (enemyfightinfo[i].selfinfo.killnum_plane == enemyfightinfo[i + 1].selfinfo.killnum_plane
                        && enemyfightinfo[i].selfinfo.diednum > enemyfightinfo[i + 1].selfinfo.diednum)
                {
                    t = i;
                    planefightinfo temp = enemyfightinfo[i];
                    enemyfightinfo[i] = enemyfightinfo[i + 1];
                    enemyfightinfo[i + 1] = temp;
                }
            }
            bound = t;
        }
        bound = frifightinfo.Count - 1;
        while (bound > 0)
        {
            int t = 0;
            for (int i = 0; i < bound; i++)
            {
                if (frifightinfo[i].selfinfo.killnum_plane < frifightinfo[i + 1].selfinfo.killnum_plane)
                {
                    t = i;
                    planefightinfo temp = frifightinfo[i];
                    frifightinfo[i] = frifightinfo[i + 1];
                    frifightinfo[i + 1] = temp;
                }
                else if (frifightinfo[i].selfinfo.killnum_plane == frifightinfo[i + 1].selfinfo.killnum_plane
                        && frifightinfo[i].selfinfo.diednum > frifightinfo[i + 1].selfinfo.diednum)
                {
                    t = i;
                    planefightinfo temp = frifightinfo[i];
                    frifightinfo[i] = frifightinfo[i + 1];
                    frifightinfo[i + 1] = temp;

                }
            }
            bound = t;
        }
    }

    public void OnClickcontinueBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        GameUIController.instance.disable_pause_tdm();
    }
    public void OnClickquitBtn(GameObject btn)
    {
        // Marks the player dead and the task and game as over before the result screen is shown.
        PlaneMoveController.instance.isdied = true;
        TasksController.instance.is_gameover = true;
        GlobalInf.gameover = true;
        MonoInstance<AudioController>.instance.stopgamemusic();
        // With a time scale of 0, Time.deltaTime is 0 and time-based updates on the result screen
        // would stand still, so the scale is restored first.
        Time.timeScale = 1f;
        disable();
        GameUIController.instance.enable_result_tdm();
    }
    public void OnClicksetBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        disable();
        GameUIController.instance.enable_optionui();
    }

    public void enable()
    {
        AdVedioCallBack.Instance.ShowDelayFullScreen("11"); //暂停全屏广告

        // pauseobj is cached here on first use, and disable depends on it having been set by an
        // earlier enable.
        if (pauseobj == null)
        {
            pauseobj = this.gameObject;
        }
        // The table is filled while the panel is still hidden, so it never shows stale rows.
        init_ui_info();
        NGUITools.SetActive(pauseobj, true);
    }
    public void disable()
    {
        AdVedioCallBack.Instance.CancelPauseAd();
        NGUITools.SetActive(pauseobj, false);
    }
}
