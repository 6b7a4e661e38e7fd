/*
 * Pops a window describing an earned piece: enable activates it, plays PopWinAnimation forward and
 * fills the icon, frame and labels from PieceData. Closing plays the same clip backward, then
 * disable hands control back to the game or menu UI and deactivates the window; isshow ignores
 * repeated close clicks while it closes.
 */
using UnityEngine;

public class ShowPieceUI : MonoBehaviour
{
    public UIEventListener closebtn;
    public UILabel namelabel;
    public UILabel infolabel;
	public UISprite pieceflag;
	public UISprite piecekuang;
	public Animation scaleanima;
	private GameObject objui;
	private bool isshow;
    void Start()
    {
	    closebtn.onClick=OnClickcloseBtn;
    }
    public void enable(PieceData pd){
	   if(objui==null){
	      objui=this.gameObject;
	   }
	   UnityVersionUtil.SetActiveRecursive(objui, true);
	   isshow=true;
	   scaleanima["PopWinAnimation"].time=0;
       scaleanima["PopWinAnimation"].speed=1;
       scaleanima.Play();
	   pieceflag.spriteName="GY_SP_"+pd.id;
	   // Even ids use one frame sprite and odd ids the other.
	   if(pd.id%2==0){
	      piecekuang.spriteName="JS_jiangLi_Z";
	   }else{
	      piecekuang.spriteName="JS_jiangLi_S";
	   }
        // A type outside 0 to 5 leaves namelabel with its previous text.
        switch (pd.type)
        {
            case 0:
            namelabel.text = "Fighter Piece";
            break;
            case 1:
            namelabel.text = "Armor Piece";
            break;
		    case 2:
		    namelabel.text = "Machine Gun Piece";
            break;
            case 3:
            namelabel.text = "Long-Range Missile Piece";
            break;
            case 4:
            namelabel.text = "Multiple Target Missile Piece";
            break;
            case 5:
            namelabel.text = "Missile Lure Piece";
            break;
        }
        infolabel.text = "One piece is used to unlock \"" + pd.description + "\"";
    }
    public void OnClickcloseBtn(GameObject btn)
    {
	    if(!isshow){
		   return;
		}
		isshow=false;
	    MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
		// Starting at the clip's end with speed -1 plays the opening animation in reverse.
		scaleanima["PopWinAnimation"].time=scaleanima.clip.length;
        scaleanima["PopWinAnimation"].speed=-1;
        scaleanima.Play();
	    Invoke("disable",scaleanima.clip.length);
    }
	public void disable(){
	   // A loadlevel of 2, the value the lose screen's retry sets, returns to the game UI; any
	   // other value returns to the menu UI.
	   if(MidLoading.loadlevel==2){
	       gamebackctl.instance.BackGameUIstate();
	   }else{
	       MenuBackController.instance.BackMenuUIstate();
	   }
	   UnityVersionUtil.SetActiveRecursive(objui, false);
    }
}
