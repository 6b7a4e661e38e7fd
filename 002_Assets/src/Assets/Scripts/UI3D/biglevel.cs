/*
 * Shows one level's star progress and its two reward boxes: the first unlocks at 9 stars and the
 * second at 18. Start wires the two click handlers. enable activates the panel and calls
 * init_ui_info, which loads the star total before show_box reads it. Both handlers and show_box
 * share allstar and the saved levelboxinfo slots, where 0 means unclaimed and 1 means claimed.
 */
using UnityEngine;

public class biglevel : MonoBehaviour {

	public int levelindex;
	public GameObject uiobj;

	public UIEventListener boxbtn1;
	public UIEventListener boxbtn2;
	
	public UISlider starslider;
	public TweenScale box1anima;
	public TweenScale box2anima;

	public UISprite box1gou;
	public UISprite box2gou;

	public UISprite pointflag1;
	public UISprite pointflag2;



	/// <summary>
	/// Star total for this level, loaded only by init_ui_info; until enable or init_ui_info runs it
	/// stays 0, so both boxes read as locked.
	/// </summary>
	int allstar = 0;

	void Start()
	{
		boxbtn1.onClick = onclickboxone;
		boxbtn2.onClick = onclickboxtwo;
		
	}

	public void onclickboxone(GameObject btn){
		// Below 9 stars only a hint pops up, and the saved box state is never read.
		if (allstar < 9){
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit,0.0f);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.box_star,null);
			return;
		}
		// Each level owns a pair of slots: levelindex*2 for the first box and +1 for the second.
		// For level 3 this reads slot 6.
		if (MenuPlayerprefs.instance.levelboxinfo[levelindex*2] == 0){
			MenuPlayerprefs.instance.setlevelbox(levelindex*2);
			MenuUIController.instance.enable_getreward(levelindex,true);
			// show_box refreshes from levelboxinfo as it stands after setlevelbox, so the pulse
			// and checkmark follow the saved state.
			show_box();
		}else{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit,0.0f);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.box_claim,null);
		}
	}


	public void onclickboxtwo(GameObject btn){
		if (allstar < 18){
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit,0.0f);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.box_star,null);
			return;
		}
		if (MenuPlayerprefs.instance.levelboxinfo[levelindex*2+1] == 0){
			MenuPlayerprefs.instance.setlevelbox(levelindex*2+1);
			MenuUIController.instance.enable_getreward(levelindex,false);
			show_box();
		}else{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit,0.0f);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.box_claim,null);
		}
	}

	public void init_ui_info(){
		allstar = MenuPlayerprefs.instance.getlevel_star(levelindex);
		// Maps stars onto the slider with an offset: 9 stars give 0.35 and 18 give 0.85.
		starslider.value = allstar/18f - 0.15f;
		show_box();
	}

	public void show_box(){
		if (MenuPlayerprefs.instance.levelboxinfo[levelindex*2] == 0 && allstar >= 9){
			box1anima.PlayForward();
			pointflag1.enabled = true;
		}else{
			box1anima.enabled = false;
			pointflag1.enabled = false;
		}

		// The second box tests allstar == 18 rather than >= 18, unlike the first box's >= 9.
		if (MenuPlayerprefs.instance.levelboxinfo[levelindex*2+1] == 0 && allstar == 18){
			box2anima.PlayForward();
			pointflag2.enabled = true;
		}else{
			box2anima.enabled = false;
			pointflag2.enabled = false;
		}


		if (MenuPlayerprefs.instance.levelboxinfo[levelindex*2] == 1  && allstar >= 9){
			box1gou.enabled = true;
		}else{
			box1gou.enabled = false;
		}
		if (MenuPlayerprefs.instance.levelboxinfo[levelindex*2+1] == 1  && allstar == 18){
			box2gou.enabled = true;
		}else{
			box2gou.enabled = false;
		}
	}

	
	public void enable(){
		NGUITools.SetActive(uiobj, true);
		init_ui_info();
	}

	public void disable(){
		NGUITools.SetActive(uiobj, false);
	}

}
