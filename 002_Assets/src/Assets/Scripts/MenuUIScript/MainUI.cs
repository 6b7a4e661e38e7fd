/*
 * Drives the main menu screen. It lets the player cycle through unlocked planes with arrow buttons
 * and a row of dots, shows the rank badge and star rating, and runs a countdown for a two-stage
 * sale offer whose stage is stored in MenuPlayerprefs.saleid. enable() shows the object and calls
 * init_ui_info() to fill everything in. Each button that leaves for another screen calls
 * disable(), which saves the selected plane and copies it into GlobalInf before MenuUIController
 * opens the target screen. Update() runs a one-second click lock for the arrows and ticks the
 * shared static caltime countdown.
 */
using System.Collections.Generic;
using UnityEngine;

public class MainUI : MonoBehaviour
{
    /// <summary>
    /// Assigned from this.gameObject on the first enable(); disable() uses it, so enable() is
    /// expected to have run first.
    /// </summary>
    private GameObject uiobj;
    public UIEventListener rewardbtn;
    public UIEventListener storebtn;
    public UIEventListener battlebtn;
    public UIEventListener challengebtn;
    public UIEventListener moregamebtn;
    public UIEventListener lastbtn;
    public UIEventListener nextbtn;
    public UIEventListener salebtn;
    public UIEventListener dailybtn;
    public UIEventListener settingbtn;
    public UIEventListener boxbtn;

    public GameObject saleobj;
    public UILabel saletimelabel;
    public UISprite lastsp;
    public UISprite nextsp;
    /// <summary>
    /// 60*60*48 = 172800 seconds, the 48-hour length of each sale window.
    /// </summary>
    private int saletime = 60 * 60 * 48;

    //飞机的选择
    private int CurPlane;
    /// <summary>
    /// Position of CurPlane inside Planelist; the same index picks the dot in points that holds
    /// selectpoint.
    /// </summary>
    private int CurIndex;
    public List<int> Planelist;
    public UISprite[] points;
    public Transform selectpoint;
    public UILabel planelevellabel;
    public UILabel planenamelabel;
    //分配等级界面
    public UISprite currankflag;
    public UILabel currankname;
    public UIEventListener junxianbtn;
    public UISprite[] forstars;

    //界面动画
    public TweenPosition downlineanima;
    public TweenAlpha midareaanima;
    public Transform downlinetra;
    public UIWidget midareawi;

    public UISprite moregamehint;
    public UISprite rewardhint;
    public UISprite challengehint;
    public UISprite dailyhint;
    public UISprite storehint;
    //时间显示
    private bool showsaletime;
    private long sale_sarttime;
    private long curtime;
    private int intersec;
    /// <summary>
    /// Remaining sale seconds. show_saleui() sets it from the stored start time, Update()
    /// decrements it, and saletimelabel displays it.
    /// </summary>
    public static int caltime;
    private float temptime;
    /// <summary>
    /// Result of challengeui.Gethintinfo(), where -1 means no hint. It is passed on to
    /// enable_challengeui().
    /// </summary>
    private int chahintid;
    private expdata curexpdata;
    /// <summary>
    /// Makes the entry animation play only on the first visit made while menufirst is not 1.
    /// </summary>
    private bool isfirstshow = true;
    //点击
    private float clicktime;
    /// <summary>
    /// While set, the last/next handlers ignore clicks; Update() clears it after one second.
    /// </summary>
    private bool clickflag;

    void Start()
    {
        // Handlers assigned with = replace whatever the listener already had, while the store and
        // battle handlers use += and add to it.
        this.rewardbtn.onClick = OnClickrewardBtn;
        this.storebtn.onClick += OnClickstoreBtn;
        this.battlebtn.onClick += OnClickbattleBtn;
        this.challengebtn.onClick = OnClickchallengeBtn;
        this.lastbtn.onClick = OnClicklastBtn;
        this.nextbtn.onClick = OnClicknextBtn;
        this.junxianbtn.onClick = OnClickjunxianBtn;
        this.moregamebtn.onClick = OnClickmoregameBtn;
        this.salebtn.onClick = OnClicksaleBtn;
        this.dailybtn.onClick = OnClickdailyBtn;
        this.settingbtn.onClick = OnClicksetBtn;
        this.boxbtn.onClick = OnClickboxbtn;
    }

