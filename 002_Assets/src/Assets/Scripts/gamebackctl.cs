/*
 * Handles the in-game back key with a singleton that keeps the current GameUIState and a stack of
 * earlier states. Opening a panel should call ChangeGameUIstate and closing it BackGameUIstate, so
 * curstate names the topmost panel. When Escape is released, Update sends the close or pause call
 * that matches curstate to GameUIController or UIController. The loading and result states ignore
 * the key, and GlobalInf.gamefirst blocks it entirely.
 */
using UnityEngine;
using System.Collections.Generic;

public class gamebackctl : MonoBehaviour {
	
	public static gamebackctl instance;
	public GameUIState curstate;
	public List<GameUIState>	prestate;
	
	void Awake()
	{
		// Only the first instance becomes the singleton; later instances still build their own
		// state list.
		if (instance == null)
		{
			instance = this;
		}	
		
		prestate = new List<GameUIState>();
	}
	
	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyUp(KeyCode.Escape))
		{
			// While GlobalInf.gamefirst is set, Escape is ignored in every state.
			if(GlobalInf.gamefirst)
				return;
			
			switch(curstate)
			{
			case GameUIState.loading:
				break;
			case GameUIState.normal:
				UIController.instance.pausegame(null);
				break;
			case GameUIState.pauselevel:
				GameUIController.instance.disable_pauseui_level();
				break;
			case GameUIState.pausedtb:
				GameUIController.instance.disable_pause_dtb();
				break;
			case GameUIState.pauseffa:
				GameUIController.instance.disable_pause_ffa();
				break;
			case GameUIState.pausesur:
				GameUIController.instance.disable_pause_sur();
				break;
			case GameUIState.pausetdm:
				GameUIController.instance.disable_pause_tdm();
				break;
			case GameUIState.option:
				GameUIController.instance.disable_optionui();
				break;
			case GameUIState.result:
				break;
			case GameUIState.piece:
				GameUIController.instance.disable_pieceui();
				break;
			case GameUIState.rank:
				GameUIController.instance.disable_rankui();
				break;
			case GameUIState.rate:
				GameUIController.instance.resultuilevel_win.dis_rate();
				break;
			case GameUIState.inter:
				GameUIController.instance.disable_inter();
				break;
			case GameUIState.relive:
				GameUIController.instance.disabel_relive();
				break;
			}
		}		
	}
	
	public void ChangeGameUIstate(GameUIState newstate)
	{
		// Pushes the state being left, so BackGameUIstate can restore it when the new panel
		// closes.
		prestate.Add(curstate);
		curstate = newstate;
	}
	
	public void BackGameUIstate()
	{
		// With an empty stack, curstate is left unchanged.
		if(prestate.Count > 0)
		{
			curstate = prestate[prestate.Count - 1];
			prestate.RemoveAt(prestate.Count - 1);
		}
	}
	
	
	void OnDestroy()
	{
		// Clears the static reference so it does not point at a destroyed object.
		if(instance != null)
		{
			instance = null;
		}	
	}
}
