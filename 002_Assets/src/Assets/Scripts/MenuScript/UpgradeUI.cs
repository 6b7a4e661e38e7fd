/*
 * Drives a five-tab upgrade panel for one plane. enable stores the plane index, lets every
 * WeaponItem load that plane, greys the tabs beyond the plane's weapon count and opens the first
 * tab. The tab buttons switch which item object is shown through change_item. Opening and closing
 * the panel also toggle the video-reward icon and the free-coin flag.
 */
using UnityEngine;

public class UpgradeUI : MonoBehaviour {
	private GameObject uiobj;
	
	public UIEventListener armourbtn;
	public UIEventListener machinebtn;
	public UIEventListener multiplemissilebtn;
	public UIEventListener longmissilebtn;
	public UIEventListener missilelurebtn;
	
	public UISprite[] btnitemflag;
	public UISprite[] btnsprite;
	public GameObject[] itemobj;
	public WeaponItem[] weaponitem;
	
	private int CurPlane;
	
	private int curitemnum=-1;
	
	public UILabel[] weaponname;
	// Use this for initialization
	void Start () {
		armourbtn.onClick=clickarmour;
		machinebtn.onClick=clickmachine;
		multiplemissilebtn.onClick=clickmultiple;
		longmissilebtn.onClick=clicklong;
		missilelurebtn.onClick=clickmissilelure;
	}
	
	public void init_ui_info(int planeindex)
	{
		for(int i=0;i<weaponitem.Length;i++)
		{
			weaponitem[i].enable(planeindex);
			
			// Tab i is unlocked when i+1 is within the plane's weapons count; with a count of 3,
			// tabs 0 to 2 stay white and tabs 3 and 4 turn grey.
			if(i+1<=MenuDataController.instance.PlaneData[planeindex].weapons)
			{
				btnsprite[i].spriteName="QH_biaoQianWeiXuanZhong";
				weaponname[i].color = Color.white;
			}
			else
			{
				btnsprite[i].spriteName="QH_biaoQianWeiXuanZhongHui";
				weaponname[i].color=Color.gray;
			}
		}
		
		change_item(0);//默认防护
	}
	
	public void clickarmour(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		change_item(0);
	}
	
	public void clickmachine(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		change_item(1);
	}
	
	public void clickmultiple(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		change_item(2);
	}
	
	public void clicklong(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		change_item(3);
	}
	
	public void clickmissilelure(GameObject btn)
	{
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		change_item(4);
	}
	
	public void change_item(int itemnum)
	{
		// Reselecting the open tab does nothing, so its scroll position is kept; disable sets
		// curitemnum back to -1 so the next enable reopens tab 0 and resets its scroll.
		if(curitemnum==itemnum)
			return;
		curitemnum=itemnum;
		// btnitemflag, itemobj and weaponitem are indexed together, so they need matching lengths.
		for(int i=0;i<btnitemflag.Length;i++)
		{
			if(i==itemnum)
			{
				btnitemflag[i].enabled=true;
				NGUITools.SetActive(itemobj[i],true);
			}
			else
			{
				btnitemflag[i].enabled=false;
				NGUITools.SetActive(itemobj[i],false);
			}
		}
		weaponitem[itemnum].resetScroll();//恢复初始状态
	}
	
	public void enable(int planeindex)
	{
		if(uiobj==null)
		{
			uiobj=gameObject;			
		}
		NGUITools.SetActive(uiobj,true);
		CurPlane=planeindex;
		init_ui_info(CurPlane);
		Debug.Log("+++ UpgradeUI.enable()");
		
		AdVedioCallBack.Instance.needFreeCoin=true;
		AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.UpgradeIcon);
	}
	
	public void disable()
	{
		AdVedioCallBack.Instance.needFreeCoin=false;
		Adunion4Unity.Instance.HiddenVideoIcon();
		curitemnum=-1;//重启变量
		NGUITools.SetActive(uiobj,false);
	}
}