    // Update is called once per frame
    void Update()
    {
        //点击
        if (clickflag)
        {
            // Accumulates frame time until one second passes, then releases the arrow lock.
            clicktime += Time.deltaTime;
            if (clicktime >= 1f)
            {
                clickflag = false;
                clicktime = 0f;
            }
        }

        if (showsaletime)
        {
            temptime += Time.deltaTime;
            if (temptime >= 1f)
            {
                // Resetting to 0 instead of subtracting 1 drops the overshoot, so caltime goes
                // down by exactly one per tick, never by two.
                temptime = 0f;
                caltime--;
                this.saletimelabel.text = MyMath.longtimeset(caltime);
                if (caltime <= 0)
                {
                    // This expiry branch repeats the expiry logic of show_saleui(). Stage 0 moves
                    // to stage 2 and restarts the 48-hour timer if curgamelevel is at least 17;
                    // otherwise it moves to stage 1 and hides the offer. Any other stage moves to
                    // 3 and hides it.
                    if (MenuPlayerprefs.instance.saleid == 0)
                    {
                        if (MenuPlayerprefs.instance.curgamelevel >= 17)
                        {
                            MenuPlayerprefs.instance.save_sale(2);
                            NGUITools.SetActive(saleobj, true);
                            showsaletime = true;
                            caltime = saletime;
                        }
                        else
                        {
                            MenuPlayerprefs.instance.save_sale(1);
                            showsaletime = false;
                            NGUITools.SetActive(saleobj, false);
                        }
                    }
                    else
                    {
                        MenuPlayerprefs.instance.save_sale(3);
                        showsaletime = false;
                        NGUITools.SetActive(saleobj, false);
                    }
                }
            }
        }
    }

    #region UI
    /// <summary>
    /// Order matters here. personinfo_show() fills curexpdata, which showhint() reads 0.3 s later,
    /// and readstartplane() loads StartPlane before changePlane() reads it.
    /// </summary>
    public void init_ui_info()//进到界面调用
    {
        personinfo_show();
        MenuPlayerprefs.instance.readStoreData();
        MenuPlayerprefs.instance.readstartplane();
        changePlane();
        Invoke("showhint", 0.3f);
        // When menufirst is 1, the layout snaps into place without animation and the guide UI is
        // shown.
        if (MenuPlayerprefs.instance.menufirst == 1)
        {
            isfirstshow = false;
            setfixedpos();
            MenuUIController.instance.enable_guideui(true);
        }
        else
        {
            if (isfirstshow)
            {
                Invoke("showAnima", 0.6f);
                isfirstshow = false;
            }
        }
        show_saleui();
    }

    public void changePlane()
    {
        CurPlane = MenuPlayerprefs.instance.StartPlane;
        Planelist = new List<int>();
        // The empty list created above is discarded; Planelist holds whatever GetUnlockPlane()
        // returns.
        Planelist = MenuPlayerprefs.instance.GetUnlockPlane();
        int ww = 0;
        //布置小点
        if (Planelist.Count % 2 == 0)
        {
            ww = (-12 - 24 * ((Planelist.Count - 1) / 2));
        }
        else
        {
            ww = -24 * (Planelist.Count / 2);
        }
        for (int i = 0; i < points.Length; i++)
        {
            if (i < Planelist.Count)
            {
                points[i].transform.localPosition = new Vector3(ww + 24 * i, 40f, 0f);
                points[i].enabled = true;
                // The dot that matches the stored start plane gets the selection marker, and
                // CurIndex is synced to it.
                if (CurPlane == Planelist[i])
                {
                    selectpoint.parent = points[i].transform;
                    selectpoint.localPosition = Vector3.zero;
                    CurIndex = i;
                }
            }
            else
            {
                points[i].enabled = false;
            }
        }
        // The arrows appear only when there is more than one plane to switch between; the click
        // handlers also return when the count is 1.
        if (Planelist.Count > 1)
        {
            lastsp.enabled = true;
            nextsp.enabled = true;
        }
        else
        {
            lastsp.enabled = false;
            nextsp.enabled = false;
        }
        showplane();
    }

