/*
 * Builds the team deathmatch results screen: it ranks the enemy and friendly fight records
 * separately, fills two five-row tables, and sums each side's kills into a score. The win flag
 * from that score comparison chooses full or reduced rewards in rewardShow(), which credits them
 * and starts the exp bar animation. enable() drives the flow through init_ui_info(), then
 * rewardShow() and saveAchi(). Update() then animates the exp bar through expshow(), and
 * showrankeui() raises the rank-up popup once. The returning button restores time scale and loads
 * the menu scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResultUITDM : MonoBehaviour
{
    private GameObject pauseobj;
    public UIEventListener mainbtn;
    /// <summary>
    /// Separate lists per team; the player's record is appended to the friendly list and is the
    /// entry with planeindex -1.
    /// </summary>
    private List<planefightinfo> enemyfightinfo;
    private List<planefightinfo> frifightinfo;
    /// <summary>
    /// Each table must hold at least five rows, since init_ui_info() indexes rows 0–4 of both.
    /// </summary>
    public List<UIfightinfo> infoLabelsFri;
    public List<UIfightinfo> infoLabelsAI;
    public UILabel friScore;
    public UILabel aiScore;
    public GameObject titlename;
    public UILabel falsename;

    public UISlider expslider;
    public UISprite currankflag;
    public UISprite nextrankflag;
    public UILabel exp_label;
    /// <summary>
    /// curexp is the animated exp value, endexp its target, and rateexp how much exp is added per
    /// second of play.
    /// </summary>
    private float curexp;
    private float rateexp;
    private int endexp;
    private bool exprunflag = false;

    public ChallengeData challdata;
    public UILabel explabel;
    public UILabel moneylabel;
    public GameObject diamondobj;
    public UILabel diamondlabel;
    public GameObject[] rewardobj;

    public GameObject pieceobj;
    public Piece_item pieceitem;

    /// <summary>
    /// Set in init_ui_info() and read by rewardShow() to choose the win or loss reward columns, so
    /// the two must run in that order.
    /// </summary>
    private bool iswin;
    /// <summary>
    /// The player's zero-based position in the friendly table, 0–4, used to index resultratio.
    /// </summary>
    private int ranknum;
    public UIWidget colliderwi;
    /// <summary>
    /// poprankui keeps the rank-up popup to a single showing; temp_first marks that firstlevel has
    /// been captured.
    /// </summary>
    private bool poprankui = false;
    private int firstlevel;
    private bool temp_first = false;

    void Start()
    {
        mainbtn.onClick = OnClickmainBtn;
    }

    void Update()
    {
        // Advances the bar by rateexp × deltaTime each frame; once curexp reaches endexp it is
        // pinned there and the animation flag is cleared.
        if (exprunflag == true)
        {
            if (curexp < endexp)
            {
                curexp += Time.deltaTime * rateexp;
            }
            else
            {
                curexp = endexp;
                exprunflag = false;
            }
            expshow((int)curexp);
        }
    }

    public void init_ui_info()
    {
        // Both lists are sorted before the loop so the row numbers, ranknum and the summed scores
        // all follow the sorted order.
        enemyfightinfo = AIPool.instance.GetFightInfo();
        frifightinfo = FriendPool.instance.GetFightInfo();
        frifightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());

        sortinfo();

        int aiscore = 0;
        int frischore = 0;

        // Team scores add kills only from the first five entries of each list, because the loop
        // runs for five rows.
        for (int i = 0; i < 5; i++)
        {
            if (i < enemyfightinfo.Count)
            {
                aiscore += enemyfightinfo[i].selfinfo.killnum_plane;
                // Enemy names come from ai_names and friendly names from fri_names, each indexed
                // by the record's planeindex; enemy rows keep their background sprites.
                infoLabelsAI[i].name.text = (i + 1) + ". " + GlobalInf.ai_names[enemyfightinfo[i].planeindex];
                infoLabelsAI[i].kill.text = "" + enemyfightinfo[i].selfinfo.killnum_plane;
                infoLabelsAI[i].death.text = "" + enemyfightinfo[i].selfinfo.diednum;
            }
            else
            {
                infoLabelsAI[i].name.text = "";
                infoLabelsAI[i].kill.text = "";
                infoLabelsAI[i].death.text = "";
            }

            if (i < frifightinfo.Count)
            {
                frischore += frifightinfo[i].selfinfo.killnum_plane;
                if (frifightinfo[i].planeindex == -1)
                {
                    ranknum = i;
                    infoLabelsFri[i].name.text = (i + 1) + ". You";
                    infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangC_TZ";
                }
                else
                {
                    infoLabelsFri[i].name.text = (i + 1) + ". " + GlobalInf.fri_names[frifightinfo[i].planeindex];
                    // Friendly rows alternate B on even rows and A on odd rows; the player row
                    // uses C instead.
                    if (i % 2 == 0)
                    {
                        infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                    }
                    else
                    {
                        infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                    }
                }
                infoLabelsFri[i].kill.text = "" + frifightinfo[i].selfinfo.killnum_plane;
                infoLabelsFri[i].death.text = "" + frifightinfo[i].selfinfo.diednum;
            }
            else
            {
                infoLabelsFri[i].name.text = "";
                infoLabelsFri[i].kill.text = "";
                infoLabelsFri[i].death.text = "";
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



        aiScore.text = "Score:" + aiscore;
        friScore.text = "Score:" + frischore;
        // A tie counts as a win unless both teams scored 0: scores 3 to 3 win, 0 to 0 lose.
        if (aiscore <= frischore && frischore != 0)
        {
            falsename.enabled = false;
            NGUITools.SetActive(titlename, true);
            iswin = true;
            Platform.flurryEvent_challenge(2, GlobalInf.chanllenge_mode, 4);
            // The victory sound plays only on a win; FFA's enable() plays it unconditionally.
            MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_suc, 0f); //胜利音效
        }
        else
        {
            falsename.enabled = true;
            NGUITools.SetActive(titlename, false);
            iswin = false;
            Platform.flurryEvent_challenge(2, GlobalInf.chanllenge_mode, 5);
        }
        // rewardShow() must follow the score comparison because it reads iswin set just above.
        rewardShow();
        saveAchi();
    }

    public void saveAchi()
    {
        // Loads achievement and daily task state before recording one match, the player's plane
        // kills and a daily task step.
        GamePlayerprefs.instance.readachievement();
        GamePlayerprefs.instance.readdailytask();
        GamePlayerprefs.instance.savefightinfo();
        GamePlayerprefs.instance.additemachi(10, 1);
        GamePlayerprefs.instance.additemachi(14, plane_smothfollow.instance.fightinfo.killnum_plane);
        GamePlayerprefs.instance.savedailytask(2, 1);
    }

    public void rewardShow()
    {
        // Clears the mission reward fields so a loss leaves mission_diamonds at 0, and only the
        // branch taken fills the others.
        AdVedioCallBack.Instance.mission_coins = 0;
        AdVedioCallBack.Instance.mission_diamonds = 0;
        AdVedioCallBack.Instance.mission_exp = 0;

        challdata = DataController.instance.tdmdata[GlobalInf.chanllenge_mode].challdata;

        // Rewards scale by the rank ratio times (300 − TimeCal) / 300, the unused share of the
        // 300-second match.
        float ratio = DataController.instance.resultratio[ranknum];
        float timeratio = (300 - TasksController.instance.teamdeathmatch.TimeCal) / 300;

        // The analytics bucket sends 1 under 60, 2 under 180, and 3 otherwise, with 2 as the first
        // argument in this mode.
        float temp_time = 300 - TasksController.instance.teamdeathmatch.TimeCal;
        if (temp_time < 60f)
        {
            Platform.flurryEvent_challenge(2, GlobalInf.chanllenge_mode, 1);
        }
        else if (temp_time < 180f)
        {
            Platform.flurryEvent_challenge(2, GlobalInf.chanllenge_mode, 2);
        }
        else
        {
            Platform.flurryEvent_challenge(2, GlobalInf.chanllenge_mode, 3);
        }

        // Wins use exp, money and diamond from the challenge data; losses use falseexp and
        // falsemoney and give no diamonds or pieces.
        if (iswin)
        {
            int tempexp = (int)(challdata.exp * ratio * timeratio);
            int tempdiamond = (int)(challdata.diamond * ratio * timeratio);
            int tempmoney = (int)(challdata.money * ratio * timeratio);

            // The animation target is computed from the unfloored product before the floor of 1 is
            // applied below; the credited and displayed amounts use the floored value.
            curexp = GamePlayerprefs.instance.allexp;
            endexp = (int)curexp + (int)(challdata.exp * ratio * timeratio);
            // Halving the reward makes the bar take about two seconds, e.g. 80 exp gives 40 exp
            // per second.
            rateexp = (int)(challdata.exp * ratio * timeratio) / 2f;
            expshow((int)curexp);
            exprunflag = true;

            if (tempexp <= 0)
            {
                tempexp = 1;
            }
            if (tempmoney <= 0)
            {
                tempmoney = 1;
            }
            if (tempdiamond <= 0)
            {
                tempdiamond = 1;
            }

            explabel.text = "" + tempexp;
            moneylabel.text = "" + tempmoney;
            diamondlabel.text = "" + tempdiamond;

            if (challdata.dropitem.dropid != -1)
            {
                // Random.Range(1, 101) yields 1–100, so gailv is a percent chance; unlike FFA, any
                // win can drop a piece, regardless of rank.
                if (UnityEngine.Random.Range(1, 101) <= challdata.dropitem.gailv)
                {
                    // Piece data is read before addpiece() so the added piece joins the stored
                    // counts.
                    GamePlayerprefs.instance.readpiece();
                    PieceData piecedata = DataController.instance.Getpiece(challdata.dropitem.dropid);
                    pieceitem.enable(piecedata, 1);
                    GamePlayerprefs.instance.addpiece(piecedata.id, 1);
                }
                else
                {
                    NGUITools.SetActive(pieceobj, false);
                }
            }
            else
            {
                NGUITools.SetActive(pieceobj, false);
            }

            GamePlayerprefs.instance.add_exp(tempexp);
            GamePlayerprefs.instance.add_money(tempmoney);
            GamePlayerprefs.instance.add_diamond(tempdiamond);
            AdVedioCallBack.Instance.mission_coins = tempmoney;
            AdVedioCallBack.Instance.mission_diamonds = tempdiamond;
            AdVedioCallBack.Instance.mission_exp = tempexp;
        }
        else
        {
            // Loss rewards still use the rank and time ratios, and exp and money are floored at 1
            // like a win.
            int tempexp = (int)(challdata.falseexp * ratio * timeratio);
            int tempmoney = (int)(challdata.falsemoney * ratio * timeratio);

            curexp = GamePlayerprefs.instance.allexp;
            endexp = (int)curexp + (int)(challdata.falseexp * ratio * timeratio);
            rateexp = (int)(challdata.falseexp * ratio * timeratio) / 2f;
            expshow((int)curexp);
            exprunflag = true;

            if (tempexp <= 0)
            {
                tempexp = 1;
            }
            if (tempmoney <= 0)
            {
                tempmoney = 1;
            }

            explabel.text = "" + tempexp;
            moneylabel.text = "" + tempmoney;
            // Hides the diamond and piece displays, since a loss awards neither.
            NGUITools.SetActive(diamondobj, false);
            NGUITools.SetActive(pieceobj, false);


            GamePlayerprefs.instance.add_exp(tempexp);
            GamePlayerprefs.instance.add_money(tempmoney);
            AdVedioCallBack.Instance.mission_exp = tempexp;
            AdVedioCallBack.Instance.mission_coins = tempmoney;
        }
    }

    /// <summary>
    /// Each team list is sorted on its own: more plane kills first, then fewer deaths on equal
    /// kills; each pass stops at the last swap position, and a pass with no swap ends the loop.
    /// </summary>
    public void sortinfo()
    {
        int i, j;
        for (i = enemyfightinfo.Count - 1; i > 0; i = j)
        {
            j = 0;
            for (int k = 0; k < i; k++)
            {
                if (enemyfightinfo[k].selfinfo.killnum_plane < enemyfightinfo[k + 1].selfinfo.killnum_plane)
                {
                    j = k;
                    planefightinfo temp = enemyfightinfo[k];
                    enemyfightinfo[k] = enemyfightinfo[k + 1];
                    enemyfightinfo[k + 1] = temp;
                }
                else if (enemyfightinfo[k].selfinfo.killnum_plane == enemyfightinfo[k + 1].selfinfo.killnum_plane
                    && enemyfightinfo[k].selfinfo.diednum > enemyfightinfo[k + 1].selfinfo.diednum)
                {
                    j = k;
                    planefightinfo temp = enemyfightinfo[k];
                    enemyfightinfo[k] = enemyfightinfo[k + 1];
                    enemyfightinfo[k + 1] = temp;
                }
            }
        }

        for (i = frifightinfo.Count - 1; i > 0; i = j)
        {
            j = 0;
            for (int k = 0; k < i; k++)
            {
                if (frifightinfo[k].selfinfo.killnum_plane < frifightinfo[k + 1].selfinfo.killnum_plane)
                {
                    j = k;
                    planefightinfo temp = frifightinfo[k];
                    frifightinfo[k] = frifightinfo[k + 1];
                    frifightinfo[k + 1] = temp;
                }
                else if (frifightinfo[k].selfinfo.killnum_plane == frifightinfo[k + 1].selfinfo.killnum_plane
                    && frifightinfo[k].selfinfo.diednum > frifightinfo[k + 1].selfinfo.diednum)
                {
                    j = k;
                    planefightinfo temp = frifightinfo[k];
                    frifightinfo[k] = frifightinfo[k + 1];
                    frifightinfo[k + 1] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Turns the exp total into a level and progress via GetExp; level 19 or above is drawn as a
    /// full bar with the next rank flag hidden.
    /// </summary>
    public void expshow(int expnum)
    {
        expdata expnums = GamePlayerprefs.instance.GetExp(expnum);
        if (expnums.level >= 19)
        {
            expslider.value = 1.0f;
            exp_label.text = "";
            currankflag.spriteName = "19." + expnums.name;
            nextrankflag.enabled = false;
            currankflag.SetDimensions(56, 48);
            nextrankflag.SetDimensions(56, 48);
        }
        else
        {
            expslider.value = (float)expnums.curexp / (float)expnums.maxexp;
            exp_label.text = "" + expnums.curexp + "/" + expnums.maxexp;
            currankflag.spriteName = "" + expnums.level + "." + expnums.name;
            nextrankflag.spriteName = "" + (expnums.level + 1) + "." + expnums.nextname;
            // Flags are 56×48 from level 15, 40×44 below 14, and at level 14 the current flag is
            // small while the next is large.
            if (expnums.level >= 15)
            {
                currankflag.SetDimensions(56, 48);
                nextrankflag.SetDimensions(56, 48);
            }
            else if (expnums.level < 14)
            {
                currankflag.SetDimensions(40, 44);
                nextrankflag.SetDimensions(40, 44);
            }
            if (expnums.level == 14)
            {
                currankflag.SetDimensions(40, 44);
                nextrankflag.SetDimensions(56, 48);
            }
        }

        showrankeui(expnums.level);
    }
    /// <summary>
    /// The level from the first call becomes the baseline; the popup fires once, only when a later
    /// level equals baseline + 1.
    /// </summary>
    public void showrankeui(int level)
    {
        if (poprankui == true)
        {
            return;
        }
        if (temp_first == false)
        {
            firstlevel = level;
            temp_first = true;
        }
        if (level == firstlevel + 1)
        {
            GameUIController.instance.enable_rankui();
            poprankui = true;
        }
    }

    /// <summary>
    /// Time.timeScale goes back to 1 before scene 1 loads with the menu set to open on its main
    /// view.
    /// </summary>
    public void OnClickmainBtn(GameObject btn)
    {
        Platform.HideFeatureView();
        MenuUIController.beginshow = BeginShow.main;
        Time.timeScale = 1;
        Application.LoadLevel(1);
        MidLoading.loadlevel = 0;
    }

    /// <summary>
    /// pauseobj is cached to this GameObject on first call, and disable() hides that same object.
    /// </summary>
    public void enable()
    {
        if (pauseobj == null)
        {
            pauseobj = this.gameObject;
        }
        NGUITools.SetActive(pauseobj, true);
        init_ui_info();
        colliderwi.alpha = 1;
        // showad() runs half a second later, clearing colliderwi's alpha and showing the feature
        // view and small full-screen ad.
        Invoke("showad", 0.5f);
        AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.Icon_2);
    }

    public void showad()
    {
        colliderwi.alpha = 0;
        Platform.ShowFeatureView();
        Platform.ShowFullScreenSmall();
    }
    /// <summary>
    /// Hides the video icon and the results panel.
    /// </summary>
    public void disable()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        NGUITools.SetActive(pauseobj, false);
    }
}
