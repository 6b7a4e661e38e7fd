/*
 * Drives one shortcut entry in a menu list. enable fills a label and two sprites from a gotoinfo.
 * A click on the button, wired in Start, plays a UI sound and asks MenuUIController to jump to
 * that entry's curlv, unless the entry is locked.
 */
using UnityEngine;

public class GotoItem : MonoBehaviour {

	public UIEventListener gotobtn;
	public UILabel infolabel;
	public gotoinfo curgoto;
	public UISprite lockflag;
	public UISprite levelflag;
	// Use this for initialization
	void Start () {
		gotobtn.onClick=OnClickgotoBtn;
	}
	
	public void enable(gotoinfo des)
	{		
		curgoto=des;
		// Negative curlv values name game modes rather than levels, and only -5 shows a sprite.
		if(curgoto.curlv<0)
		{
			switch(curgoto.curlv){
			case -1:
				infolabel.text="Defend The Base";
				break;
			case -2:
				infolabel.text="Free For All";
				break;
			case -3:
				infolabel.text="Survival";
				break;
			case -4:
				infolabel.text="Team Death Match";
				break;
			case -5:
				infolabel.text="open box";
				break;
			}
			if(curgoto.curlv!=-5)
				levelflag.enabled=false;
			else
			{
				levelflag.spriteName="CJ_xiangZi";
				levelflag.SetDimensions(40,32);
				levelflag.enabled=true;
			}
			
		}
		else
		{
			// A non-negative curlv is a level index split into chapters of six, so curlv 7 gives
			// "level 2-2".
			infolabel.text="level "+(curgoto.curlv/6+1)+"-"+(curgoto.curlv%6+1);
			// A levelflag outside 1 to 3 keeps whatever sprite name the widget already had, but
			// the sprite is still shown.
			switch(MenuDataController.instance.levelinfo[curgoto.curlv].levelflag)
			{
			case 1:levelflag.spriteName="ZY_biaoZhiFeiJi";levelflag.SetDimensions(40,32);break;
			case 2:levelflag.spriteName="ZY_biaoZhiJianZhu";levelflag.SetDimensions(40,32);break;
			case 3:levelflag.spriteName="ZY_biaoZhiZhanJian";	levelflag.SetDimensions(40,32);break;
			}
			levelflag.enabled=true;
		}
		if(curgoto.islock)
			lockflag.enabled=true;
		else
			lockflag.enabled=false;
	}
	
	public void OnClickgotoBtn(GameObject btn)
	{
		// Locked entries ignore clicks, with no sound.
		if(curgoto.islock)
			return;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		MenuUIController.instance.AutoGotoui(curgoto.curlv);
	}
}
