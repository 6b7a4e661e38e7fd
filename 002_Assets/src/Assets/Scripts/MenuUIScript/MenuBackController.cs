/*
 * Handles backing out of the menu screens. The Escape key, or any caller of BackFun, looks at the
 * current screen state and asks MenuUIController to close that screen, and for some states to
 * reopen the screen behind it. The single instance holds curstate and a stack of earlier states in
 * prestate. ChangeMenuUIstate pushes onto that stack and BackMenuUIstate pops from it. HomeFun and
 * StroeGoFun call BackFun in a loop, so their loops end only once those close calls change
 * curstate.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuBackController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake to run; later copies leave it as it is.
    /// </summary>
    public static MenuBackController instance;
    public MenuUIState curstate;
    /// <summary>
    /// Stack of earlier states whose top is the last element. A state is never pushed twice in a
    /// row.
    /// </summary>
    public List<MenuUIState> prestate;
    // Use this for initialization
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            BackFun();
        }
    }

    public void BackFun()
    {
        // While GlobalInf.menuuifirst is true, every back request is ignored.
        if (GlobalInf.menuuifirst)
            return;
        switch (curstate)
        {
            case MenuUIState.mainui:
                // On the main screen, back opens the exit prompt instead of closing anything.
                MenuUIController.instance.enable_exitui();
                break;
            case MenuUIState.garageui:
                Debug.Log("+++++++++++++++++++++++ garageui back");
                MenuUIController.instance.disable_garage(true);
                MenuUIController.instance.show_planetime();
                MenuUIController.instance.enable_mainui();
                break;
            case MenuUIState.chargeui:
                MenuUIController.instance.disable_chargeui();
                break;
            case MenuUIState.challengeui:
                MenuUIController.instance.disable_challengeui();
                MenuUIController.instance.show_planetime();
                MenuUIController.instance.enable_mainui();
                break;
            case MenuUIState.battleui:
                MenuUIController.instance.disable_battleui();
                MenuUIController.instance.show_planetime();
                MenuUIController.instance.enable_mainui();
                break;
            case MenuUIState.levelui:
                MenuUIController.instance.disable_levelui();
                // The level screen backs out to the battle screen, not to the main screen.
                MenuUIController.instance.battleui.enable();
                break;
            case MenuUIState.startui:
                MenuUIController.instance.disable_startui();
                break;
            case MenuUIState.rewardui:
                MenuUIController.instance.disable_rewardui();
                MenuUIController.instance.show_planetime();
                MenuUIController.instance.enable_mainui();
                break;
            case MenuUIState.upgradeui:
                MenuUIController.instance.disable_upgradeui();
                // Upgrade backs out to the garage, reopened with argument 0.
                MenuUIController.instance.enable_garage(0);
                break;
            case MenuUIState.confirm_buyplane:
                MenuUIController.instance.garageui.confirmClose();
                break;
            case MenuUIState.confirm_unlocklevel:
                MenuUIController.instance.battleui.confirmClose();
                break;
            case MenuUIState.showplaneui:
                MenuUIController.instance.garageui.backshowarea(null);
                break;
            case MenuUIState.showpieceui:
                MenuUIController.instance.disable_pieceui();
                break;
            case MenuUIState.showjunxian:
                MenuUIController.instance.disable_junxianui();
                break;
            case MenuUIState.getpiece:
                MenuUIController.instance.disable_getpieceui();
                break;
            case MenuUIState.challinfo:
                MenuUIController.instance.disable_challinfoui();
                break;
            case MenuUIState.exitui:
                // While the exit prompt is up, a platform full-screen overlay is hidden first if
                // one is showing. The prompt itself closes only when no overlay is showing.
                if (Platform.IsFullScreenSmallShowing())
                {
                    Platform.HideFullScreenSmall();
                }
                else
                {
                MenuUIController.instance.disable_exitui();
                }
                break;
            case MenuUIState.bonusui:
                MenuUIController.instance.disable_dailybonusui();
                break;
            case MenuUIState.optionui:
                MenuUIController.instance.disable_optionui();
                break;
            case MenuUIState.creditsui:
                MenuUIController.instance.disable_creditsui();
                break;
            case MenuUIState.sale1:
                MenuUIController.instance.disable_saleui1();
                break;
            case MenuUIState.sale2:
                MenuUIController.instance.disable_saleui2();
                break;
            case MenuUIState.boxinfo:
                MenuUIController.instance.disable_boxinfoui();
                break;
            case MenuUIState.hitinfoui:
                MenuUIController.instance.hitinfoui.disable();
                break;
            case MenuUIState.openboxui:
                MenuUIController.instance.rewardui.boxui.openboxui.disable();
                break;
        }
    }
    public void HomeFun()
    {
        // The click sound plays only when there is something to back out of.
        if (curstate != MenuUIState.mainui)
        {
            AudioController.instance.play(AudioType.UI_BTN, 0f);
        }
        // Each BackFun call must move curstate; a state that leaves it unchanged keeps this loop
        // running.
        while (curstate != MenuUIState.mainui)
        {
            BackFun();
        }
    }
    public void StroeGoFun()
    {
        if (curstate != MenuUIState.garageui)
        {
            AudioController.instance.play(AudioType.UI_BTN, 0f);
        }
        else {
            // Already in the garage, so the method does nothing and plays no sound.
            return;
        }
        while (curstate != MenuUIState.mainui)
        {
            BackFun();
            // If backing out lands on the garage, the method stops there and does not continue to
            // the main screen.
            if (curstate == MenuUIState.garageui)
            {
                return;
            }
        }
        if (curstate == MenuUIState.mainui)
        {
            // Once on the main screen, the store opens through the main screen's own button
            // handler.
            MenuUIController.instance.mainui.OnClickstoreBtn(null);
        }
    }
    public void ChangeMenuUIstate(MenuUIState newstate)
    {
        // Effects are cleared on every call, even when the state ends up unchanged.
        MenuUIController.instance.effectui.clear();
        // Leaving a confirm dialog replaces the state without pushing, so the confirm states never
        // enter prestate.
        if (curstate == MenuUIState.confirm_buyplane)
        {
            curstate = newstate;
            return;
        }
        if (curstate == MenuUIState.confirm_unlocklevel)
        {
            curstate = newstate;
            return;
        }
        if (curstate == newstate)
            return;
        if (prestate.Count > 0)
        {
            // For example, with stack [mainui], current garageui and new upgradeui: the top is
            // mainui, so garageui is pushed, giving [mainui, garageui] with current upgradeui.
            if (prestate[prestate.Count - 1] != curstate)
            {
                prestate.Add(curstate);
            }
        }
        else
        {
            prestate.Add(curstate);
        }
        curstate = newstate;
    }
    public void BackMenuUIstate()
    {
        if (prestate.Count > 0)
        {
            // Pops the top. On an empty stack, curstate and effects are left untouched.
            curstate = prestate[prestate.Count - 1];
            prestate.RemoveAt(prestate.Count - 1);
            MenuUIController.instance.effectui.clear();
        }
    }
    void OnDestroy()
    {
        // Clears the static reference so it no longer points at a destroyed object.
        if (instance != null)
        {
            instance = null;
        }
    }
}