    public void show_saleui()
    {
        if (MenuPlayerprefs.instance.saleid == 0 || MenuPlayerprefs.instance.saleid == 2)
        {
            // The stored start time is parsed as DateTime ticks and compared with
            // DateTime.Now.Ticks below.
            sale_sarttime = long.Parse(MenuPlayerprefs.instance.SaleStartTime);
            if (sale_sarttime == 1)
            {
                MenuPlayerprefs.instance.save_sale(0);
            }
            curtime = System.DateTime.Now.Ticks;
            // A tick is 100 ns, so dividing by 10,000,000 gives seconds. If 10 hours have passed,
            // intersec is 36000 and caltime is 172800 - 36000 = 136800. A negative gap, where the
            // clock is earlier than the start, counts as 0.
            intersec = (int)((curtime - sale_sarttime) / 10000000L);
            if (intersec < 0)
            {
                intersec = 0;
            }
            caltime = saletime - intersec;
            if (caltime > 0)
            {
                NGUITools.SetActive(saleobj, true);
                showsaletime = true;
            }
            else
            {
                if (MenuPlayerprefs.instance.saleid == 0)
                {
                    if (MenuPlayerprefs.instance.curgamelevel >= 17)
                    {
                        MenuPlayerprefs.instance.save_sale(2);
                        NGUITools.SetActive(saleobj, true);
                        showsaletime = true;
                        caltime = saletime;
                    }
                    else
                    {
                        MenuPlayerprefs.instance.save_sale(1);
                        showsaletime = false;
                        NGUITools.SetActive(saleobj, false);
                    }
                }
                else
                {
                    MenuPlayerprefs.instance.save_sale(3);
                    showsaletime = false;
                    NGUITools.SetActive(saleobj, false);
                }
            }
        }
        else if (MenuPlayerprefs.instance.saleid == 1)
        {
            if (MenuPlayerprefs.instance.curgamelevel >= 17)
            {
                MenuPlayerprefs.instance.save_sale(2);
                NGUITools.SetActive(saleobj, true);
                showsaletime = true;
                caltime = saletime;
            }
            else
            {
                showsaletime = false;
                NGUITools.SetActive(saleobj, false);
            }
        }
        else
        {
            showsaletime = false;
            NGUITools.SetActive(saleobj, false);
        }
    }

    public void showplane()
    {
        // PlaneData is indexed by plane id, the values stored in Planelist, not by CurIndex.
        planelevellabel.text = "" + MenuDataController.instance.PlaneData[CurPlane].level;
        planenamelabel.text = MenuDataController.instance.PlaneData[CurPlane].name;
        // The 3D preview is updated only when a ShowController instance exists; the labels and
        // stars update either way.
        if (ShowController.instance != null)
        {
            ShowController.instance.showplane(CurPlane);
        }
        show_star();
    }

    public void show_star()
    {
        //显示星级
        int all = (int)(MenuDataController.instance.PlaneData[CurPlane].star * 10);
        int full = all / 10;
        bool ishalf = (all % 10 == 0) ? false : true;
        for (int i = 0; i < forstars.Length; i++)
        {
            if (i < full)
            {
                forstars[i].spriteName = "JS_xing2";
                forstars[i].enabled = true;
            }
            else if (i == full && ishalf)
            {
                forstars[i].spriteName = "JS_banXing";
                forstars[i].enabled = true;
            }
            else
            {
                forstars[i].enabled = false;
            }
        }
    }

    /// <summary>
    /// The animated entry, invoked 0.6 s after init_ui_info(); setfixedpos() below puts the same
    /// elements straight into their final state.
    /// </summary>
    public void showAnima()
    {
        MenuUIController.instance.uplineui.parentanimaPF();
        midareaanima.PlayForward();
        downlineanima.PlayForward();
    }

    public void setfixedpos()
    {
        MenuUIController.instance.uplineui.setfixedpos();
        midareawi.alpha = 1f;
        downlinetra.localPosition = Vector3.zero;
    }

    public void showhint()
    {
        // showhint runs through Invoke, so it does nothing if the player has already left the main
        // UI during the delay.
        if (MenuBackController.instance.curstate != MenuUIState.mainui)
            return;
        //显示更多游戏按钮提示
        if (MenuPlayerprefs.instance.firstshowgame == 0)
        {
            moregamehint.enabled = true;
        }
        //显示免费领取按钮提示
        if (MenuUIController.instance.rewardui.GetHintinfo())
        {
            rewardhint.enabled = true;
        }
        //显示挑战按钮提示
        chahintid = MenuUIController.instance.challengeui.Gethintinfo();
        if (chahintid != -1)
        {
            challengehint.enabled = true;
        }
        //每日大礼包
        if (Platform.GetBonusCount() != -1)
        {
            dailyhint.enabled = true;
        }
        else
        {
            dailyhint.enabled = false;
        }
        //显示配置提示
        if (MenuUIController.instance.garageui.show_hintflag(curexpdata.level))
        {
            storehint.enabled = true;
        }
        else
        {
            storehint.enabled = false;
        }
        // Opens the sale panel automatically once, outside the first-run flow. Passing null skips
        // the button sound, and set_popsaleflag() is then called.
        if (((MenuPlayerprefs.instance.popsaleflag == 1) && (MenuPlayerprefs.instance.menufirst == 0)))
        {
            OnClicksaleBtn(null);
            MenuPlayerprefs.instance.set_popsaleflag();
        }
    }
    public void dis_dailyhint()
    {
        dailyhint.enabled = false;
    }

