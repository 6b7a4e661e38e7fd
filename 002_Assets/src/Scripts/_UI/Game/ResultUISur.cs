/*
 * Shows the survival challenge result panel and grants its rewards. enable activates the panel and
 * calls initinfo, which fills the wave labels, runs rewardShow and records achievements.
 * rewardShow reads the finished wave's row from the current mode's SurData, credits exp, money and
 * gems, may grant a piece, and starts an exp animation. Update advances that animation each frame
 * through expshow, which redraws the rank bar and may open the rank panel once.
 */
using System;
using UnityEngine;

public class ResultUISur : MonoBehaviour
{
    private GameObject pauseobj;
    public UIEventListener mainbtn;
    public UILabel wavelabel;
    public UILabel bestlabel;

    public UISlider expslider;
    public UISprite currankflag;
    public UISprite nextrankflag;
    public UILabel exp_label;
    /// <summary>
    /// curexp is the animated exp value, endexp its target and rateexp its gain per second; Update
    /// animates only while exprunflag is set.
    /// </summary>
    private float curexp;
    private float rateexp;
    private int endexp;
    private bool exprunflag = false;

    public SurData cursurdata;
    public UILabel explabel;
    public UILabel moneylabel;
    public GameObject[] rewardobj;

    public GameObject diamondobj;
    public UILabel diamondlabel;

    public GameObject pieceobj;
    public Piece_item pieceitem;

    public UIWidget colliderwi;

