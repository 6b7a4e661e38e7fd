/*
 * Offers a revive when the player's run ends, either by paying 5 diamonds or by watching a video
 * ad. While the panel is open, time is frozen, and every revive or decline path goes through
 * disable, which restores the game UI and sets timeScale back to 1.
 */
using UnityEngine;

public class ReliveUI : MonoBehaviour {
    GameObject optionobj;

    public UIEventListener yesbtn;
    public UIEventListener nobtn;

    /// <summary>
    /// Guards the decline button so gameover_relive runs once per showing.
    /// </summary>
    bool isshow = false;
    public UILabel ownlabel;
    public UIWidget hintwi;

    void Start()
    {
        yesbtn.onClick = OnClickyesBtn;
        nobtn.onClick = OnClicknoBtn;
    }
    public void OnClickyesBtn(GameObject btn)
    {
        // The revive happens only if the 5-diamond charge succeeds; otherwise the hint shows and
        // the panel stays open.
        if (GamePlayerprefs.instance.DecDiamond(5))
        {
            plane_smothfollow.instance.Reset_posrot();
            disable();
            Platform.HideFeatureView();
            Platform.flurryEvent_level(GlobalInf.CurrentLevel, 10);
        }
        else
        {
            hintwi.alpha = 1;
        }
    }
    public void enable() {
        if (optionobj == null)
        {
            optionobj = this.gameObject;
        }
        NGUITools.SetActive(optionobj,true);
        isshow = true;
        Time.timeScale = 0;
        ownlabel.text = "You own " + GamePlayerprefs.instance.alldiamond;
        // Resets the hint that a failed diamond payment made visible.
        hintwi.alpha = 0;
        Platform.ShowFeatureView();
        AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.RELIVE);
    }

    public void OnClicknoBtn(GameObject btn) {
        if (!isshow)
            return;
        isshow = false;
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        TasksController.instance.gameover_relive();
        plane_smothfollow.instance.target = null;
        disable();
    }

    public void disable() {

        Adunion4Unity.Instance.HiddenVideoIcon();

        // Cached here too because disable can run before enable has set it.
        if (optionobj == null)
        {
            optionobj = this.gameObject;
        }
        NGUITools.SetActive(optionobj, false);
        gamebackctl.instance.BackGameUIstate();
        Time.timeScale = 1;
    }


    public void VideoReward_Relive()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        AdVedioCallBack.Instance.canRelive = false;
        plane_smothfollow.instance.Reset_posrot();
        disable();
    }

    void Update()
    {
        // Polled every frame: a click on the "relive_icon" video icon starts the ad and registers
        // VideoReward_Relive as its reward callback.
        if (Adunion4Unity.Instance.ClickVideoByName("relive_icon"))
        {
            Adunion4Unity.Instance.ShowVideoAd("21");
            AdVedioCallBack.Instance.SetCallback(VideoReward_Relive);
        }
    }
}