    public void personinfo_show()
    {
        curexpdata = MenuPlayerprefs.instance.GetExp();
        // Levels of 19 and above are clamped to 19, both for the sprite name and in curexpdata
        // itself, which showhint() later reads. The sprite name is "level.name", and badges from
        // level 15 up use the larger 56x48 size.
        if (curexpdata.level >= 19)
        {
            curexpdata.level = 19;
            currankflag.spriteName = "19." + curexpdata.name;
            currankname.text = curexpdata.name;
            currankflag.SetDimensions(56, 48);
        }
        else
        {
            currankflag.spriteName = "" + curexpdata.level + "." + curexpdata.name;
            currankname.text = curexpdata.name;
            if (curexpdata.level >= 15)
            {
                currankflag.SetDimensions(56, 48);
            }
            else
            {
                currankflag.SetDimensions(40, 44);
            }
        }
    }
    #endregion

    #region BTNFUN
    public void OnClicklastBtn(GameObject btn)
    {
        if (clickflag)
            return;
        // With a single plane there is nothing to cycle, and the click lock is not set.
        if (Planelist.Count == 1)
            return;
        clickflag = true;
        AudioController.instance.play(AudioType.UI_BTN1, 0f);
        // Adding Count before the modulo keeps the index non-negative. From index 0 of 3, (0 - 1 +
        // 3) % 3 = 2 wraps to the last plane.
        CurIndex = (CurIndex - 1 + Planelist.Count) % Planelist.Count;
        CurPlane = Planelist[CurIndex];
        selectpoint.parent = points[CurIndex].transform;
        selectpoint.localPosition = Vector3.zero;
        showplane();
    }
    public void OnClicknextBtn(GameObject btn)
    {
        if (clickflag) return;
        if (Planelist.Count == 1) return;
        clickflag = true;
        AudioController.instance.play(AudioType.UI_BTN1, 0f);
        // From index 2 of 3, (2 + 1 + 3) % 3 = 0 wraps to the first plane. The extra + Count does
        // not change the result.
        CurIndex = (CurIndex + 1 + Planelist.Count) % Planelist.Count;
        CurPlane = Planelist[CurIndex];
        selectpoint.parent = points[CurIndex].transform;
        selectpoint.localPosition = Vector3.zero;
        showplane();
    }
    /// <summary>
    /// The reward screen opens in mode 1 here and in mode 0 from the box button. disable() runs
    /// first, so the plane choice is saved before leaving.
    /// </summary>
    public void OnClickrewardBtn(GameObject btn)
    {
        Debug.Log("+++ OnClickrewardBtn");
        Adunion4Unity.Instance.ShowFullScreenAd("22");
        AudioController.instance.play(AudioType.UI_BTN, 0f);
        if (rewardhint.enabled)
        {
            rewardhint.enabled = false;
        }
        disable();
        MenuUIController.instance.enable_rewardui(1);
    }
    public void OnClickjunxianBtn(GameObject btn)
    {
        Debug.Log("+++ OnClickjunxianBtn");
        AudioController.instance.play(AudioType.UI_BTN, 0f);
        MenuUIController.instance.enable_junxianui();
    }
    public void OnClickmoregameBtn(GameObject btn)
    {
        if (MenuPlayerprefs.instance.firstshowgame == 0)
        {
            MenuPlayerprefs.instance.Setfirstmoregame();
        }
        if (moregamehint.enabled)
        {
            moregamehint.enabled = false;
        }
        Platform.ShowMoreGames();
    }
    /// <summary>
    /// btn is null when showhint() opens the panel automatically. Stage 0 opens the first offer
    /// panel, stage 2 the second, and other stages do nothing.
    /// </summary>
    public void OnClicksaleBtn(GameObject btn)
    {
        if (btn != null)
        {
            AudioController.instance.play(AudioType.UI_BTN, 0f);
        }
        if (MenuPlayerprefs.instance.saleid == 0)
        {
            MenuUIController.instance.enable_saleui1();
        }
        else if (MenuPlayerprefs.instance.saleid == 2)
        {
            MenuUIController.instance.enable_saleui2();
        }
    }
    /// <summary>
    /// id 12 closes the first offer panel and, at level 17 or higher, restarts the sale button with
    /// a full 48-hour countdown. id 13 closes the second panel and hides the sale button.
    /// </summary>
    public void sale_buyok(int id)
    {
        if (id == 12)
        {
            MenuUIController.instance.saleui1.disable();
            if (MenuPlayerprefs.instance.curgamelevel >= 17)
            {
                NGUITools.SetActive(saleobj, true);
                showsaletime = true;
                caltime = saletime;
            }
            else
            {
                showsaletime = false;
                NGUITools.SetActive(saleobj, false);
            }
        }
        else if (id == 13)
        {
            MenuUIController.instance.saleui2.disable();
            showsaletime = false;
            NGUITools.SetActive(saleobj, false);
        }
    }
    public void OnClickdailyBtn(GameObject btn)
    {
        // The daily bonus opens when server time is positive or exactly -1. Zero or any other
        // negative value shows the network toast.
        if (Platform.GetServerTime() > 0
            || Platform.GetServerTime() == -1)
        {
            AudioController.instance.play(AudioType.UI_BTN, 0f);
            MenuUIController.instance.enable_dailybonusui();
        }
        else
        {
            Platform.ToastLong("Network failure, please check the network!");
        }
    }
    public void OnClickboxbtn(GameObject btn)
    {
        Debug.Log("+++ OnClickboxbtn");
        AudioController.instance.play(AudioType.UI_BTN, 0f);
        if (rewardhint.enabled)
        {
            rewardhint.enabled = false;
        }
        disable();
        MenuUIController.instance.enable_rewardui(0);
    }
    public void OnClicksetBtn(GameObject btn)
    {
        AudioController.instance.play(AudioType.UI_BTN, 0f);
        MenuUIController.instance.enable_optionui();
    }
    public void OnClickstoreBtn(GameObject btn)
    {
        Debug.Log("+++ OnClickstoreBtn");
        Adunion4Unity.Instance.ShowFullScreenAd("23");
        if (btn != null)
        {
            AudioController.instance.play(AudioType.UI_BTN, 0f);
        }
        disable();
        // The garage receives CurPlane, which disable() has just saved as the start plane.
        MenuUIController.instance.enable_garage(CurPlane);
    }
    public void OnClickbattleBtn(GameObject btn)
    {
        Debug.Log("+++ OnClickbattleBtn");
        AudioController.instance.play(AudioType.UI_BTN, 0f);
        disable();
        MenuUIController.instance.enable_battleui();
    }
    public void OnClickchallengeBtn(GameObject btn)
    {
        Debug.Log("+++ OnClickchallengeBtn");
        Adunion4Unity.Instance.ShowFullScreenAd("24");
        if (btn != null)
        {
            AudioController.instance.play(AudioType.UI_BTN, 0f);
        }
        disable();
        // Passes the hint id found by the last showhint() call.
        MenuUIController.instance.enable_challengeui(chahintid);
        if (challengehint.enabled)
        {
            challengehint.enabled = false;
        }
    }
    #endregion

