/*
 * Builds the free-for-all results screen: it ranks the AI and player fight records, fills a
 * ten-row scoreboard, and computes, shows and credits the exp, money, diamond and possible piece
 * rewards. enable() starts the flow: it shows the panel and calls init_ui_info(), which sorts,
 * fills rows and sets ranknum, then rewardShow() and saveAchi(). rewardShow() seeds
 * curexp/endexp/rateexp and sets exprunflag, so Update() animates the exp bar through expshow()
 * each frame. expshow() in turn calls showrankeui(), which raises the rank-up popup once when the
 * animated level passes the starting one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ResultUIFFA : MonoBehaviour
{
    private GameObject pauseobj;
    public UIEventListener mainbtn;

    /// <summary>
    /// Holds the AI records plus the player's, reordered in place by sortinfo(); the player's entry
    /// is the one whose planeindex is -1.
    /// </summary>
    private List<planefightinfo> allfightinfo;
    public List<UIfightinfo> rateinfo;

    public UISlider expslider;
    public UISprite currankflag;
    public UISprite nextrankflag;
    public UILabel exp_label;
    /// <summary>
    /// curexp is the animated exp total, endexp the target it stops at, and rateexp the exp added
    /// per second while exprunflag is set.
    /// </summary>
    private float curexp;
    private float rateexp;
    private int endexp;
    private bool exprunflag = false;

    public ChallengeData challdata;
    public UILabel explabel;
    public UILabel moneylabel;
    public GameObject[] rewardobj;

    public GameObject diamondobj;
    public UILabel diamondlabel;

    public GameObject pieceobj;
    public Piece_item pieceitem;

    /// <summary>
    /// Zero-based row of the player in the sorted list; it is written only when the player is
    /// within the first ten rows, and rewardShow() clamps it to at most 4.
    /// </summary>
    private int ranknum;
    public UIWidget colliderwi;
    /// <summary>
    /// poprankui blocks a second rank-up popup; temp_first and firstlevel record the level seen on
    /// the first expshow() call.
    /// </summary>
    private bool poprankui=false;
    private int firstlevel;
    private bool temp_first=false;

    void Start()
    {
        mainbtn.onClick = OnClickmainBtn;
    }

    void Update()
    {
        // Moves curexp toward endexp at rateexp per second, snapping to endexp and stopping on the
        // frame it reaches or passes it, and redraws the bar every frame it runs.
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

    /// <summary>
    /// Sorting must run before the rows are filled so ranknum matches the displayed order, and
    /// rewardShow() reads that ranknum afterwards.
    /// </summary>
    public void init_ui_info()
    {
        allfightinfo = AIPool.instance.GetFightInfo();
        allfightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());

        sortinfo();
        // rateinfo must hold at least ten rows; records beyond the tenth are not shown.
        for (int i = 0; i < 10; i++)
        {
            if (i < allfightinfo.Count)
            {
                if (allfightinfo[i].planeindex == -1)
                {
                    ranknum = i;
                    rateinfo[i].name.text = (i + 1) + ". You";
                    rateinfo[i].bg.spriteName = "JS_wenZiKuangC_TZ";
                }
                else
                {
                    rateinfo[i].name.text = (i + 1) + ". " + GlobalInf.ai_names[allfightinfo[i].planeindex];
                    // Rows 0–4 alternate B/A starting with B on even rows, rows 5–9 reverse that,
                    // and the player's row always uses the C background.
                    if (i < 5)
                    {
                        if (i % 2 == 0)
                        {
                            rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                        }
                        else
                        {
                            rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                        }
                    }
                    else
                    {
                        if (i % 2 == 0)
                        {
                            rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                        }
                        else
                        {
                            rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                        }
                    }

                }
                rateinfo[i].kill.text = "" + allfightinfo[i].selfinfo.killnum_plane;
                rateinfo[i].death.text = "" + allfightinfo[i].selfinfo.diednum;
            }
            else
            {
                // Rows with no record are blanked but still get the same alternating background so
                // the table keeps its pattern.
                rateinfo[i].name.text = "";
                rateinfo[i].kill.text = "";
                rateinfo[i].death.text = "";
                if (i < 5)
                {
                    if (i % 2 == 0)
                    {
                        rateinfo[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                    }
                    else
                    {
                        rateinfo[i].bg.spriteName = "JS_wenZiKuangA_TZ";
                    }
                }
                else
                {
                    if (i % 2 == 0)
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
        rewardShow();
        saveAchi();
    }

    public void saveAchi()
    {
        GamePlayerprefs.instance.readachievement();
        GamePlayerprefs.instance.readdailytask();
        GamePlayerprefs.instance.savefightinfo();
        GamePlayerprefs.instance.additemachi(10, 1);
        GamePlayerprefs.instance.saveitemachi(15, plane_smothfollow.instance.contikill);

        GamePlayerprefs.instance.savedailytask(2, 1);
    }

    public void rewardShow()
    {
        // The ad callback's mission rewards are zeroed first and set to the final amounts only at
        // the end of this method.
        AdVedioCallBack.Instance.mission_coins = 0;
        AdVedioCallBack.Instance.mission_diamonds = 0;
        AdVedioCallBack.Instance.mission_exp = 0;

        challdata = DataController.instance.ffadata[GlobalInf.chanllenge_mode].challdata;

        // Ranks 5 and below share the fifth ratio; a ranknum of 7 becomes 4 and indexes
        // resultratio[4].
        ranknum = (ranknum >= 5) ? 4 : ranknum;
        float ratio = DataController.instance.resultratio[ranknum];
        // Rewards scale by the share of the 300-second budget left, (300 − TimeCal) / 300, times
        // the rank ratio from resultratio.
        float timeratio = (300 - TasksController.instance.freeforall.TimeCal) / 300;

        int tempexp = (int)(challdata.exp * ratio * timeratio);
        int tempdiamond = (int)(challdata.diamond * ratio * timeratio);
        int tempmoney = (int)(challdata.money * ratio * timeratio);

        // The analytics bucket uses the same 300 − TimeCal value: under 60 sends 1, under 180
        // sends 2, anything else sends 3.
        float temp_time = 300 - TasksController.instance.freeforall.TimeCal;
        if (temp_time < 60f)
        {
            Platform.flurryEvent_challenge(4, GlobalInf.chanllenge_mode, 1);
        }
        else if (temp_time < 180f)
        {
            Platform.flurryEvent_challenge(4, GlobalInf.chanllenge_mode, 2);
        }
        else
        {
            Platform.flurryEvent_challenge(4, GlobalInf.chanllenge_mode, 3);
        }

        // Each reward has a floor of 1, so a product that truncates to 0 or below is still shown
        // and credited as 1.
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

        // curexp is read before add_exp() runs below, so the bar starts at the old total and
        // climbs to old total plus tempexp.
        curexp = GamePlayerprefs.instance.allexp;
        endexp = (int)curexp + tempexp;
        // The climb takes about two seconds: with tempexp 100, rateexp is 50 per second.
        rateexp = tempexp / 2f;
        expshow((int)curexp);
        exprunflag = true;

        //drop pieces
        if (challdata.dropitem.dropid != -1)
        {
            // Random.Range(1, 101) yields 1–100, so gailv acts as a percentage, and a piece can
            // drop only for the top three ranks (ranknum 0–2).
            if (UnityEngine.Random.Range(1, 101) <= challdata.dropitem.gailv && ranknum < 3)
            {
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

        //flurry event
        Platform.flurryEvent_ffa(ranknum);

        AdVedioCallBack.Instance.mission_exp = tempexp;
        AdVedioCallBack.Instance.mission_coins = tempmoney;
        AdVedioCallBack.Instance.mission_diamonds = tempdiamond;
    }

    /// <summary>
    /// Sorts descending by plane kills and, on equal kills, ascending by deaths; equal pairs keep
    /// their order.
    /// </summary>
    public void sortinfo()
    {
        int i, j;
        // j records the last swap position, so the next pass stops there; a pass with no swap
        // leaves j at 0 and ends the loop.
        for (i = allfightinfo.Count - 1; i > 0; i = j)
        {
            j = 0;
            for (int k = 0; k < i; k++)
            {
                if (allfightinfo[k].selfinfo.killnum_plane < allfightinfo[k + 1].selfinfo.killnum_plane)
                {
                    j = k;
                    planefightinfo temp = allfightinfo[k];
                    allfightinfo[k] = allfightinfo[k + 1];
                    allfightinfo[k + 1] = temp;
                }
                else if (allfightinfo[k].selfinfo.killnum_plane == allfightinfo[k + 1].selfinfo.killnum_plane
                    && allfightinfo[k].selfinfo.diednum > allfightinfo[k + 1].selfinfo.diednum)
                {
                    j = k;
                    planefightinfo temp = allfightinfo[k];
                    allfightinfo[k] = allfightinfo[k + 1];
                    allfightinfo[k + 1] = temp;
                }
            }
        }
    }

    /// <summary>
    /// Converts a raw exp total into level and progress via GetExp and draws the slider, label and
    /// current/next rank sprites; level 19 and above shows a full bar with no next flag.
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
            // Level 15 and up uses 56×48 flags, below 14 uses 40×44, and level 14 mixes a 40×44
            // current flag with a 56×48 next flag.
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
    /// The first call only records firstlevel; the popup opens once, when a later call reports
    /// exactly firstlevel + 1.
    /// </summary>
    public void showrankeui(int level)
    {
        if (poprankui == true)
        {
            return;
        }
        if (temp_first==false)
        {
            firstlevel = level;
            temp_first = true;
        }
        if (level ==firstlevel+ 1)
        {
            GameUIController.instance.enable_rankui();
            poprankui = true;
        }
    }

    /// <summary>
    /// Restores Time.timeScale to 1 and tells the menu to open on its main view before loading
    /// scene 1.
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
    /// The panel's own GameObject is cached as pauseobj on first use, and disable() relies on it
    /// having been set here.
    /// </summary>
    public void enable()
    {
        if (pauseobj == null)
        {
            pauseobj = this.gameObject;
        }
        NGUITools.SetActive(pauseobj, true);
        init_ui_info();
        MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_suc, 0f); //胜利音效
        colliderwi.alpha = 1;
        // colliderwi stays opaque for half a second, then showad() clears it and shows the ads.
        Invoke("showad", 0.5f);
        AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.Icon_2);
    }

    public void showad()
    {
        colliderwi.alpha = 0;
        Platform.ShowFeatureView();
        Platform.ShowFullScreenSmall();
    }
    public void disable()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        NGUITools.SetActive(pauseobj, false);
    }
}