    /// <summary>
    /// Index into the SurData per-wave lists: curwave clamped so a negative wave becomes 0.
    /// </summary>
    private int finishwave;
    /// <summary>
    /// poprankui keeps the rank panel to one opening; firstlevel holds the first level expshow
    /// reports, captured when temp_first is first set.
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
        if (exprunflag == true)
        {
            // rateexp is half the gained exp, so the bar fills in about two seconds: a gain of 200
            // gives 100 per second.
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

    public void initinfo()
    {
        if (TasksController.instance.curwave < 0)
        {
            finishwave = 0;
        }
        else
        {
            finishwave = TasksController.instance.curwave;
        }

        // The labels use curwave + 1 unclamped, so a curwave of -1 shows 0.
        wavelabel.text = "" + (TasksController.instance.curwave + 1);
        // The best wave is computed here because setsurbestwave runs only later, in rewardShow.
        bestlabel.text = "" + Mathf.Max(TasksController.instance.curwave + 1, GamePlayerprefs.instance.readsurbestwave(GlobalInf.chanllenge_mode));

        if (finishwave > 3)
        {
            MonoInstance<AudioController>.instance.play(AudioType.UI_gameover_suc, 0f); //胜利音效
        }

        rewardShow();
        saveAchi();
    }

    public void saveAchi()
    {
        GamePlayerprefs.instance.readachievement();
        GamePlayerprefs.instance.readdailytask();
        GamePlayerprefs.instance.savefightinfo();
        // Adds 1 to achievement item 10, then stores the reached wave under 11, 12 or 13 for modes
        // 0 to 2; other modes store nothing.
        GamePlayerprefs.instance.additemachi(10, 1);
        switch (GlobalInf.chanllenge_mode)
        {
            case 0:
                GamePlayerprefs.instance.saveitemachi(11, TasksController.instance.curwave + 1);
                break;
            case 1:
                GamePlayerprefs.instance.saveitemachi(12, TasksController.instance.curwave + 1);
                break;
            case 2:
                GamePlayerprefs.instance.saveitemachi(13, TasksController.instance.curwave + 1);
                break;
        }
        GamePlayerprefs.instance.savedailytask(2, 1);
    }

    public void rewardShow()
    {
        // The mission values are zeroed before crediting and set again at the end of this method.
        AdVedioCallBack.Instance.mission_coins = 0;
        AdVedioCallBack.Instance.mission_diamonds = 0;
        AdVedioCallBack.Instance.mission_exp = 0;


        cursurdata = DataController.instance.surdata[GlobalInf.chanllenge_mode];

        // Time bucket for the event: a TimeCal of 250 gives 50, which is under 60 and so bucket 1;
        // under 180 gives 2; otherwise 3.
        float temp_time = 300 - TasksController.instance.survivalchanllenge.TimeCal;
        if (temp_time < 60f)
        {
            Platform.flurryEvent_challenge(1, GlobalInf.chanllenge_mode, 1);
        }
        else if (temp_time < 180f)
        {
            Platform.flurryEvent_challenge(1, GlobalInf.chanllenge_mode, 2);
        }
        else
        {
            Platform.flurryEvent_challenge(1, GlobalInf.chanllenge_mode, 3);
        }

        // Read before add_exp below, so the bar starts from the total before this reward: 1000
        // plus a gain of 200 animates to 1200.
        curexp = GamePlayerprefs.instance.allexp;
        endexp = (int)curexp + cursurdata.explist[finishwave];
        rateexp = cursurdata.explist[finishwave] / 2f;
        expshow((int)curexp);
        exprunflag = true;

        // Raises the gem reward to at least 1 in the shared SurData row itself, not in a copy.
        if (cursurdata.gemlist[finishwave] <= 0)
        {
            cursurdata.gemlist[finishwave] = 1;
        }

        explabel.text = "" + cursurdata.explist[finishwave];
        moneylabel.text = "" + cursurdata.moneylist[finishwave];
        diamondlabel.text = "" + cursurdata.gemlist[finishwave];

        if (cursurdata.piecelist[finishwave] != -1)
        {
            // Range(1, 101) returns 1 to 100, so gailvlist is a percent chance: 30 succeeds on 30
            // of 100 rolls.
            if (UnityEngine.Random.Range(1, 101) <= cursurdata.gailvlist[finishwave])
            {
                GamePlayerprefs.instance.readpiece();
                PieceData piecedata = DataController.instance.Getpiece(cursurdata.piecelist[finishwave]);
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

        GamePlayerprefs.instance.add_exp(cursurdata.explist[finishwave]);
        GamePlayerprefs.instance.add_money(cursurdata.moneylist[finishwave]);
        GamePlayerprefs.instance.add_diamond(cursurdata.gemlist[finishwave]);

        GamePlayerprefs.instance.setsurbestwave(GlobalInf.chanllenge_mode, TasksController.instance.curwave + 1);

        //flurry event
        Platform.flurryEvent_sur(TasksController.instance.curwave + 1);

        AdVedioCallBack.Instance.mission_exp = cursurdata.explist[finishwave];
        AdVedioCallBack.Instance.mission_coins = cursurdata.moneylist[finishwave];
        AdVedioCallBack.Instance.mission_diamonds = cursurdata.gemlist[finishwave];
    }

    /// <summary>
    /// Runs on every animation frame, so the rank check below runs each frame too.
    /// </summary>
    public void expshow(int expnum)
    {
        expdata expnums = GamePlayerprefs.instance.GetExp(expnum);
        // At level 19 or above the bar is full, the text is empty and the next rank flag is
        // hidden.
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
            // Levels 15 and up use 56x48 for both flags, levels under 14 use 40x44, and level 14
            // mixes the two sizes.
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
    public void showrankeui(int level)
    {
        if (poprankui == true)
        {
            return;
        }
        // The first call, from rewardShow, fixes the starting level; the rank panel opens when a
        // later level equals it plus one.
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

    public void OnClickmainBtn(GameObject btn)
    {
        Platform.HideFeatureView();
        MenuUIController.beginshow = BeginShow.main;
        // Restores normal time before loading scene 1 and asks the menu to open on its main view.
        Time.timeScale = 1;
        Application.LoadLevel(1);
        MidLoading.loadlevel = 0;
    }

    public void enable()
    {
        // The panel object is set on the first enable, and disable uses it too.
        if (pauseobj == null)
        {
            pauseobj = this.gameObject;
        }
        NGUITools.SetActive(pauseobj, true);
        initinfo();
        // The widget is shown at full alpha until showad hides it half a second later.
        colliderwi.alpha = 1;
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
    /// Hides the video icon and deactivates the panel.
    /// </summary>
    public void disable()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        NGUITools.SetActive(pauseobj, false);
    }
}