    #region SPECIAL
    /// <summary>
    /// Shows the object before init_ui_info() so the Invoke calls made there run on an active
    /// object.
    /// </summary>
    public void enable()
    {
        Debug.Log("+++ MainUI.enable() : Void");
        AdVedioCallBack.Instance.ShowDelayFullScreen("10");
        if (uiobj == null)
        {
            uiobj = this.gameObject;
        }
        NGUITools.SetActive(uiobj, true);
        init_ui_info();
    }
    /// <summary>
    /// Every transition from this screen goes through here. It hides the menu, saves CurPlane as
    /// the start plane, and publishes it through SetGlobalPlaneInfo().
    /// </summary>
    public void disable()
    {
        NGUITools.SetActive(uiobj, false);
        MenuPlayerprefs.instance.savestartplane(CurPlane);
        SetGlobalPlaneInfo();
    }
    public void SetGlobalPlaneInfo()
    {
        // Copies the plane into GlobalInf.CurPlayerAtt and sets the matching weapon, so other
        // screens read the current selection.
        GlobalInf.CurPlayerAtt.planeindex = CurPlane;
        MenuDataController.instance.SetGlobalWeapon(CurPlane);
    }

    void OnEnable()
    {
        Debug.Log("+++ ==============MainUI.OnEnable");
    }
    #endregion
}
