/*
 * Fills one cell of a seven-day bonus row and claims its reward. enable stores the day and
 * BonusData and picks the reward sprite, size and text by data.type, using larger sizes for the
 * cell at index 6. It also marks the cell as claimed or claimable from alday. A click claims only
 * when the cell is marked claimable, then grants the reward through MenuPlayerprefs, plays effects
 * and refreshes the main menu hint.
 */
using UnityEngine;
public class DailyBonusItem : MonoBehaviour {
	public int dailyindex;
	public UIEventListener claimbtn;
	public UILabel titlename;
	public UISprite getrewardsp,selectsp,yessp;
	public TweenScale yesanima;
	public UILabel getnumlabel;
	public BonusData curbonusdata;
	private int curday;
	private void Start()
	{
		claimbtn.onClick = OnClickClaimBtn;
	}
	public void enable(int index,BonusData data,int dayco,int alday)
	{
		curday = dayco;
		dailyindex = index;
		curbonusdata = data;
		titlename.text = "Day"+(index+1);
		if (index != 6) {
			switch (data.type) {
			case 0:
				getrewardsp.spriteName="GY_zuanShi_03";
				getrewardsp.SetDimensions(66,48);
				getrewardsp.transform.localPosition = new Vector3(0,-5.5f,0);
				getnumlabel.text=""+data.num;
				break;
			case 1:
				getrewardsp.spriteName="CZ_jinBi_02";
				getrewardsp.SetDimensions(60,46);
				getrewardsp.transform.localPosition = new Vector3(0,-5f,0);
				getnumlabel.text=""+data.num;
				break;
			// Type 3 covers two item rewards told apart by num, 4 and 131. Any other num leaves
			// the sprite unchanged.
			case 3:
				if(data.num == 4)
				{
					getrewardsp.spriteName = "GY_SP_0";
					getrewardsp.SetDimensions(58,52);
					getrewardsp.transform.localPosition = new Vector3(0,-5f,0);
					getnumlabel.text="3";
				}else if(data.num == 131)
				{
					getrewardsp.spriteName = "ZB_duoMuBiaoDaoDan_02";
					getrewardsp.SetDimensions(74,37);
					getrewardsp.transform.localPosition = new Vector3(0,-5f,0);
					getnumlabel.text="M_Through";
				}
				break;
			}
		}else{
			switch (data.type) {
			case 0:
				getrewardsp.spriteName="GY_zuanShi_03";
				getrewardsp.SetDimensions(80,58);
				getrewardsp.transform.localPosition = new Vector3(0,-5.5f,0);
				getnumlabel.text=""+data.num;
				break;
			case 1:
				getrewardsp.spriteName="CZ_jinBi_02";
				getrewardsp.SetDimensions(80,62);
				getrewardsp.transform.localPosition = new Vector3(0,-5f,0);
				getnumlabel.text=""+data.num;
				break;
			case 3:
				 if(data.num == 131)
				{
					getrewardsp.spriteName = "ZB_duoMuBiaoDaoDan_02";
					getrewardsp.SetDimensions(102,51);
					getrewardsp.transform.localPosition = new Vector3(0,-5f,0);
					getnumlabel.text="M_Through";
				}
				break;
			}
		}
		// With dayco -1, every day up to and including alday is ticked. Otherwise earlier days are
		// ticked and day alday is claimable, so alday 2 ticks days 0 and 1 and selects day 2.
		if (dayco == -1) {
			if(alday>=index)
			{
				yessp.enabled=true;
			}
		}else{
			if(alday==index)
			{
				selectsp.enabled=true;
			}
			if(alday>index)
			{
				yessp.enabled=true;
			}
		}
	}
	public void OnClickClaimBtn(GameObject btn)
	{
		if (selectsp.enabled) {
			Platform.SetBonusCount();
			yessp.enabled=true;
			yesanima.PlayForward();
			// Clearing the claimable mark makes a repeat click fall through to the else branch
			// instead of granting again.
			selectsp.enabled=false;
			switch (curbonusdata.type) {
			case 0:
				MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond);
				MenuPlayerprefs.instance.AddDiamod(curbonusdata.num);
				MenuUIController.instance.enable_effectui(getrewardsp.transform.position, 1);
				break;
			case 1:
				MonoInstance<AudioController>.instance.play(AudioType.UI_getmoney);
				MenuPlayerprefs.instance.AddMoney(curbonusdata.num);
				MenuUIController.instance.enable_effectui(getrewardsp.transform.position, 0);		
				break;
			case 3:
				MonoInstance<AudioController>.instance.play(AudioType.UI_equiped);
				if(curbonusdata.num == 4)
				{
					MenuPlayerprefs.instance.addpiece(0,3);
				} else if(curbonusdata.num == 131)
				{
					MenuPlayerprefs.instance.save_multiple_bonus();
				}
				break;
			}
			// When Platform reports 6 bonuses already got, setbonusfirst(2) is stored.
			if (Platform.GetBonusAlreadyGot () == 6) {
				MenuPlayerprefs.instance.setbonusfirst(2);
			}
			Platform.flurryEvent_main(0,curday);
			MenuUIController.instance.mainui.dis_dailyhint();
		} else{
			// A piece reward that can't be claimed opens the piece panel for piecedata[0] instead.
			if (curbonusdata.type == 3 && curbonusdata.num == 4){
				MenuUIController.instance.enable_pieceui(MenuDataController.instance.piecedata[0]);
			}
		}
	}
}
