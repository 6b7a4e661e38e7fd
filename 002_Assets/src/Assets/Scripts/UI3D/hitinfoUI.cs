/*
 * Shows a short hint message. enable picks the text for a hitinfoid, activates the panel, pushes
 * the hitinfoui menu state and fades in. One second later oneslater fades out, and 0.6 seconds
 * after that disable deactivates the panel and restores the menu state. Requests that arrive while
 * a hint is showing are ignored.
 */
using UnityEngine;

public class hitinfoUI : MonoBehaviour {

	GameObject uiobj;

	public TweenAlpha planeanima;
	public UILabel hitinfolabel;
	
	bool isshow = false;

	public void enable(hitinfoid curinfo,string name){
		if (uiobj == null){
			uiobj = this.gameObject;
		}
		// A second request during a showing hint is dropped, not queued; isshow clears only in
		// disable.
		if (isshow){
			return;
		}
		isshow = true;
		
		// Only rank and garageweapon use name, so other ids can pass null. An id without a case
		// keeps the previous text.
		switch (curinfo){
			case hitinfoid.rank:
			hitinfolabel.text = "\""+name+"\""+" rank required.";
			break;
			
			case hitinfoid.battlelock:
			hitinfolabel.text = "Please complete the front levels.";
			break;
			
			case hitinfoid.battlestar:
			hitinfolabel.text = "The number of stars obtained is insufficient.";
			break;
			
			case hitinfoid.levellock:
			hitinfolabel.text = "Please complete the front levels.";
			break;

			case hitinfoid.challengetimes:
			hitinfolabel.text = "Please wait, you don't have times.";
			break;
			
			case hitinfoid.challengelevel:
			hitinfolabel.text = "Pass the required level in battle mode to unlock.";
			break;
			
			case hitinfoid.garageweapon:
			hitinfolabel.text = "\""+name+"\""+ " can be equipped on the Fighter.";
			break;

			case hitinfoid.boxnull:
			hitinfolabel.text = "Please buy one box.";
			break;
			
			case hitinfoid.box_star:
			hitinfolabel.text = "Stars are not enough!";
			break;
			
			case hitinfoid.box_claim:
			hitinfolabel.text = "You have received the rewards";
			break;
			
			
			
			case hitinfoid.ship_click:
			hitinfolabel.text = "You found me!";
			break;

		}
		
		NGUITools.SetActive(uiobj, true);
		MenuBackController.instance.ChangeMenuUIstate(MenuUIState.hitinfoui);
		planeanima.PlayForward();
		Invoke("oneslater",1.0f);
	}
	
	public void oneslater(){
		planeanima.PlayReverse();
		Invoke("disable",0.6f);
	}
	
	public void disable(){
		// The check keeps the menu state from being restored when the panel is already inactive.
		if (UnityVersionUtil.IsActive(uiobj))
		{
			NGUITools.SetActive(uiobj, false);
			MenuBackController.instance.BackMenuUIstate();
			isshow = false;
		}
	}




}
