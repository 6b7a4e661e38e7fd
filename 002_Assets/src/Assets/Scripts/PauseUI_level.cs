/*
 * Shows the in-level pause panel: it titles the level, lists the three star tasks and routes the
 * continue, main-menu and settings buttons. Button handlers are wired in Start, and enable fills
 * the panel's text before making it visible. disable hides the panel and cancels the pause ad, and
 * the settings button relies on it to hand off to the options screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseUI_level : MonoBehaviour
{
    GameObject pauseobj;

    public UIEventListener continuebtn;
    public UIEventListener mainbtn;
    public UIEventListener settingbtn;

    /// <summary>
    /// One label per star task; starinfo writes indexes 0 to 2, so the list needs at least three
    /// entries.
    /// </summary>
    public List<UILabel> taskstarlabel;

    /// <summary>
    /// Set after the first fill of the task labels, so later calls to starinfo return at once and
    /// keep that text.
    /// </summary>
    bool starflag;
    public UILabel titlename;

    void Start()
    {
        continuebtn.onClick = ClickContinueBtn;
        mainbtn.onClick = ClickMainBtn;
        settingbtn.onClick = setBtn;
    }
    public void init_ui_info()
    {
        int curlevelnum = TasksController.instance.curlevelnum;
        // Splits the level index into groups of six, both parts starting at 1; for example,
        // curlevelnum 13 gives "Level 3-2".
        titlename.text = "Level " + (curlevelnum / 6 + 1) + "-" + (curlevelnum % 6 + 1);
        starinfo();
    }
    public void starinfo()
    {
        if (starflag)
        {
            return;
        }
        LevelStar temp = new LevelStar();
        // Reads the first three entries of StarList; a type or sub-type not matched below leaves
        // only the "n. " prefix on that label.
        for (int i = 0; i < 3; i++)
        {
            temp = TasksController.instance.StarList[i];
            taskstarlabel[i].text = (i + 1) + ". ";
            switch (temp.type)
            {
                case 1:
                    taskstarlabel[i].text += "complete the level";
                    break;
                case 2:
                    taskstarlabel[i].text += "at least " + temp.sontype + "% HP";
                    break;
                case 3:
                    switch (temp.sontype)
                    {
                        case 0:
                            taskstarlabel[i].text += "kill all enemy";
                            break;
                        case 1:
                            taskstarlabel[i].text += "shoot down all the fighters";
                            break;
                        case 2:
                            taskstarlabel[i].text += "destroy all buildings";
                            break;
                        case 3:
                            taskstarlabel[i].text += "destroy all warships";
                            break;
                    }
                    break;
                case 4:
                    switch (temp.sontype)
                    {
                        case 0:
                            taskstarlabel[i].text += "protect all friendly units";
                            break;
                        case 1:
                            taskstarlabel[i].text += "protect all friendly fighters";
                            break;
                        case 2:
                            taskstarlabel[i].text += "protect all friendly buildings";
                            break;
                        case 3:
                            taskstarlabel[i].text += "protect all friendly warships";
                            break;
                    }
                    break;
                case 5:
                    // Integer division, so sontype is treated as seconds and rounded down; for
                    // example, 150 shows "2 min".
                    taskstarlabel[i].text += "finish the level in " + temp.sontype / 60 + " min";
                    break;
                case 6:
                    taskstarlabel[i].text += "latent task success";
                    break;
                case 7:
                    taskstarlabel[i].text += "success the speed competition";
                    break;
                default:
                    break;
            }
        }
        starflag = true;
    }
    public void enable()
    {
        AdVedioCallBack.Instance.ShowDelayFullScreen("11"); //暂停全屏广告

        // Cached on first use because disable hides this same object.
        if (pauseobj == null)
        {
            pauseobj = this.gameObject;
        }
        // The text is filled before the panel is activated, so it is never shown blank.
        init_ui_info();
        NGUITools.SetActive(pauseobj, true);
    }
    public void ClickContinueBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        GameUIController.instance.disable_pauseui_level();
    }
    public void ClickMainBtn(GameObject btn)
    {
        Platform.HideFeatureView();
        MenuUIController.beginshow = BeginShow.main;
        // timeScale is global and survives the scene load, so it is set back to 1 before scene 1
        // loads.
        Time.timeScale = 1;
        Application.LoadLevel(1);
        MidLoading.loadlevel = 0;
    }
    public void setBtn(GameObject btn)
    {
        MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
        // Hides the pause panel first so the options screen opens on its own.
        disable();
        GameUIController.instance.enable_optionui();
    }
    public void disable()
    {
        AdVedioCallBack.Instance.CancelPauseAd();
        NGUITools.SetActive(pauseobj, false);
    }

}
