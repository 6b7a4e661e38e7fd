/*
 * Builds the end-of-match result panel for the challenge whose timer is TasksController's
 * defendthebase task. init_ui_info ranks both sides by buildings destroyed, then plane kills, then
 * fewer deaths, fills five rows per side, and decides win or loss from the summed building kills.
 * rewardShow then grants and displays experience, money, diamonds and a possible piece drop, and
 * saveAchi updates achievement and daily-task counters. Afterwards Update animates the experience
 * bar from the old total to the new one through expshow, which opens the rank panel once when the
 * shown level first rises.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResultUIDTB : MonoBehaviour
{
    GameObject pauseobj;
    public UIEventListener mainbtn;

    //所有飞机信息
    List<planefightinfo> enemyfightinfo;
    List<planefightinfo> frifightinfo;

    public List<UIfightinfo> infoLabelsFri;//友军信息界面
    public List<UIfightinfo> infoLabelsAI;//敌军信息界面
    public UILabel friScore;
    public UILabel aiScore;

    public GameObject titlename;
    public UILabel falsename;

    public UISlider expslider;
    public UISprite currankflag;
    public UISprite nextrankflag;
    public UILabel exp_label;
    /// <summary>
    /// While exprunflag is true, Update raises curexp by rateexp per second until it reaches
    /// endexp.
    /// </summary>
    float curexp;//当前经验
    float rateexp;
    int endexp;
    bool exprunflag;

    public ChallengeData challdata;
    public UILabel explabel;
    public GameObject[] rewardobj;
    public UILabel moneylabel;
    public UILabel diamondlabel;
    public GameObject diamondobj;
    public GameObject pieceobj;
    public Piece_item pieceitem;

    /// <summary>
    /// iswin is decided in init_ui_info and read by rewardShow and saveAchi; ranknum is the
    /// player's zero-based row among the friendly rows and indexes DataController's resultratio.
    /// </summary>
    bool iswin = false;
    //排名
    int ranknum;
    public UIWidget colliderwi;

    /// <summary>
    /// These three fields let showrankeui open the rank panel at most once: the first level it sees
    /// is remembered, and the panel opens when a later call reports exactly one level higher.
    /// </summary>
    bool poprankui = false;
    int firstlevel;
    bool temp_first = false;

    void Start()
    {
        mainbtn.onClick = OnClickmainBtn;
    }

    void Update()
    {
        // rateexp is half the gain, so the bar fills in about two seconds; once curexp reaches or
        // passes endexp it is clamped, this frame still draws the final value, and the animation
        // stops.
        if (exprunflag)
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
        //显示队伍成员击杀数及死亡数
        enemyfightinfo = AIPool.instance.GetFightInfo();
        frifightinfo = FriendPool.instance.GetFightInfo();
        frifightinfo.Add(plane_smothfollow.instance.GetPlayerFightinfo());
        sortinfo();
        int focescore = 0;
        int friescore = 0;
        for (int i = 0; i < 5; i++)
        {
            if (i < enemyfightinfo.Count)
            {
                // Side scores here count destroyed buildings, not plane kills, matching the
                // ranking order in sortinfo.
                focescore += enemyfightinfo[i].selfinfo.killnum_build;
                infoLabelsAI[i].name.text = (i + 1) + ". " + GlobalInf.ai_names[enemyfightinfo[i].planeindex];
                infoLabelsAI[i].kill.text = "" + enemyfightinfo[i].selfinfo.killnum_plane;
                infoLabelsAI[i].death.text = "" + enemyfightinfo[i].selfinfo.diednum;
                infoLabelsAI[i].build.text = "" + enemyfightinfo[i].selfinfo.killnum_build;
            }
            else
            {
                infoLabelsAI[i].name.text = string.Empty;
                infoLabelsAI[i].kill.text = string.Empty;
                infoLabelsAI[i].death.text = string.Empty;
                infoLabelsAI[i].build.text = string.Empty;
            }
            if (i < frifightinfo.Count)
            {
                friescore += frifightinfo[i].selfinfo.killnum_build;
                if (frifightinfo[i].planeindex == -1)
                {
                    // ranknum is only set when the player's entry lands in one of the five rows;
                    // otherwise it keeps its earlier value, 0 on a fresh instance.
                    ranknum = i;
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
                infoLabelsFri[i].build.text = "" + frifightinfo[i].selfinfo.killnum_build;
            }
            else
            {
                infoLabelsFri[i].name.text = string.Empty;
                infoLabelsFri[i].kill.text = string.Empty;
                infoLabelsFri[i].death.text = string.Empty;
                infoLabelsFri[i].build.text = string.Empty;
                if (i % 2 == 0)
                    infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangB_TZ";
                else
                    infoLabelsFri[i].bg.spriteName = "JS_wenZiKuangA_TZ";
            }
        }
        aiScore.text = "Score:" + focescore;
        friScore.text = "Score:" + friescore;
        // A win needs the friendly building total to be nonzero and at least the enemy's, so 3
        // against 3 wins while 0 against 0 loses.
        if (focescore <= friescore && friescore != 0)
        {
            falsename.enabled = false;
            NGUITools.SetActive(titlename, true);
            iswin = true;
            Platform.flurryEvent_challenge(3, GlobalInf.chanllenge_mode, 4);
            MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_suc);
        }
        else
        {
            falsename.enabled = true;
            NGUITools.SetActive(titlename, false);
            iswin = false;
            Platform.flurryEvent_challenge(3, GlobalInf.chanllenge_mode, 5);
        }
        // rewardShow must come after the loop above because it reads ranknum and iswin, and
        // saveAchi reads iswin.
        rewardShow();
        saveAchi();
    }
    public void saveAchi()
    {
        // Achievement and daily-task state is loaded before the counters below are incremented and
        // saved.
        GamePlayerprefs.instance.readachievement();
        GamePlayerprefs.instance.readdailytask();
        GamePlayerprefs.instance.savefightinfo();

        GamePlayerprefs.instance.additemachi(10, 1);//挑战模式通关次数

        if (iswin)
        {
            GamePlayerprefs.instance.additemachi(16, 1);
        }
        GamePlayerprefs.instance.savedailytask(2, 1);
    }
    public void rewardShow()
    {
        // The three mission values are zeroed first so that a loss, which never sets
        // mission_diamonds, leaves it at 0.
        AdVedioCallBack.Instance.mission_coins = 0;
        AdVedioCallBack.Instance.mission_diamonds = 0;
        AdVedioCallBack.Instance.mission_exp = 0;
        challdata = DataController.instance.dtbdata[GlobalInf.chanllenge_mode].challdata;
        float rankratio = DataController.instance.resultratio[ranknum];
        // time is 300 minus the task's TimeCal, and ratio is that same amount over 300; time also
        // picks which of three analytics buckets is reported: below 60, below 180, or the rest.
        float ratio = (300f - TasksController.instance.defendthebase.TimeCal) / 300f;
        float time = 300f - TasksController.instance.defendthebase.TimeCal;
        if (time < 60)
        {
            Platform.flurryEvent_challenge(3, GlobalInf.chanllenge_mode, 1);
        }
        else if (time < 180)
        {
            Platform.flurryEvent_challenge(3, GlobalInf.chanllenge_mode, 2);
        }
        else
        {
            Platform.flurryEvent_challenge(3, GlobalInf.chanllenge_mode, 3);
        }
        if (iswin)
        {
            // A win ignores the time ratio, so rewards scale only by rank: base exp 200 with a
            // rank ratio of 0.5 gives 100.
            ratio = 1;
            int exp = (int)(challdata.exp * rankratio * ratio);
            int money = (int)(challdata.money * rankratio * ratio);
            int diamond = (int)(challdata.diamond * rankratio * ratio);
            // Each win reward is raised to at least 1 when the product truncates to 0 or less.
            if (exp <= 0)
                exp = 1;
            if (money <= 0)
                money = 1;
            if (diamond <= 0)
                diamond = 1;
            explabel.text = "" + exp;
            moneylabel.text = "" + money;
            diamondlabel.text = "" + diamond;
            // The stored total is read before add_exp further down, so the bar starts from the old
            // total and counts up to the new one.
            curexp = GamePlayerprefs.instance.allexp;
            endexp = (int)curexp + exp;
            rateexp = exp / 2f;
            expshow((int)curexp);
            exprunflag = true;
            // A dropid of -1 means no drop. Random.Range with integer bounds returns 1 to 100, so
            // gailv works as a percentage: with gailv 30, rolls 1 to 30 award the piece.
            if (challdata.dropitem.dropid != -1)
            {
                if (Random.Range(1, 101) <= challdata.dropitem.gailv)
                {
                    GamePlayerprefs.instance.readpiece();
                    PieceData tempdata = DataController.instance.Getpiece(challdata.dropitem.dropid);
                    pieceitem.enable(tempdata, 1);
                    GamePlayerprefs.instance.addpiece(tempdata.id, 1);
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
            GamePlayerprefs.instance.add_exp(exp);
            GamePlayerprefs.instance.add_money(money);
            GamePlayerprefs.instance.add_diamond(diamond);

            // The granted amounts are also handed to AdVedioCallBack through its mission fields.
            AdVedioCallBack.Instance.mission_exp = exp;
            AdVedioCallBack.Instance.mission_coins = money;
            AdVedioCallBack.Instance.mission_diamonds = diamond;
        }
        else
        {
            // A loss scales the loss rewards by both rank and time: falseexp 50, rank ratio 0.5
            // and TimeCal 150 give ratio 0.5 and 50 × 0.5 × 0.5 = 12.5, truncated to 12; results
            // of 0 or less become 1.
            int trueExp = (int)(challdata.falseexp * rankratio * ratio);
            int trueMoney = (int)(challdata.falsemoney * rankratio * ratio);
            if (trueExp <= 0)
                trueExp = 1;
            if (trueMoney <= 0)
                trueMoney = 1;
            curexp = GamePlayerprefs.instance.allexp;
            endexp = (int)curexp + trueExp;
            rateexp = trueExp / 2f;
            expshow((int)curexp);
            exprunflag = true;
            explabel.text = "" + trueExp;
            moneylabel.text = "" + trueMoney;
            // A loss grants no diamonds and no piece, so both displays are hidden.
            NGUITools.SetActive(diamondobj, false);
            NGUITools.SetActive(pieceobj, false);
            GamePlayerprefs.instance.add_exp(trueExp);
            GamePlayerprefs.instance.add_money(trueMoney);

            AdVedioCallBack.Instance.mission_exp = trueExp;
            AdVedioCallBack.Instance.mission_coins = trueMoney;
        }
    }

    /// <summary>
    /// Same shrinking-bound bubble sort as in the pause panel, but keyed on building kills first,
    /// then plane kills, then fewer deaths; a swap happens only when the right-hand entry ranks
    /// strictly higher.
    /// </summary>
    public void sortinfo()
    {
        int bound = enemyfightinfo.Count - 1;

        while (bound > 0)
        {
            int t = 0;
            for (int i = 0; i < bound; i++)
            {
                if (enemyfightinfo[i].selfinfo.killnum_build < enemyfightinfo[i + 1].selfinfo.killnum_build)
                {
                    t = i;
                    planefightinfo temp = enemyfightinfo[i];
                    enemyfightinfo[i] = enemyfightinfo[i + 1];
                    enemyfightinfo[i + 1] = temp;
                }
                else if (enemyfightinfo[i].selfinfo.killnum_build == enemyfightinfo[i + 1].selfinfo.killnum_build)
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
            }
            bound = t;
        }
        bound = frifightinfo.Count - 1;
        while (bound > 0)
        {
            int t = 0;
            for (int i = 0; i < bound; i++)
            {
                if (frifightinfo[i].selfinfo.killnum_build < frifightinfo[i + 1].selfinfo.killnum_build)
                {
                    t = i;
                    planefightinfo temp = frifightinfo[i];
                    frifightinfo[i] = frifightinfo[i + 1];
                    frifightinfo[i + 1] = temp;
                }
                else if (frifightinfo[i].selfinfo.killnum_build == frifightinfo[i + 1].selfinfo.killnum_build)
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
            }
            bound = t;
        }

    }

    public void OnClickmainBtn(GameObject btn)
    {
        // Time scale is reset and scene index 1 is loaded, with the menu told to open on its main
        // view.
        Platform.HideFeatureView();
        MenuUIController.beginshow = BeginShow.main;
        Time.timeScale = 1;
        Application.LoadLevel(1);
        MidLoading.loadlevel = 0;
    }
    public void expshow(int expnum)
    {
        // GetExp turns a total experience value into a level, progress within that level, the
        // level's cap and the current and next rank names.
        expdata edata = GamePlayerprefs.instance.GetExp(expnum);
        // Level 19 or above is treated as the top rank: the bar is full, the text is cleared and
        // the next-rank icon is hidden.
        if (edata.level >= 19)
        {
            expslider.value = 1;
            exp_label.text = string.Empty;
            currankflag.spriteName = "19." + edata.name;
            nextrankflag.enabled = false;
            currankflag.SetDimensions(56, 48);
            nextrankflag.SetDimensions(56, 48);
        }
        else
        {
            expslider.value = (float)edata.curexp / (float)edata.maxexp;
            exp_label.text = "" + (edata.curexp) + "/" + (edata.maxexp);
            currankflag.spriteName = "" + edata.level + "." + edata.name;
            nextrankflag.spriteName = "" + (edata.level + 1) + "." + edata.nextname;
            // Levels 15 and up use the larger 56×48 icons and levels below 14 the 40×44 ones; at
            // level 14 the current icon is small but the next one, level 15, is large.
            if (edata.level >= 15)
            {
                currankflag.SetDimensions(56, 48);
                nextrankflag.SetDimensions(56, 48);
            }
            else if (edata.level < 14)
            {
                currankflag.SetDimensions(40, 44);
                nextrankflag.SetDimensions(40, 44);
            }
            if (edata.level == 14)
            {
                currankflag.SetDimensions(40, 44);
                nextrankflag.SetDimensions(56, 48);
            }
        }
        // Every bar update, including the first call from rewardShow with the starting total,
        // reports its level to showrankeui.
        showrankeui(edata.level);
    }
    public void showrankeui(int level)
    {
        if (poprankui)
            return;
        // The first reported level becomes the baseline, and the rank panel opens only when a
        // later call reports exactly one level above it.
        if (!temp_first)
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

    public void enable()
    {
        if (pauseobj == null)
        {
            pauseobj = this.gameObject;
        }
        // Unlike the pause panel, this panel is activated before its contents are filled.
        NGUITools.SetActive(pauseobj, true);
        init_ui_info();
        colliderwi.alpha = 1;
        // Invoke calls showad by its string name, so renaming showad stops it from running; until
        // then colliderwi stays fully opaque for half a second.
        Invoke("showad", 0.5f);

        AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.GETREWARD);
    }
    public void showad()
    {
        // colliderwi goes transparent again at the moment the feature and small full-screen views
        // are shown.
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
