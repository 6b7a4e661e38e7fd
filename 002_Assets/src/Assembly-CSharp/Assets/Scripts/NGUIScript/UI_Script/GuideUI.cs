/*
 * Runs two scripted tutorials over the menu. enable shows the panel and starts either the first
 * sequence (nextstep with showhighlight) or the second (nextstep_1 with showhighlight_1). Each
 * step moves a target under panelparent, places the finger marker and hint, and subscribes the
 * step handler to that button's click. The click unsubscribes, returns the target to its old
 * parent and advances curstepindex. Both sequences share curstepindex and isshow; the first closes
 * at index 4, the second at 2.
 */
using UnityEngine;

public class GuideUI : MonoBehaviour {

	public UIPanel curpanel;
	
	public Transform fingerflag;
	public Transform panelparent;
	public Transform curshow;
	public Transform oldparent;
	public int curstepindex;
	bool isshow;
	GameObject uiobj;

	public UIWidget hintinfowi;
	public UILabel hintlabel;

	public UIEventListener bgbtn;

	public void enable(bool isfirst)
	{
		if(uiobj==null)
			uiobj=this.gameObject;
		GlobalInf.menuuifirst=true;
		NGUITools.SetActive(uiobj, true);
		
		if(isfirst)
		{
			// A null button removes no listener, and while isshow is false the index is not
			// advanced, so the current step is shown first.
			nextstep(null);
		}
		else
		{
			nextstep_1(null);
		}
	}
	public void showhighlight(UIEventListener showevent, Transform showtra)
	{
		// Added here and removed in nextstep when clicked, so each highlighted button advances the
		// guide once.
		showevent.onClick+=nextstep;
		curshow=showtra;
		// oldparent is kept so nextstep can put the target back where it came from.
		oldparent=showtra.parent;
		curshow.parent=panelparent;
		isshow=true;
		fingerflag.parent=curshow;

		switch (curstepindex) {
		case 0:
			fingerflag.localPosition=new Vector3(32f,2.8f,0f);
			fingerflag.localRotation=Quaternion.Euler(new Vector3(0f,0f,94f));
			hintinfowi.alpha=1f;
			hintlabel.text="Welcome to Sky Fighters! Let's learn to fight first!";
			hintinfowi.transform.localPosition=new Vector3(0f,140f,0f);
			break;
		case 1:
			fingerflag.localPosition=Vector3.zero;
			fingerflag.localRotation=Quaternion.Euler(Vector3.zero);
			hintinfowi.alpha=0;
			break;
		case 2:
			fingerflag.localPosition=new Vector3(-7f,-50f,0f);
			fingerflag.localRotation=Quaternion.Euler(Vector3.zero);
			break;
		case 3:
			fingerflag.localPosition=new Vector3(0f,-30f,0f);
			fingerflag.localRotation=Quaternion.Euler(Vector3.zero);
			break;

		default:
			break;
		}

		// Turning the object off then on re-runs its disable and enable handling under the new
		// parent.
		NGUITools.SetActive(curshow.gameObject, false);
		NGUITools.SetActive(curshow.gameObject, true);	
	}
	public void nextstep(GameObject btn)
	{
		if(btn!=null)
			UIEventListener.Get(btn).onClick-=nextstep;
		// isshow is false only before the first highlight, so the opening call shows step 0
		// without incrementing.
		if(isshow)
		{
			curshow.parent=oldparent;
			NGUITools.SetActive(curshow.gameObject, false);
			curstepindex++;
		}
		switch(curstepindex)
		{
		case 0:
			showhighlight(MenuUIController.instance.mainui.battlebtn,MenuUIController.instance.mainui.battlebtn.transform);
			Platform.flurryEvent_guide_first(0);
			break;
		case 1:
			showhighlight(MenuUIController.instance.battleui.islandbtns[0],MenuUIController.instance.battleui.islandflags[0].transform);
			Platform.flurryEvent_guide_first(1);
			break;
		case 2:
			showhighlight(MenuUIController.instance.levelui.levelitems[0].levelbtn,MenuUIController.instance.levelui.levelitems[0].levelbtn.transform);
			Platform.flurryEvent_guide_first(2);
			break;
		case 3:
			showhighlight(MenuUIController.instance.startui.startbtn,MenuUIController.instance.startui.startbtn.transform);
			Platform.flurryEvent_guide_first(3);
			break;
		default:
			break;
		}
		// Clicking the fourth target, startbtn, raises the index to 4 and closes the guide.
		if(curstepindex==4)
		{
			disable();
			Platform.flurryEvent_guide_first(4);
		}

	}

	public void showhighlight_1(UIEventListener showevent, Transform showtra)
	{
		showevent.onClick+=nextstep_1;
		curshow=showtra;
		oldparent=showtra.parent;
		curshow.parent=panelparent;
		isshow=true;
		
		switch (curstepindex) {
		case 0:
			fingerflag.parent=curshow;
			fingerflag.localPosition=new Vector3(0f,-26f,0f);
			fingerflag.localRotation=Quaternion.Euler(Vector3.zero);
			hintinfowi.alpha=1f;
			hintlabel.text="You can change fighters here.\nBut now let's check the equipments first";
			break;
		case 1:
			fingerflag.parent=panelparent;
			NGUITools.SetActive(fingerflag.gameObject, true);
			// The finger is set in world space over the first weapon's upgrade button, then nudged
			// 26 units down locally.
			fingerflag.position=MenuUIController.instance.upgradeui.weaponitem[0].upgradebtn.transform.position;
			fingerflag.localPosition+=new Vector3(0f,-26f,0f);
			fingerflag.localRotation=Quaternion.Euler(Vector3.zero);
			hintinfowi.alpha=1f;
			hintlabel.text="You can change your equipments or upgrade them here";
			break;
			
			
		default:
			break;
		}
		
		NGUITools.SetActive(curshow.gameObject, false);
		NGUITools.SetActive(curshow.gameObject, true);	
	}

	public void nextstep_1(GameObject btn)
	{
		if(btn!=null)
			UIEventListener.Get(btn).onClick-=nextstep_1;
		if(isshow)
		{
			curshow.parent=oldparent;
			NGUITools.SetActive(curshow.gameObject, false);
			// Unlike nextstep, the returned target is reactivated here rather than left hidden.
			NGUITools.SetActive(curshow.gameObject, true);
			curstepindex++;
		}
		switch(curstepindex)
		{
		case 0:
			showhighlight_1(MenuUIController.instance.garageui.upgradebtn,MenuUIController.instance.garageui.upgradebtn.transform);	
			Platform.flurryEvent_guide_first(10);
			break;
		case 1:
			// Highlighting bgbtn lets a click on the background finish the second sequence.
			showhighlight_1(bgbtn,bgbtn.transform);	
			Platform.flurryEvent_guide_first(11);
			break;
			
		default:
			break;
		}
		if(curstepindex==2)
		{
			disable();	
			Platform.flurryEvent_guide_first(12);
		}


	}

	/// <summary>
	/// Called when either sequence ends; hides the guide and clears the global first-run flag
	/// before saving through MenuPlayerprefs.
	/// </summary>
	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
		GlobalInf.menuuifirst=false;
		MenuPlayerprefs.instance.setmenufirst();
	}
}
