/*
 * Runs a shop panel with three tabs, money, diamonds and energy, chosen by index in showselect.
 * That method shows the highlight and content object at that index and hides the rest. Item
 * buttons are matched to an index by GameObject name, such as "money2". Money and diamond items
 * start a purchase through Platform.Billing, while energy items spend diamonds through
 * MenuPlayerprefs. While the energy tab is open and energy is below full, Update polls the
 * countdown in uplineui and rewrites the timer label only when it changes. enable stores the tab
 * and calls init_ui_info.
 */
using UnityEngine;

public class ChargeUI : MonoBehaviour {
	private GameObject uiobj;
	public UIEventListener moneybtn,diamondbtn,energybtn;
	public UIEventListener closebtn;
	public UISprite[] selectfors;
	public GameObject[] chargeitemobj;
	private int curitem;
	public UIEventListener[] moneyitems,diamonditems,energyitems;
	public UISprite[] adfrees;
	public UILabel energylabel,timelabel;
	public UISprite limittimesflag;
	public UISprite scrollsp;
	public bool isenergy;
	public UIWidget item3wi;
	public UIAnchor item1an,item2an;
	public UILabel spendlimitlabel;
	/// <summary>
	/// Diamond cost of the limit-raising energy item, indexed by energylimittimes. Both readers
	/// check that the count is below 3 before indexing.
	/// </summary>
	public int[] spendnum_limit = new int[]{10,20,50};
	private int pretime,curtime;
	private bool calenergy=false;
	// Use this for initialization
	private void Start () {
		moneybtn.onClick=clickmoneyitem;
		diamondbtn.onClick=clickdiamonditem;
		energybtn.onClick=clickenergyitem;
		closebtn.onClick = clickclose;
		for(int i=0;i<moneyitems.Length;i++)
		{
			moneyitems[i].onClick = OnClickbuymoneyBtn;
		}
		for(int i=0;i<diamonditems.Length;i++)
		{
			diamonditems[i].onClick = OnClickbuydiamondBtn;		
		}
		for(int i=0;i<energyitems.Length;i++)
		{
			energyitems[i].onClick= OnClickbuyenergyBtn;		
		}
	}
	private void Update()
	{
		if (isenergy&&calenergy) {
			curtime=MenuUIController.instance.uplineui.caltime;
			if(pretime!=curtime)
			{
				pretime = curtime;
				showtimefun(curtime);
			}
		}
	}
	public void showtimefun(int num)
	{
		// Once energy is full, the label is cleared and polling stops until showenergynum or
		// init_ui_info turns it back on.
		if (MenuPlayerprefs.instance.GetEnergyrota () >= 1f) {
			timelabel.text = "";
			calenergy =false;
		}else{
			timelabel.text = "Next Power : "+MyMath.TimeSet (num);
		}
	}
	public void showenergynum()
	{
		energylabel.text = MenuPlayerprefs.instance.allenergy + "/" + MenuPlayerprefs.instance.maxenergy;
		scrollsp.fillAmount = MenuPlayerprefs.instance.GetEnergyrota ();
		if (scrollsp.fillAmount < 1) {
			calenergy =true;
		}else{
			calenergy =false;
			timelabel.text = "";
		}
		// Setting -1 makes the next Update see a change and redraw the timer, unless caltime is
		// itself -1.
		pretime = -1;
		if (MenuPlayerprefs.instance.energylimittimes < 3) {
			spendlimitlabel.text = ""+spendnum_limit[MenuPlayerprefs.instance.energylimittimes];		
		}
	}
	public void init_ui_info()
	{
		showselect (curitem);
		showenergynum ();
		if (scrollsp.fillAmount < 1) {
			calenergy =true;
			pretime = -1;
		}else{
			calenergy =false;
		}
		setAdfree ();

	}
	public void setAdfree()
	{
		if (Platform.IsAdsFree()) {
			for(int i=0;i<adfrees.Length;i++)
			{
				adfrees[i].enabled=false;
			}		
		}
	}
	public void OnClickbuyenergyBtn(GameObject btn)
	{
		for (int i=0; i<energyitems.Length; i++) {
			if(btn.name.Equals("energy"+i))
			{
				buyenergy(i);
				break;		
			}		
		}
	}
	public void buyenergy(int num)
	{
		// Items 0 and 1 trade 1 or 5 diamonds for as much energy. Item 2 costs
		// spendnum_limit[energylimittimes], which is 10 when the count is 0, and calls
		// SetMaxenergy(10). If the diamond spend fails, the panel switches to the diamond tab
		// instead.
		switch (num) {
		case 0:
			if(MenuPlayerprefs.instance.DecDiamond(1))
			{
				MenuPlayerprefs.instance.AddEnergy(1);
				showenergynum();
				MenuUIController.instance.enable_effectui(energyitems[0].transform.position,2);
				Platform.flurryEvent_main(-2,0);
			}else{
				showselect(1);
			}
			break;
		case 1:
			if(MenuPlayerprefs.instance.DecDiamond(5))
			{
				MenuPlayerprefs.instance.AddEnergy(5);
				showenergynum();
				MenuUIController.instance.enable_effectui(energyitems[1].transform.position, 2);	
				Platform.flurryEvent_main(-2,1);
			}else{
				showselect(1);
			}
			break;
		case 2:
			if(MenuPlayerprefs.instance.energylimittimes<3)
			{
				if(MenuPlayerprefs.instance.DecDiamond(spendnum_limit[MenuPlayerprefs.instance.energylimittimes]))
				{
					MenuPlayerprefs.instance.SetMaxenergy(10);
					showenergynum();
					// Rebuilds the tab so its layout follows the current energylimittimes.
					showselect(2);
					MenuUIController.instance.enable_effectui(energyitems[2].transform.position, 2);
					Platform.flurryEvent_main(-2,2);
				}else{
					showselect(1);
				}
			}
			break;	
		}
	
	}
	public void OnClickbuymoneyBtn(GameObject btn)
	{
		for (int i=0; i<moneyitems.Length; i++) {
			if(btn.name.Equals("money"+i))
			{
				ChargeMoney(i);
				break;		
			}		
		}
	}
	public void ChargeMoney(int id)
	{
		Platform.Billing (id);
	}
	public void OnClickbuydiamondBtn(GameObject btn)
	{
		for (int i=0; i<diamonditems.Length; i++) {
			if(btn.name.Equals("diamond"+i))
			{
				// Diamond billing ids start after the money ones, so "diamond0" is billed as id 6.
				ChargeDiamond(i+6);
				break;		
			}		
		}
	}
	public void ChargeDiamond(int id)
	{
		Platform.Billing (id);
	}
	public void clickmoneyitem(GameObject btn)
	{
		showselect (0);
	}
	public void clickdiamonditem(GameObject btn)
	{
		showselect (1);
	}
	public void clickenergyitem(GameObject btn)
	{
		showselect (2);
	}
	public void showselect(int num)
	{
		for (int i=0; i<selectfors.Length; i++) {
			if(num==i)
			{
				selectfors[i].enabled=true;		
				NGUITools.SetActive(chargeitemobj[i],true);
			}else{
				selectfors[i].enabled=false;
				NGUITools.SetActive(chargeitemobj[i],false);
			}
		}
		if (num == 2) {
			isenergy = true;
			// With the limit used up, the third item is hidden and the two anchors sit at -0.165
			// and 0.165. Otherwise three items show, with the first two at -0.33 and 0.
			// runOnlyOnce makes each anchor apply its offset once.
			if(MenuPlayerprefs.instance.energylimittimes>=3)
			{
				item3wi.alpha =0f;
				item1an.runOnlyOnce = true;
				item1an.relativeOffset.x = -0.165f;
				item1an.enabled = true;
				item2an.runOnlyOnce = true;
				item2an.relativeOffset.x = 0.165f;
				item2an.enabled = true;
			}else{
				item3wi.alpha = 1f;
				item1an.runOnlyOnce = true;
				item1an.relativeOffset.x = -0.33f;
				item1an.enabled = true;
				item2an.runOnlyOnce = true;
				item2an.relativeOffset.x = 0f;
				item2an.enabled = true;
				limittimesflag.spriteName ="CZ_"+MenuPlayerprefs.instance.energylimittimes+"_3";
			}
		}else{
			isenergy = false;		
		}
	}
	public void clickclose(GameObject btn)
	{
		disable ();
		MenuBackController.instance.BackMenuUIstate();
	}
	public void enable(int num)
	{
		Adunion4Unity.Instance.HiddenVideoIcon ();
		if(uiobj==null)
		{
			uiobj = gameObject;		
		}
		NGUITools.SetActive (uiobj, true);
		curitem = num;
		init_ui_info ();
	}
	public void disable()
	{
		NGUITools.SetActive (uiobj, false);
		// At most one icon is shown, checked in the order box, plane, coin. The box icon needs its
		// cooldown to have passed since the last icon, or a last time of 0. Otherwise a different
		// icon name is shown.
		if (AdVedioCallBack.Instance.needFreeBox)
		{
			if(Time.realtimeSinceStartup-Adunion4Unity.lastIcon>=Adunion4Unity.cd||Adunion4Unity.lastIcon==0)
				AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.box);
			else
				Adunion4Unity.Instance.ShowVideoIcon("boxInvalid_icon");
		}
		else if (AdVedioCallBack.Instance.needFreePlane)
		{
			AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.plane);
		}
		else if (AdVedioCallBack.Instance.needFreeCoin)
		{
			AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.coin);
		}
	}
}
