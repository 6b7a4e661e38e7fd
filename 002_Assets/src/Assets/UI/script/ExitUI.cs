/*
 * Exit confirmation dialog. enable lays out the panels, yes runs the platform quit hook and then
 * Application.Quit, more-games opens the platform listing, and no closes the dialog and hides any
 * small full-screen ad.
 */
using UnityEngine;

public class ExitUI : MonoBehaviour {
  public UIEventListener yesbtn;
  public UIEventListener moregamebtn;
  public UIEventListener nobtn;
  public Transform uptra;
  public Transform downtra;

  private GameObject uiobj;

	  void Start (){
	    yesbtn.onClick = onclickYesBtn;
	    moregamebtn.onClick = onclickmoregameBtn;
	    nobtn.onClick = onclicknoBtn;
	}
	
	public void init_ui_info(){
       // When a small full-screen ad is ready and the player is not ad-free, the ad is shown and
       // the upper and lower parts spread to 167 and -182. Otherwise they sit at 40 and -30, the
       // same as setclosepos.
       if(Platform.IsFullScreenSmallReady()&&!Platform.IsAdsFree()){
	        Platform.ShowFullScreenExitSmall();
	   		uptra.localPosition = new Vector3(0,167f,0);
	   		downtra.localPosition = new Vector3(0,-182f,0);
       }else{
	   		uptra.localPosition = new Vector3(0,40f,0);
	   		downtra.localPosition = new Vector3(0,-30f,0);
		}
	}
	
	public void onclickYesBtn(GameObject btn){
	  Platform.Instance.OnApplicationQuit();
	  Application.Quit();
	}
	public void onclickmoregameBtn(GameObject btn)
	{
		Platform.ShowMoreGames();
	}
	public void onclicknoBtn(GameObject btn){
	  disable();
	  if(Platform.IsFullScreenSmallShowing())
	  Platform.HideFullScreenSmall();
	  MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
	}
	
	public void setclosepos(){
			uptra.localPosition = new Vector3(0,40f,0);
	   		downtra.localPosition = new Vector3(0,-30f,0);
	}
	
	public void enable(){
	   if(uiobj==null){
	     uiobj = gameObject;
	   }
	   init_ui_info();
	   NGUITools.SetActive(uiobj,true);
	}

	public void disable(){
		// The menu back state is restored before the dialog deactivates.
		MenuBackController.instance.BackMenuUIstate();
	   NGUITools.SetActive(uiobj,false);
	}
}
