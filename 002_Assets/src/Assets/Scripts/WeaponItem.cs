/*
 * Drives a menu panel for browsing, unlocking, upgrading and equipping one category of plane
 * equipment (armour, gun, two missile kinds or the miss type), chosen by curtype, for the plane
 * index set through enable. enable stores the plane and calls init_ui_info, which reloads stored
 * data, picks the category's lock array and data list, fills the slot list and renders the
 * selected slot's details. Slot clicks, the arrow buttons and the action buttons all change
 * shownum or the shared CurweaponLockinfo entry, persist it through MenuPlayerprefs and re-run the
 * matching info method. Update animates two things the handlers start: a timed scrollbar move and
 * the stat bars easing toward the attdes targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponItem : MonoBehaviour {
	/// <summary>
	/// Share of the scrollbar range moved by one arrow click; Update also stops a move early once
	/// the bar drifts more than this from its target.
	/// </summary>
	private float scrollstep = 0.3f;
	public weapontype curtype;
	/// <summary>
	/// Maps a slot index to the number appended to the preview sprite name, e.g. slot 4 gives
	/// suffix 3; with ten entries, shownum must stay within 0..9.
	/// </summary>
	private int [] weaponPicSp = {1,2,3,4,3,5,4,6,5,6};
	/// <summary>
	/// Index of the current plane into both MenuPlayerprefs.DS_Plane and
	/// MenuDataController.PlaneData; set only by enable.
	/// </summary>
	private int CurPlane;
	public UILabel[] scrollname;
	public UISprite[] scrollsprite;
	public UISprite[] scrolllock;
	public UISprite[] selectFlag;
	public UIEventListener[] itembtn;
	public UIEventListener leftbtn;
	public UIEventListener rightbtn;
	public UISprite leftflag;
	public UISprite rightflag;
	public UISprite showpic;
	public UISprite equipedflag;
	public TweenScale equipedAnima;
	public UISprite equipedbtnflag;
	public UILabel levellabel;
	public UISprite[] levelflag;
	public UILabel weaponname;
	public UILabel[] Attinfolabel;
	public UISprite[] Attslider;
	/// <summary>
	/// While true, Update eases every Attslider toward attdes; slidertime counts how long this has
	/// run.
	/// </summary>
	private bool showslider;
	private float slidertime;
	public float[] attdes;
	public UISprite[] forstars;
	public UIWidget forbidewi;
	public UIWidget unlockwi;
	public UIWidget lockwi;
	public UIWidget upgradewi;
	public UIEventListener unlockbtn;
	public UIEventListener equipedbtn;
	public UIEventListener upgradebtn;
	public UIEventListener piecebtn;
	public PieceData curpiece;
	public UILabel forbidenum;
	public UISprite lockflag;
	public UILabel locknum;
	public UILabel upgradenum;
	/// <summary>
	/// Slot index equipped on the current plane, or -1 when nothing is equipped in this category.
	/// </summary>
	public int equipednum;
	/// <summary>
	/// Per-slot lock state (islock, curlv) for the active category, indexed in step with the data
	/// list and the slot widget arrays.
	/// </summary>
	public weaponlock[] CurweaponLockinfo;
	public List<weaopn_armour> armourdata;
	public List<weapon_gun> gunmissiledata;
	public List<weapon_miss> YDDdata;
	/// <summary>
	/// Slot whose details are currently rendered; every info, unlock and upgrade method reads it.
	/// </summary>
	public int shownum;
	public UIScrollBar planescroll;
	public UIScrollView planescrollview;
	/// <summary>
	/// State of an arrow-triggered scroll: start time, duration, target value and per-second rate,
	/// set by the arrow handlers and consumed by Update.
	/// </summary>
	private bool scrollmoveflag;
	private float starttime;
	private float intaltime;
	private float endval;
	private float scrollrate;
	public UIWidget salewi;
	public UIEventListener salebtn;
	/// <summary>
	/// Armour fill levels, one per slot plus one: slot n's bar runs from entry n at level 0 toward
	/// entry n+1, so armour shownum must be at most 7.
	/// </summary>
	private float[] eightratio = {0.3f,0.4f,0.5f,0.56f,0.62f,0.7f,0.8f,0.9f,1f};
	Color bluecolor = Color.white;
	/// <summary>
	/// Hooks NGUI click callbacks; each item button routes to onclickitemBtn, which identifies the
	/// slot by the button's object name.
	/// </summary>
	void Start () {
		for(int i=0;i<itembtn.Length;i++)
		{
			itembtn[i].onClick = onclickitemBtn;
		}

		// The arrow buttons are optional; the right one is only wired when the left one exists.
		if(leftbtn!=null)
		{
			leftbtn.onClick = OnClickleftBtn;
			rightbtn.onClick = OnClickrightBtn;
		}
		unlockbtn.onClick = OnClickUnlockBtn;
		upgradebtn.onClick = OnClickUpgradeBtn;
		equipedbtn.onClick = OnClickequipedBtn;
		piecebtn.onClick = OnClickpiecebtn;
		salebtn.onClick = OnClickOnSaleBtn;
	}
	
	/// <summary>
	/// Reloads stored data before reading any array from it, so the lock info and equipped index
	/// reflect what was last saved.
	/// </summary>
	public void init_ui_info()
	{
		MenuPlayerprefs.instance.readStoreData();
		switch(curtype)
		{
		case weapontype.armour:
			equipednum = MenuPlayerprefs.instance.DS_Plane[CurPlane].armourtype;
			CurweaponLockinfo = MenuPlayerprefs.instance.armourlock;
			armourdata = MenuDataController.instance.ArmourData;
			// No equipped item (-1) falls back to showing slot 0; otherwise the panel opens on the
			// equipped slot.
			if(equipednum==-1)
			{
				shownum =0;
			}else
			{
				shownum= equipednum;
			}
			armourscrollshow();
			armourinfoshow();
		break;
		case weapontype.gun:
			equipednum = MenuPlayerprefs.instance.DS_Plane[CurPlane].guntype;
			CurweaponLockinfo = MenuPlayerprefs.instance.gunlock;
			gunmissiledata = MenuDataController.instance.MachineGunData;
			if(equipednum==-1)
			{
				shownum =0;
			}else
			{
				shownum= equipednum;
			}
			gunscrollshow();
			guninfoshow();
			break;
		case weapontype.longrange:
			equipednum = MenuPlayerprefs.instance.DS_Plane[CurPlane].longtype;
			CurweaponLockinfo = MenuPlayerprefs.instance.longlock;
			gunmissiledata = MenuDataController.instance.longmissileData;
			if(equipednum==-1)
			{
				shownum =0;
			}else
			{
				shownum= equipednum;
			}
			gunscrollshow();
			guninfoshow();
			break;
		case weapontype.multiple:
			equipednum = MenuPlayerprefs.instance.DS_Plane[CurPlane].multipletype;
			CurweaponLockinfo = MenuPlayerprefs.instance.multiplelock;
			gunmissiledata = MenuDataController.instance.MultipleData;
			if(equipednum==-1)
			{
				shownum =0;
			}else
			{
				shownum= equipednum;
			}
			gunscrollshow();
			guninfoshow();
			break;
		case weapontype.miss:
			equipednum = MenuPlayerprefs.instance.DS_Plane[CurPlane].misstype;
			CurweaponLockinfo = MenuPlayerprefs.instance.misslock;
			YDDdata = MenuDataController.instance.YoudaodanData;
			if(equipednum==-1)
			{
				shownum =0;
			}else
			{
				shownum= equipednum;
			}
			missscrollshow();
			missinfoshow();
			break;
		}
		// Recording the opened slot lets itemfun ignore a click on the slot that is already shown.
		preshow = shownum;
		// Emptying every bar makes the first render's bars grow from zero in Update.
		for(int i=0;i<Attslider.Length;i++)
		{
			Attslider[i].fillAmount = 0;
		}
	}
	/// <summary>
	/// Centres the scrollbar near the shown slot: e.g. a gun at slot 5 gives (5-2)/7, about 0.43;
	/// the other categories divide by 5.
	/// </summary>
	public void resetScroll()
	{
		if(planescroll!=null)
		{
			if(curtype == weapontype.gun)
			{
				planescroll.value = (shownum -2)/7f;
			}else
			{
				planescroll.value = (shownum -2)/5f;
			}
		}
	}
	/// <summary>
	/// Fills the slot list for the miss category: name, equipped marker and lock icon.
	/// </summary>
	public void missscrollshow()
	{
		for(int i=0;i<YDDdata.Count;i++)
		{
			scrollname[i].text = YDDdata[i].name;
			if(i== equipednum)
			{
				selectFlag[i].enabled = true;
			}else
			{
				selectFlag[i].enabled = false;
			}
			// The lock icon only appears when the plane meets the level requirement and the slot
			// is still locked; slots above the plane's level get no icon and are greyed by the
			// info method instead.
			if(YDDdata[i].planelevel<=MenuDataController.instance.PlaneData[CurPlane].level)
			{
				if(CurweaponLockinfo[i].islock ==1)
				{
					scrolllock[i].enabled = true;
				}else
				{
					scrolllock[i].enabled = false;
				}
			}else
			{
				scrolllock[i].enabled = false;
			}
		}
	}
	/// <summary>
	/// Refreshes only the equipped markers, used after equipping when names and locks are
	/// unchanged.
	/// </summary>
	public void showscroll_YDD()
	{
		for(int i=0;i<YDDdata.Count;i++)
		{
			if(i== equipednum)
			{
				selectFlag[i].enabled = true;
			}else
			{
				selectFlag[i].enabled = false;
			}
		}
	}
	/// <summary>
	/// Renders the miss slot's details; it sets no level label or level flags and starts no bar
	/// animation, unlike the other two info methods.
	/// </summary>
	public void missinfoshow()
	{
		for(int i=0;i<YDDdata.Count;i++)
		{
			if(i== shownum)
			{
				// The shown slot gets its own sprite and black text; other slots use one sprite
				// when the plane level allows them and another when it does not.
				scrollsprite[i].spriteName = "GY_huaDongTiaoAnNiuKuang";
				scrollname[i].color = Color.black;
			}else
			{
				scrollname[i].color = bluecolor;
				if(YDDdata[i].planelevel<=MenuDataController.instance.PlaneData[CurPlane].level)
				{
					scrollsprite[i].spriteName = "GY_huaDongTiaoAnNiu";
				}else
				{
					scrollsprite[i].spriteName="GY_huaDongTiaoAnNiuHui";
				}
			}
		}
		
		// Preview sprite name is a category prefix followed by the number weaponPicSp gives for
		// the slot.
		showpic.spriteName =  "ZB_youDaoDan_0"+weaponPicSp[shownum];
		if(shownum == equipednum)
		{
			equipedflag.enabled = true;
			equipedbtnflag.spriteName = "JS_anNiuHui";
		}else
		{
			equipedflag.enabled = false;
			equipedbtnflag.spriteName = "JS_anNiu";
		}
		weaponname.text = YDDdata[shownum].name;
		// The bracketed hex pair is NGUI colour markup: the colour starts at the tag and ends at
		// "[-]".
		Attinfolabel[0].text = "[E8C900]"+YDDdata[shownum].num+"[-]";
		upgradewi.alpha =0;
		// Three mutually exclusive states choose which widget is visible: plane level too low
		// (forbidden panel with the required level), locked (cost panel), or unlocked.
		if(YDDdata[shownum].planelevel<=MenuDataController.instance.PlaneData[CurPlane].level)
		{
			forbidewi.alpha =0;
			if(CurweaponLockinfo[shownum].islock ==1)
			{
				unlockwi.alpha =0;
				lockwi.alpha =1;
				// The sale banner only shows for this category's slot 0 while saleid is 2 and the
				// slot is locked.
				if(MenuPlayerprefs.instance.saleid ==2 && shownum ==0)
				{
					salewi.alpha = 1;
				}else
				{
					salewi.alpha =0;
				}
				// Cost icon and text follow unlocktype: 0 and 1 show a flat unlocknum, 2 shows
				// owned pieces over required, e.g. "3/10".
				switch(YDDdata[shownum].unlocktype)
				{
				case 0:
					lockflag.spriteName="GY_zuanShi_01";
					lockflag.SetDimensions(32,24);
					locknum.text = ""+YDDdata[shownum].unlocknum;
					break;
				case 1:
					lockflag.spriteName="CZ_jinBi_02";
					lockflag.SetDimensions(32,25);
					locknum.text = ""+YDDdata[shownum].unlocknum;
					break;
				case 2:
					curpiece = MenuDataController.instance.Getpiece(YDDdata[shownum].id);
					lockflag.spriteName="GY_SP_"+curpiece.id;
					lockflag.SetDimensions(36, 33);
					// curpiece is kept on the object so OnClickpiecebtn can open the same piece's
					// source panel later.
					locknum.text = MenuPlayerprefs.instance.piecenum[curpiece.id]+"/"+YDDdata[shownum].unlocknum;
					break;
				}
			}else
			{
				unlockwi.alpha =1;
				lockwi.alpha =0;
				salewi.alpha =0;
			}
		}else
		{
			forbidewi.alpha =1;
			unlockwi.alpha =0;
			lockwi.alpha =0;
			salewi.alpha = 0;
			forbidenum.text = ""+YDDdata[shownum].planelevel;
		}
		// Star rating is drawn from the data row independently of lock state.
		show_star(YDDdata[shownum].star);
	}
	/// <summary>
	/// Same list fill as missscrollshow, but over gunmissiledata, which serves gun, long-range and
	/// multiple categories alike.
	/// </summary>
	public void gunscrollshow()
	{
		for(int i=0;i<gunmissiledata.Count;i++)
		{
			scrollname[i].text = gunmissiledata[i].name;
			if(i== equipednum)
			{
				selectFlag[i].enabled = true;
			}else
			{
				selectFlag[i].enabled = false;
			}
			if(gunmissiledata[i].planelevel<=MenuDataController.instance.PlaneData[CurPlane].level)
			{
				if(CurweaponLockinfo[i].islock ==1)
				{
					scrolllock[i].enabled = true;
				}else
				{
					scrolllock[i].enabled = false;
				}
			}else
			{
				scrolllock[i].enabled = false;
			}
		}
	}
	public void showscroll_gun()
	{
		for(int i=0;i<gunmissiledata.Count;i++)
		{
			if(i== equipednum)
			{
				selectFlag[i].enabled = true;
			}else
			{
				selectFlag[i].enabled = false;
			}

		}
	}
	/// <summary>
	/// Renders a gun-style slot: highlight, preview, level display, stat texts, state widgets, then
	/// the bar targets; stats are always read at the slot's current level curlv.
	/// </summary>
	public void guninfoshow()
	{
		for(int i=0;i<gunmissiledata.Count;i++)
		{
			if(i== shownum)
			{
				scrollsprite[i].spriteName = "GY_huaDongTiaoAnNiuKuang";
				scrollname[i].color = Color.black;
			}else
			{
				scrollname[i].color = bluecolor;
				if(gunmissiledata[i].planelevel<=MenuDataController.instance.PlaneData[CurPlane].level)
				{
					scrollsprite[i].spriteName = "GY_huaDongTiaoAnNiu";
				}else
				{
					scrollsprite[i].spriteName="GY_huaDongTiaoAnNiuHui";
				}
			}
		}
		// Only the preview prefix differs between the three categories sharing gunmissiledata.
		switch(curtype)
		{
		case weapontype.gun:
			showpic.spriteName =  "ZB_jiQiang_0"+weaponPicSp[shownum];
			break;
		case weapontype.longrange:
			showpic.spriteName =  "ZB_danMuBiaoDaoDan_0"+weaponPicSp[shownum];
			break;
		case weapontype.multiple:
			showpic.spriteName =  "ZB_duoMuBiaoDaoDan_0"+weaponPicSp[shownum];
			break;
		}
		if(shownum == equipednum)
		{
			equipedflag.enabled = true;
			equipedbtnflag.spriteName = "JS_anNiuHui";
		}else
		{
			equipedflag.enabled = false;
			equipedbtnflag.spriteName = "JS_anNiu";
		}
		// curlv is zero-based, so curlv 0 shows "Lv.1".
		levellabel.text = "Lv."+(CurweaponLockinfo[shownum].curlv+1);
		// Lights flags 0..curlv, e.g. curlv 2 lights the first three.
		for(int i=0;i<levelflag.Length;i++)
		{
			if(CurweaponLockinfo[shownum].curlv >=i)
			{
				levelflag[i].enabled = true;
			}else
			{
				levelflag[i].enabled =false;
			}
		}
		weaponname.text = gunmissiledata[shownum].name;
		// In each branch the four stat labels are rewritten, so none keeps text from a previously
		// shown slot.
		if(gunmissiledata[shownum].planelevel<=MenuDataController.instance.PlaneData[CurPlane].level)
		{
			forbidewi.alpha =0;
			if(CurweaponLockinfo[shownum].islock ==1)
			{
				// A locked slot shows current-level stats only, with no upgrade preview.
				Attinfolabel[0].text ="[E8C900]"+gunmissiledata[shownum].att[CurweaponLockinfo[shownum].curlv]+"[-]";
				Attinfolabel[1].text ="[E8C900]"+gunmissiledata[shownum].pen[CurweaponLockinfo[shownum].curlv]+"[-]";
				Attinfolabel[2].text ="[E8C900]"+gunmissiledata[shownum].maxnum[CurweaponLockinfo[shownum].curlv]+"[-]";
				Attinfolabel[3].text ="[E8C900]"+gunmissiledata[shownum].time[CurweaponLockinfo[shownum].curlv]+"[-]";
				
				upgradewi.alpha =0;
				unlockwi.alpha =0;
				lockwi.alpha =1;
				switch(gunmissiledata[shownum].unlocktype)
				{
				case 0:
					lockflag.spriteName="GY_zuanShi_01";
					lockflag.SetDimensions(32,24);
					locknum.text = ""+gunmissiledata[shownum].unlocknum;
					break;
				case 1:
					lockflag.spriteName="CZ_jinBi_02";
					lockflag.SetDimensions(32,25);
					locknum.text = ""+gunmissiledata[shownum].unlocknum;
					break;
				case 2:
					curpiece = MenuDataController.instance.Getpiece(gunmissiledata[shownum].id);
					lockflag.spriteName="GY_SP_"+curpiece.id;
					lockflag.SetDimensions(36, 33);
					locknum.text = MenuPlayerprefs.instance.piecenum[curpiece.id]+"/"+gunmissiledata[shownum].unlocknum;
					break;
				}
				// Which locked slot carries the sale banner depends on category and saleid, e.g.
				// long-range slot 1 when saleid is 0 or slot 3 when saleid is 2.
				switch(curtype)
				{
				case weapontype.gun:
					if(MenuPlayerprefs.instance.saleid == 2 && shownum ==4)
					{
						salewi.alpha = 1;
					}else
					{
						salewi.alpha =0;
					}
					break;
				case weapontype.longrange:
					if((MenuPlayerprefs.instance.saleid == 0&& shownum ==1)||(MenuPlayerprefs.instance.saleid == 2 && shownum ==3))
					{
						salewi.alpha = 1;
					}else
					{
						salewi.alpha =0;
					}
					break;
				case weapontype.multiple:
					if(MenuPlayerprefs.instance.saleid == 2 && shownum ==3)
					{
						salewi.alpha = 1;
					}else
					{
						salewi.alpha =0;
					}
					break;
				}
			}else
			{
				// Level 9 is treated as the top level: stats shown plain and the upgrade widget
				// hidden, since there is no next-level entry to compare.
				if(CurweaponLockinfo[shownum].curlv ==9)
				{
					Attinfolabel[0].text ="[E8C900]"+gunmissiledata[shownum].att[CurweaponLockinfo[shownum].curlv]+"[-]";
					Attinfolabel[1].text ="[E8C900]"+gunmissiledata[shownum].pen[CurweaponLockinfo[shownum].curlv]+"[-]";
					Attinfolabel[2].text ="[E8C900]"+gunmissiledata[shownum].maxnum[CurweaponLockinfo[shownum].curlv]+"[-]";
					Attinfolabel[3].text ="[E8C900]"+gunmissiledata[shownum].time[CurweaponLockinfo[shownum].curlv]+"[-]";
					upgradewi.alpha =0;
				}else
				{
					// Each stat shows "current >> next" only when the next level changes it, e.g.
					// att 50 at curlv and 60 at curlv+1 shows "50 >> 60" with the next value in
					// the green tag; unchanged stats show the current value alone.
					if(gunmissiledata[shownum].att[CurweaponLockinfo[shownum].curlv]!= gunmissiledata[shownum].att[CurweaponLockinfo[shownum].curlv+1])
					{
						Attinfolabel[0].text ="[E8C900]"+ gunmissiledata[shownum].att[CurweaponLockinfo[shownum].curlv]+"[-] [00FF00]>> "+gunmissiledata[shownum].att[CurweaponLockinfo[shownum].curlv+1]+"[-]";
					}else
					{
						Attinfolabel[0].text ="[E8C900]"+gunmissiledata[shownum].att[CurweaponLockinfo[shownum].curlv]+"[-]";
					}
					if(gunmissiledata[shownum].pen[CurweaponLockinfo[shownum].curlv]!= gunmissiledata[shownum].pen[CurweaponLockinfo[shownum].curlv+1])
					{
						Attinfolabel[1].text ="[E8C900]"+ gunmissiledata[shownum].pen[CurweaponLockinfo[shownum].curlv]+"[-] [00FF00]>> "+gunmissiledata[shownum].pen[CurweaponLockinfo[shownum].curlv+1]+"[-]";
					}else
					{
						Attinfolabel[1].text ="[E8C900]"+gunmissiledata[shownum].pen[CurweaponLockinfo[shownum].curlv]+"[-]";
					}
					if(gunmissiledata[shownum].maxnum[CurweaponLockinfo[shownum].curlv]!= gunmissiledata[shownum].maxnum[CurweaponLockinfo[shownum].curlv+1])
					{
						Attinfolabel[2].text ="[E8C900]"+ gunmissiledata[shownum].maxnum[CurweaponLockinfo[shownum].curlv]+"[-] [00FF00]>> "+gunmissiledata[shownum].maxnum[CurweaponLockinfo[shownum].curlv+1]+"[-]";
					}else
					{
						Attinfolabel[2].text ="[E8C900]"+gunmissiledata[shownum].maxnum[CurweaponLockinfo[shownum].curlv]+"[-]";
					}
					if(gunmissiledata[shownum].time[CurweaponLockinfo[shownum].curlv]!= gunmissiledata[shownum].time[CurweaponLockinfo[shownum].curlv+1])
					{
						Attinfolabel[3].text ="[E8C900]"+ gunmissiledata[shownum].time[CurweaponLockinfo[shownum].curlv]+"[-] [00FF00]>> "+gunmissiledata[shownum].time[CurweaponLockinfo[shownum].curlv+1]+"[-]";
					}else
					{
						Attinfolabel[3].text ="[E8C900]"+gunmissiledata[shownum].time[CurweaponLockinfo[shownum].curlv]+"[-]";
					}
					upgradewi.alpha =1;
				}
				unlockwi.alpha =1;
				lockwi.alpha =0;
				salewi.alpha = 0;
				// Upgrade price is the levelupgold entry of the level being bought, curlv+1, the
				// same index gunupgrade charges.
				if(CurweaponLockinfo[shownum].curlv<9)
				{
					upgradenum.text=""+gunmissiledata[shownum].levelupgold[CurweaponLockinfo[shownum].curlv+1];
				}
			}
		}else
		{
			// Level-locked items still list their current stats, but no lock, unlock or upgrade
			// controls.
			Attinfolabel[0].text ="[E8C900]"+gunmissiledata[shownum].att[CurweaponLockinfo[shownum].curlv]+"[-]";
			Attinfolabel[1].text ="[E8C900]"+gunmissiledata[shownum].pen[CurweaponLockinfo[shownum].curlv]+"[-]";
			Attinfolabel[2].text ="[E8C900]"+gunmissiledata[shownum].maxnum[CurweaponLockinfo[shownum].curlv]+"[-]";
			Attinfolabel[3].text ="[E8C900]"+gunmissiledata[shownum].time[CurweaponLockinfo[shownum].curlv]+"[-]";
			upgradewi.alpha =0;
			forbidewi.alpha =1;
			unlockwi.alpha =0;
			lockwi.alpha =0;
			salewi.alpha = 0;
			forbidenum.text = ""+gunmissiledata[shownum].planelevel;
		}
		// Bar targets are linear maps of the current stats with per-category constants, e.g. a gun
		// with maxnum 45 gets 45/90 = 0.5 fill for the third bar.
		switch(curtype)
		{
		case weapontype.gun:
			attdes[0] = 0.3f+ 0.0011290322f*gunmissiledata[shownum].att[CurweaponLockinfo[shownum].curlv];
			attdes[1] = 0.2f+0.0009411765f*gunmissiledata[shownum].pen[CurweaponLockinfo[shownum].curlv];
			attdes[2] = gunmissiledata[shownum].maxnum[CurweaponLockinfo[shownum].curlv]/90f;
			attdes[3] = gunmissiledata[shownum].time[CurweaponLockinfo[shownum].curlv]/6f;
			break;
		case weapontype.longrange:
			attdes[0] = 0.2f+5.7142857e-05f*gunmissiledata[shownum].att[CurweaponLockinfo[shownum].curlv];
			attdes[1] = 0.3f+0.000875f*gunmissiledata[shownum].pen[CurweaponLockinfo[shownum].curlv];
			attdes[2] = gunmissiledata[shownum].maxnum[CurweaponLockinfo[shownum].curlv]/5f;
			attdes[3] = gunmissiledata[shownum].time[CurweaponLockinfo[shownum].curlv]/16f;
			break;
		case weapontype.multiple:
			attdes[0] = 0.25f+5.769231e-05f*gunmissiledata[shownum].att[CurweaponLockinfo[shownum].curlv];
			attdes[1] = 0.35f+0.0011818182f*gunmissiledata[shownum].pen[CurweaponLockinfo[shownum].curlv];
			attdes[2] = gunmissiledata[shownum].maxnum[CurweaponLockinfo[shownum].curlv]/8f;
			attdes[3] = gunmissiledata[shownum].time[CurweaponLockinfo[shownum].curlv]/16f;
			break;
		}

		// Restarts the two-second bar animation in Update from whatever fill the bars currently
		// hold.
		showslider = true;
		slidertime =0;
		show_star(gunmissiledata[shownum].star);
	}
	/// <summary>
	/// Armour version of the slot list fill over armourdata.
	/// </summary>
	public void armourscrollshow()
	{
		for(int i=0;i<armourdata.Count;i++)
		{
			scrollname[i].text = armourdata[i].name;
			if(i== equipednum)
			{
				selectFlag[i].enabled = true;
			}else
			{
				selectFlag[i].enabled = false;
			}
			if(armourdata[i].planelevel<=MenuDataController.instance.PlaneData[CurPlane].level)
			{
				if(CurweaponLockinfo[i].islock ==1)
				{
					scrolllock[i].enabled = true;
				}else
				{
					scrolllock[i].enabled = false;
				}
			}else
			{
				scrolllock[i].enabled = false;
			}
		}
	}
	public void showscroll_armour()
	{
		for(int i=0;i<armourdata.Count;i++)
		{
			if(i== equipednum)
			{
				selectFlag[i].enabled = true;
			}else
			{
				selectFlag[i].enabled = false;
			}
		}
	}
	/// <summary>
	/// Armour details use two stats (hp, def); only attdes[0] and attdes[1] are set here, so other
	/// bars keep the targets last assigned.
	/// </summary>
	public void armourinfoshow()
	{
		for(int i=0;i<armourdata.Count;i++)
		{
			if(i== shownum)
			{
				scrollsprite[i].spriteName = "GY_huaDongTiaoAnNiuKuang";
				scrollname[i].color = Color.black;
			}else
			{
				scrollname[i].color = bluecolor;
				if(armourdata[i].planelevel<=MenuDataController.instance.PlaneData[CurPlane].level)
				{
					scrollsprite[i].spriteName = "GY_huaDongTiaoAnNiu";
				}else
				{
					scrollsprite[i].spriteName="GY_huaDongTiaoAnNiuHui";
				}
			}
		}
		// Armour preview uses its own sprite prefix with the shared weaponPicSp suffix.
		showpic.spriteName =  "ZB_zhuangJia_0"+weaponPicSp[shownum];
		if(shownum == equipednum)
		{
			equipedflag.enabled = true;
			equipedbtnflag.spriteName = "JS_anNiuHui";
		}else
		{
			equipedflag.enabled = false;
			equipedbtnflag.spriteName = "JS_anNiu";
		}

		levellabel.text = "Lv."+(CurweaponLockinfo[shownum].curlv+1);
		for(int i=0;i<levelflag.Length;i++)
		{
			if(CurweaponLockinfo[shownum].curlv >=i)
			{
				levelflag[i].enabled = true;
			}else
			{
				levelflag[i].enabled =false;
			}
		}
		weaponname.text = armourdata[shownum].name;
		if(armourdata[shownum].planelevel<=MenuDataController.instance.PlaneData[CurPlane].level)
		{
			forbidewi.alpha =0;
			if(CurweaponLockinfo[shownum].islock ==1)
			{
				Attinfolabel[0].text ="[E8C900]"+armourdata[shownum].hp[CurweaponLockinfo[shownum].curlv]+"[-]";
				Attinfolabel[1].text ="[E8C900]"+armourdata[shownum].def[CurweaponLockinfo[shownum].curlv]+"[-]";
				upgradewi.alpha =0;
				unlockwi.alpha =0;
				lockwi.alpha =1;
				// Locked armour shows the sale banner for slot 1 when saleid is 0 or slot 4 when
				// saleid is 2.
				if((MenuPlayerprefs.instance.saleid == 0&& shownum ==1)||(MenuPlayerprefs.instance.saleid == 2 && shownum ==4))
				{
					salewi.alpha = 1;
				}else
				{
					salewi.alpha =0;
				}
				switch(armourdata[shownum].unlocktype)
				{
				case 0:
					lockflag.spriteName="GY_zuanShi_01";
					lockflag.SetDimensions(32,24);
					locknum.text = ""+armourdata[shownum].unlocknum;
					break;
				case 1:
					lockflag.spriteName="CZ_jinBi_02";
					lockflag.SetDimensions(32,25);
					locknum.text = ""+armourdata[shownum].unlocknum;
					break;
				case 2:
					curpiece = MenuDataController.instance.Getpiece(armourdata[shownum].id);
					lockflag.spriteName="GY_SP_"+curpiece.id;
					lockflag.SetDimensions(36, 33);
					Debug.Log("+++ -------------text:"+MenuPlayerprefs.instance.piecenum[curpiece.id]);
					locknum.text = MenuPlayerprefs.instance.piecenum[curpiece.id]+"/"+armourdata[shownum].unlocknum;
					break;
				}
			}else
			{

				if(CurweaponLockinfo[shownum].curlv ==9)
				{
					Attinfolabel[0].text ="[E8C900]"+armourdata[shownum].hp[CurweaponLockinfo[shownum].curlv]+"[-]";
					Attinfolabel[1].text ="[E8C900]"+armourdata[shownum].def[CurweaponLockinfo[shownum].curlv]+"[-]";
					upgradewi.alpha =0;
				}else
				{
					if(armourdata[shownum].hp[CurweaponLockinfo[shownum].curlv]!= armourdata[shownum].hp[CurweaponLockinfo[shownum].curlv+1])
					{
						Attinfolabel[0].text ="[E8C900]"+ armourdata[shownum].hp[CurweaponLockinfo[shownum].curlv]+"[-] [00FF00]>> "+armourdata[shownum].hp[CurweaponLockinfo[shownum].curlv+1]+"[-]";
					}else
					{
						Attinfolabel[0].text ="[E8C900]"+armourdata[shownum].hp[CurweaponLockinfo[shownum].curlv]+"[-]";
					}
					if(armourdata[shownum].def[CurweaponLockinfo[shownum].curlv]!= armourdata[shownum].def[CurweaponLockinfo[shownum].curlv+1])
					{
						Attinfolabel[1].text ="[E8C900]"+ armourdata[shownum].def[CurweaponLockinfo[shownum].curlv]+"[-] [00FF00]>> "+armourdata[shownum].def[CurweaponLockinfo[shownum].curlv+1]+"[-]";
					}else
					{
						Attinfolabel[1].text ="[E8C900]"+armourdata[shownum].def[CurweaponLockinfo[shownum].curlv]+"[-]";
					}

					upgradewi.alpha =1;
				}
				unlockwi.alpha =1;
				lockwi.alpha =0;
				salewi.alpha =0;
				if(CurweaponLockinfo[shownum].curlv<9)
				{
					upgradenum.text=""+armourdata[shownum].levelupgold[CurweaponLockinfo[shownum].curlv+1];
				}
			}
		}else
		{
			Attinfolabel[0].text ="[E8C900]"+armourdata[shownum].hp[CurweaponLockinfo[shownum].curlv]+"[-]";
			Attinfolabel[1].text ="[E8C900]"+armourdata[shownum].def[CurweaponLockinfo[shownum].curlv]+"[-]";
			upgradewi.alpha =0;
			forbidewi.alpha =1;
			unlockwi.alpha =0;
			lockwi.alpha =0;
			salewi.alpha =0;
			forbidenum.text = ""+armourdata[shownum].planelevel;
		}
		// The first armour bar steps through tenths of the gap between this slot's ratio and the
		// next, e.g. slot 2 at curlv 5: 0.5 + (0.56-0.5)*0.1*5 = 0.53.
		attdes[0] = eightratio[shownum]+(eightratio[shownum+1] - eightratio[shownum])*0.1f*CurweaponLockinfo[shownum].curlv;
		// The second bar is a linear map of def at the current level.
		attdes[1] = 0.2f+0.0011764705f*armourdata[shownum].def[CurweaponLockinfo[shownum].curlv];
		showslider = true;
		slidertime =0;
		show_star(armourdata[shownum].star);
	}
	/// <summary>
	/// Draws full and half stars: star 3.5 gives num 35, integernum 3 and a remainder, so stars 0-2
	/// are full, star 3 is a half and the rest are hidden.
	/// </summary>
	public void show_star(float star)
	{
		int num = (int)(star*10);
		int integernum = num/10;
		// Any nonzero tenths digit produces a half star, regardless of its size.
		bool ischai = (num%10)==0?false:true;
		for(int i=0;i<forstars.Length;i++)
		{
			if(i<integernum)
			{
				forstars[i].spriteName = "JS_xing2";
				forstars[i].enabled = true;
			}else if( i == integernum && ischai)
			{
				forstars[i].spriteName = "JS_banXing";
				forstars[i].enabled = true;
			}
			else
			{
				forstars[i].enabled = false;
			}
		}
	}
	/// <summary>
	/// Runs the arrow-scroll animation and the bar easing; each is independent and gated by its own
	/// flag.
	/// </summary>
	void Update()
	{
		if(scrollmoveflag)
		{
			// A press on the scroll view cancels the timed move so the user's drag takes over.
			if(planescrollview.isbepress)
			{
				scrollmoveflag = false;
				return;
			}
			// Within the duration the bar advances at a fixed rate, so a full step of 0.3 over 0.5
			// s moves 0.6 per second.
			if((Time.time-starttime )< intaltime)
			{
				planescroll.value += Time.deltaTime*scrollrate;
				// Stops the move if the bar has drifted more than one step from its target.
				if(Mathf.Abs((planescroll.value- endval))>scrollstep)
				{
					scrollmoveflag = false;
				}
			}else
			{
				// At the end of the duration the value snaps exactly to the target, removing
				// frame-time rounding.
				planescroll.value = endval;
				scrollmoveflag = false;
			}
		}
		// Each frame the fill moves a fraction deltaTime*4 of the remaining gap, so it approaches
		// attdes without overshoot; easing stops after two seconds.
		if(showslider)
		{
			for(int i=0;i<Attslider.Length;i++)
			{
				Attslider[i].fillAmount = Mathf.Lerp(Attslider[i].fillAmount,attdes[i],Time.deltaTime*4f);
			}
			slidertime+= Time.deltaTime;
			if(slidertime>= 2)
			{
				showslider = false;
				slidertime = 0;
			}
		}
	}
	/// <summary>
	/// Equips the shown slot on the current plane; the same call is made with a null button right
	/// after an unlock.
	/// </summary>
	public void OnClickequipedBtn(GameObject btn)
	{
		// Captured before the switch, since the switch overwrites equipednum with shownum.
		bool changed = equipednum != shownum;
		switch(curtype)
		{
		case weapontype.armour:
			if(equipednum!= shownum)
			{
				equipednum = shownum;
				showscroll_armour();
				equipedflag.enabled = true;
				equipedbtnflag.spriteName = "JS_anNiuHui";
				equipedAnima.ResetToBeginning();
				equipedAnima.PlayForward();
				MenuPlayerprefs.instance.save_plane_armour(CurPlane,shownum);
			}
		break;
		case weapontype.gun:
			if(equipednum!= shownum)
			{
				equipednum = shownum;
				showscroll_gun();
				equipedflag.enabled = true;
				equipedbtnflag.spriteName = "JS_anNiuHui";
				equipedAnima.ResetToBeginning();
				equipedAnima.PlayForward();
				MenuPlayerprefs.instance.save_plane_gun(CurPlane,shownum);
			}
			break;
		case weapontype.longrange:
			if(equipednum!= shownum)
			{
				equipednum = shownum;
				showscroll_gun();
				equipedflag.enabled = true;
				equipedbtnflag.spriteName = "JS_anNiuHui";
				equipedAnima.ResetToBeginning();
				equipedAnima.PlayForward();
				MenuPlayerprefs.instance.save_plane_long(CurPlane,shownum);
			}
			break;
		case weapontype.multiple:
			if(equipednum!= shownum)
			{
				equipednum = shownum;
				showscroll_gun();
				equipedflag.enabled = true;
				equipedbtnflag.spriteName = "JS_anNiuHui";
				equipedAnima.ResetToBeginning();
				equipedAnima.PlayForward();
				MenuPlayerprefs.instance.save_plane_multiple(CurPlane,shownum);
			}
			break;
		case weapontype.miss:
			if(equipednum != shownum)
			{
				equipednum = shownum;
				showscroll_YDD();
				equipedflag.enabled = true;
				equipedbtnflag.spriteName = "JS_anNiuHui";
				equipedAnima.ResetToBeginning();
				equipedAnima.PlayForward();
				MenuPlayerprefs.instance.save_plane_miss(CurPlane,shownum);
			}
			break;
		}
		// The equip sound only plays for real clicks; unlock paths pass null and have already
		// played the buy sound.
		if(changed && btn!=null)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_equiped, 0f);
		}
	}
	/// <summary>
	/// Upgrade routes by category; the miss category has no upgrade and does nothing.
	/// </summary>
	public void OnClickUpgradeBtn(GameObject btn)
	{
		switch(curtype)
		{
		case weapontype.armour:
			armourupgrade();
			break;
		case weapontype.gun:
			gunupgrade();
			break;
		case weapontype.longrange:
			gunupgrade();
			break;
		case weapontype.multiple:
			gunupgrade();
			break;
		case weapontype.miss:
			break;
		}
	}
	
	/// <summary>
	/// Buys the next armour level: the price is levelupgold[curlv+1]; on success the level is
	/// raised, saved and redrawn.
	/// </summary>
	public void armourupgrade()
	{
		// DecMoney's result decides the branch; on false nothing in the lock info changes.
		if(MenuPlayerprefs.instance.DecMoney(armourdata[shownum].levelupgold[CurweaponLockinfo[shownum].curlv+1]))
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
			// Raising curlv before saving and redrawing makes both use the new level.
			CurweaponLockinfo[shownum].curlv++;
			MenuPlayerprefs.instance.save_weapon_armour(shownum,CurweaponLockinfo[shownum]);
			armourinfoshow();
			
			// Each successful upgrade records daily task 3.
			MenuPlayerprefs.instance.savedailytask(3);
		}else
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
			MenuUIController.instance.enable_chargeui(0);
		}
	}
	/// <summary>
	/// Gun-style upgrade, saved through the save method matching curtype; anything not gun or
	/// long-range saves as multiple.
	/// </summary>
	public void gunupgrade()
	{
		if(MenuPlayerprefs.instance.DecMoney(gunmissiledata[shownum].levelupgold[CurweaponLockinfo[shownum].curlv+1]))
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
			CurweaponLockinfo[shownum].curlv++;
			if(curtype == weapontype.gun)
			{
				MenuPlayerprefs.instance.save_weapon_gun(shownum,CurweaponLockinfo[shownum]);
			}else if(curtype == weapontype.longrange)
			{
				MenuPlayerprefs.instance.save_weapon_long(shownum,CurweaponLockinfo[shownum]);
			}else
			{
				MenuPlayerprefs.instance.save_weapon_multiple(shownum,CurweaponLockinfo[shownum]);
			}
			guninfoshow();
			MenuPlayerprefs.instance.savedailytask(3);
		}else
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
			MenuUIController.instance.enable_chargeui(0);
		}
	}
	/// <summary>
	/// Unlock routes by category; every category, including miss, can be unlocked.
	/// </summary>
	public void OnClickUnlockBtn(GameObject btn)
	{
		switch(curtype)
		{
		case weapontype.armour:
			armourunlock();
			break;
		case weapontype.gun:
			gununlock();
			break;
		case weapontype.longrange:
			gununlock();
			break;
		case weapontype.multiple:
			gununlock();
			break;
		case weapontype.miss:
			missunlock();
			break;
		}
	}
	/// <summary>
	/// Unlocks a miss slot by paying in the currency its unlocktype names: 0 via DecDiamond, 1 via
	/// DecMoney, 2 via DecPiece.
	/// </summary>
	public void missunlock()
	{
		switch(YDDdata[shownum].unlocktype)
		{
		case 0:
			if(MenuPlayerprefs.instance.DecDiamond(YDDdata[shownum].unlocknum))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
				CurweaponLockinfo[shownum].islock = 0;
				MenuPlayerprefs.instance.save_weapon_miss(shownum,CurweaponLockinfo[shownum]);
				scrolllock[shownum].enabled = false;
				missinfoshow();
				// After a successful unlock the item is equipped at once through the silent equip
				// path.
				OnClickequipedBtn(null);
			}else
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
				// A failed diamond payment opens the charge panel with argument 1; failed money
				// payments use 0.
				MenuUIController.instance.enable_chargeui(1);
			}
			break;
		case 1:
			if(MenuPlayerprefs.instance.DecMoney(YDDdata[shownum].unlocknum))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
				CurweaponLockinfo[shownum].islock = 0;
				MenuPlayerprefs.instance.save_weapon_miss(shownum,CurweaponLockinfo[shownum]);
				scrolllock[shownum].enabled = false;
				missinfoshow();
				OnClickequipedBtn(null);
			}else
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
				MenuUIController.instance.enable_chargeui(0);
			}
			break;
		// Piece costs are looked up from the item's id; the slot's piece is also stored in
		// curpiece.
		case 2:
			curpiece = MenuDataController.instance.Getpiece(YDDdata[shownum].id);
			if(MenuPlayerprefs.instance.DecPiece(curpiece.id,YDDdata[shownum].unlocknum))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
				CurweaponLockinfo[shownum].islock = 0;
				MenuPlayerprefs.instance.save_weapon_miss(shownum,CurweaponLockinfo[shownum]);
				// A piece unlock additionally saves a flag for that piece id.
				MenuPlayerprefs.instance.savepieceflag(curpiece.id);
				scrolllock[shownum].enabled = false;
				missinfoshow();
				OnClickequipedBtn(null);
			}else
			{
				// Too few pieces opens the piece panel for that piece instead of the charge panel.
				MonoInstance<AudioController>.instance.play(AudioType.UI_pophit, 0f);
				MenuUIController.instance.enable_getpieceui(curpiece);
			}
			break;
		}
	}
	/// <summary>
	/// Gun-style unlock mirroring missunlock, with saving chosen by curtype and an achievement
	/// recorded on success.
	/// </summary>
	public void gununlock()
	{
		switch(gunmissiledata[shownum].unlocktype)
		{
		case 0:
			if(MenuPlayerprefs.instance.DecDiamond(gunmissiledata[shownum].unlocknum))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
				CurweaponLockinfo[shownum].islock = 0;
				if(curtype == weapontype.gun)
				{
					MenuPlayerprefs.instance.save_weapon_gun(shownum,CurweaponLockinfo[shownum]);
				}else if(curtype == weapontype.longrange)
				{
					MenuPlayerprefs.instance.save_weapon_long(shownum,CurweaponLockinfo[shownum]);
				}else
				{
					MenuPlayerprefs.instance.save_weapon_multiple(shownum,CurweaponLockinfo[shownum]);
				}
				scrolllock[shownum].enabled = false;
				guninfoshow();
				// Achievement is recorded after redrawing and before the auto-equip.
				saveachi_gun();
				OnClickequipedBtn(null);
			}else
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
				MenuUIController.instance.enable_chargeui(1);
			}
			break;
		case 1:
			if(MenuPlayerprefs.instance.DecMoney(gunmissiledata[shownum].unlocknum))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
				CurweaponLockinfo[shownum].islock = 0;
				if(curtype == weapontype.gun)
				{
					MenuPlayerprefs.instance.save_weapon_gun(shownum,CurweaponLockinfo[shownum]);
				}else if(curtype == weapontype.longrange)
				{
					MenuPlayerprefs.instance.save_weapon_long(shownum,CurweaponLockinfo[shownum]);
				}else
				{
					MenuPlayerprefs.instance.save_weapon_multiple(shownum,CurweaponLockinfo[shownum]);
				}
				scrolllock[shownum].enabled = false;
				guninfoshow();
				saveachi_gun();
				OnClickequipedBtn(null);
			}else
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
				MenuUIController.instance.enable_chargeui(0);
			}
			break;
		case 2:
			curpiece = MenuDataController.instance.Getpiece(gunmissiledata[shownum].id);
			if(MenuPlayerprefs.instance.DecPiece(curpiece.id,gunmissiledata[shownum].unlocknum))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
				CurweaponLockinfo[shownum].islock = 0;
				MenuPlayerprefs.instance.savepieceflag(curpiece.id);
				if(curtype == weapontype.gun)
				{
					MenuPlayerprefs.instance.save_weapon_gun(shownum,CurweaponLockinfo[shownum]);
				}else if(curtype == weapontype.longrange)
				{
					MenuPlayerprefs.instance.save_weapon_long(shownum,CurweaponLockinfo[shownum]);
				}else
				{
					MenuPlayerprefs.instance.save_weapon_multiple(shownum,CurweaponLockinfo[shownum]);
				}
				scrolllock[shownum].enabled = false;
				guninfoshow();
				saveachi_gun();
				OnClickequipedBtn(null);
			}else
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_pophit, 0f);
				MenuUIController.instance.enable_getpieceui(curpiece);
			}
			break;
		}
	}
	/// <summary>
	/// Adds one to an item achievement whose id depends on the category: 3 gun, 4 long-range, 5
	/// multiple.
	/// </summary>
	public void saveachi_gun()
	{
		switch(curtype)
		{
		case weapontype.gun:
			MenuPlayerprefs.instance.saveitemachi(3,1);
			break;
		case weapontype.longrange:
			MenuPlayerprefs.instance.saveitemachi(4,1);
			break;
		case weapontype.multiple:
			MenuPlayerprefs.instance.saveitemachi(5,1);
			break;
		}
	}
	/// <summary>
	/// Armour unlock mirroring missunlock, saved through save_weapon_armour.
	/// </summary>
	public void armourunlock()
	{
		switch(armourdata[shownum].unlocktype)
		{
		case 0:
			if(MenuPlayerprefs.instance.DecDiamond(armourdata[shownum].unlocknum))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
				CurweaponLockinfo[shownum].islock = 0;
				MenuPlayerprefs.instance.save_weapon_armour(shownum,CurweaponLockinfo[shownum]);
				scrolllock[shownum].enabled = false;
				armourinfoshow();
				OnClickequipedBtn(null);
			}else
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
				MenuUIController.instance.enable_chargeui(1);
			}
			break;
		case 1:
			if(MenuPlayerprefs.instance.DecMoney(armourdata[shownum].unlocknum))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
				CurweaponLockinfo[shownum].islock = 0;
				MenuPlayerprefs.instance.save_weapon_armour(shownum,CurweaponLockinfo[shownum]);
				scrolllock[shownum].enabled = false;
				armourinfoshow();
				OnClickequipedBtn(null);
			}else
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
				MenuUIController.instance.enable_chargeui(0);
			}
			break;
		case 2:
			curpiece =MenuDataController.instance.Getpiece(armourdata[shownum].id);
			if(MenuPlayerprefs.instance.DecPiece(curpiece.id,armourdata[shownum].unlocknum))
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0f);
				CurweaponLockinfo[shownum].islock = 0;
				MenuPlayerprefs.instance.savepieceflag(curpiece.id);
				MenuPlayerprefs.instance.save_weapon_armour(shownum,CurweaponLockinfo[shownum]);
				scrolllock[shownum].enabled = false;
				armourinfoshow();
				OnClickequipedBtn(null);
			}else
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_pophit, 0f);
				MenuUIController.instance.enable_getpieceui(curpiece);
			}
			break;
		}
	}
	/// <summary>
	/// Opens the piece panel for curpiece when the shown item unlocks with pieces; curpiece is the
	/// one set when the info method last drew a locked piece-cost slot.
	/// </summary>
	public void OnClickpiecebtn(GameObject btn)
	{
		if(curtype == weapontype.armour)
		{
			if(armourdata[shownum].unlocktype ==2)
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_pophit, 0f);
				MenuUIController.instance.enable_getpieceui(curpiece);
			}
		}else if(curtype == weapontype.miss)
		{
			if(YDDdata[shownum].unlocktype ==2)
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_pophit, 0f);
				MenuUIController.instance.enable_getpieceui(curpiece);
			}
		}else
		{
			if(gunmissiledata[shownum].unlocktype ==2)
			{
				MonoInstance<AudioController>.instance.play(AudioType.UI_pophit, 0f);
				MenuUIController.instance.enable_getpieceui(curpiece);
			}
		}
	}
	/// <summary>
	/// Starts a timed scroll one step left; ignored while a move runs or the bar is already at 0.
	/// </summary>
	public void OnClickleftBtn(GameObject btn)
	{
	if(scrollmoveflag || planescroll.value == 0)
		return;
		scrollmoveflag = true;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
		starttime = Time.time;
		intaltime = 0.5f;
		// Negative rate: one full step in intaltime seconds.
		scrollrate = -scrollstep/intaltime;
		endval = planescroll.value-scrollstep; 

		// Near the start the move is shortened to stop at 0 at the same speed, e.g. value 0.2
		// gives 0.2/0.3*0.5, about 0.33 s.
		if(planescroll.value<scrollstep)
		{
			intaltime = planescroll.value/scrollstep*intaltime;
			endval = 0;
		}
		
	}
	/// <summary>
	/// Mirror of OnClickleftBtn toward 1.
	/// </summary>
	public void OnClickrightBtn(GameObject btn)
	{
		if(scrollmoveflag || planescroll.value == 1)
			return;
		scrollmoveflag = true;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0f);
		starttime = Time.time;
		intaltime = 0.5f;
		scrollrate = scrollstep/intaltime;
		endval = planescroll.value+scrollstep; 
		// Near the end the duration shrinks to the remaining distance, e.g. value 0.9 gives
		// 0.1/0.3*0.5, about 0.17 s, ending at 1.
		if(1-planescroll.value<scrollstep)
		{
			intaltime = (1-planescroll.value)/scrollstep*intaltime;
			endval = 1;
		}
	}
	/// <summary>
	/// Shows each arrow indicator unless the bar is within 0.01 of that end, e.g. value 0.005 hides
	/// only the left one.
	/// </summary>
	public void ChangeScroll()
	{
		if(planescroll.value>=0.01f)
		{
			leftflag.enabled = true;
		}else
		{
			leftflag.enabled = false;
		}
		if(planescroll.value <= 0.99f)
		{
			rightflag.enabled = true;
		}else
		{
			rightflag.enabled =false;
		}
	}

	/// <summary>
	/// Slot buttons are matched by object name, "item1" through "item10" giving slots 0 to 9; a
	/// button with any other name changes nothing.
	/// </summary>
	public void onclickitemBtn(GameObject btn)
	{
		for(int i=0;i<10;i++)
		{
			if(btn.name.Equals("item"+(i+1)))
			{
				shownum = i;
				itemfun();
				return;
			}
		}
	}
	/// <summary>
	/// Last slot rendered by a click; -1 until init_ui_info first sets it.
	/// </summary>
	private int preshow = -1;
	/// <summary>
	/// Re-renders details for a newly chosen slot with a click sound; choosing the slot already
	/// shown does nothing.
	/// </summary>
	public void itemfun()
	{
		if(preshow == shownum)
			return;

		preshow = shownum;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
		switch(curtype)
		{
		case weapontype.armour:
			armourinfoshow();
			break;
		case weapontype.gun:
			guninfoshow();
			break;
		case weapontype.longrange:
			guninfoshow();
			break;
		case weapontype.multiple:
			guninfoshow();
			break;
		case weapontype.miss:
			missinfoshow();
			break;
		}
	}
	/// <summary>
	/// CurPlane has to be set before init_ui_info, which indexes the plane arrays with it.
	/// </summary>
	public void enable(int num)
	{
		CurPlane = num;
		init_ui_info();
	}
	/// <summary>
	/// Hands the sale button straight to the menu controller's sale panel.
	/// </summary>
	public void OnClickOnSaleBtn(GameObject btn)
	{
		MenuUIController.instance.AutoSaleui();
	}
}
