/*
 * Fills a level's start panel and launches the level. enable shows the panel and calls
 * init_ui_info, which reads saved stars from MenuPlayerprefs and the level's rules, rewards and
 * drops from MenuDataController. The start button then spends the level's energy and moves to the
 * next scene, or opens the charge panel when energy is short. curlevelinfo, levelnum and
 * islevelfirst are set by init_ui_info and read by OnClickstartBtn, so the panel must be enabled
 * before the button is pressed.
 */
using UnityEngine;

public class StartUI : MonoBehaviour {
	private GameObject uiobj;
	
	public UILabel titlename;
	public UISprite[] bigstar;
	public UISprite[] smallstar;
	public UILabel[] starinfo;
	
	public UIEventListener startbtn;
	
	public UILabel energylabel;
	public UILabel explabel;
	public UILabel moneylabel;
	
	public GameObject[] getobj;
	public Piece_item[] getpieceitem;
	private level_info curlevelinfo;
	private int levelnum;
	private int islevelfirst;
	
	// Use this for initialization
	void Start () {
		
		startbtn.onClick+=OnClickstartBtn;
	}
	
	public void init_ui_info(int num)
	{
		levelnum=num;
		MenuPlayerprefs.instance.readAllLevel();
		
		islevelfirst=MenuPlayerprefs.instance.getlevel_first(num);
		
		// Each decimal digit, lowest first, stands for one star, and a nonzero digit lights the
		// matching small star. For 101, stars 0 and 2 light and starnum is 2, so the first two big
		// stars show whichever small ones were earned.
		int onlylevelstar=MenuPlayerprefs.instance.levelstar[num];
		int starnum=0;
		for(int i=0;i<3;i++)
		{
			if(onlylevelstar%10!=0)
			{
				starnum++;
				smallstar[i].enabled=true;
			}
			else
				smallstar[i].enabled=false;
			onlylevelstar/=10;
		}
		for(int i=0;i<3;i++)
		{
			if(i<starnum)
				bigstar[i].enabled=true;
			else
				bigstar[i].enabled=false;
		}						
		
		curlevelinfo=MenuDataController.instance.levelinfo[num];
		
		LevelStar curlevelstarinfo=new LevelStar();
		
		for(int i=0;i<3;i++)
		{
			// starid holds three indices into the star condition table; type picks the text and
			// sontype is its parameter.
			curlevelstarinfo=MenuDataController.instance.starinfo[curlevelinfo.starid[i]];
			starinfo[i].text=string.Concat((i+1),". ");
			
			switch(curlevelstarinfo.type)
			{
				case 1:
					starinfo[i].text+="complete the level";
					break;
				case 2:
					starinfo[i].text+="at least "+curlevelstarinfo.sontype+"% HP";
					break;
				case 3:
					switch(curlevelstarinfo.sontype)
					{
					case 0:
						starinfo[i].text+="kill all enemy";
						break;
					case 1:
						starinfo[i].text+="shoot down all the fighters";
						break;
					case 2:
						starinfo[i].text+="destroy all buildings";
						break;
					case 3:
						starinfo[i].text+="destroy all warships";
						break;
				
					}
					break;
					
				case 4:
					switch(curlevelstarinfo.sontype)
					{
					case 0:
						starinfo[i].text+="protect all friendly units";
						break;
					case 1:
						starinfo[i].text+="protect all friendly fighters";
						break;
					case 2:
						starinfo[i].text+="protect all friendly buildings";
						break;
					case 3:
						starinfo[i].text+="protect all friendly warships";
						break;
				
					}
					break;
				case 5:
					// sontype is in seconds and integer division by 60 drops the rest, so 180
					// gives 3 min and 150 gives 2 min.
					starinfo[i].text+="finish the level in "+curlevelstarinfo.sontype/60+" min";
					break;
				case 6:
					starinfo[i].text+="latent task success";
					break;
				case 7:
					starinfo[i].text+="success the speed competition";
					break;
				default:
					break;
			}
		}
		energylabel.text="-"+curlevelinfo.energy;
		explabel.text=""+curlevelinfo.success_exp;
		moneylabel.text=""+curlevelinfo.success_gold;
		
		// Six levels per chapter, so num 7 gives "level2-2".
		titlename.text=string.Concat("level",num/6+1,"-",num%6+1);
		
		PieceData tmppieceinfo;
		for(int i=0;i<2;i++)
		{
			// A dropid of -1 hides that reward slot; otherwise the slot shows one of the dropped
			// piece.
			if(curlevelinfo.dropitem[i].dropid!=-1)
			{
				tmppieceinfo=MenuDataController.instance.Getdroppiece(curlevelinfo.dropitem[i].dropid);
				getpieceitem[i].enable(tmppieceinfo,1);
			}
			else
			{
				NGUITools.SetActive(getobj[i],false);
			}
		}
	}
	
	public void OnClickstartBtn(GameObject btn)
	{
		if(MenuPlayerprefs.instance.DecEnergy(curlevelinfo.energy))
		{
			// The extra event and the saved first-entry flag happen only on the first entry.
			if(islevelfirst==1)
			{			
				Platform.flurryEvent_level(levelnum,0);   //玩家第一次进该关
				MenuPlayerprefs.instance.SetLevel_first(levelnum);
			}
			Platform.flurryEvent_level(levelnum,1);		//玩家进入关卡
			GlobalInf.gamemode=TASKMODE.level;
			GlobalInf.CurrentLevel=levelnum;
			
			MenuUIController.instance.nextscene();
		}
		else
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1,0);
			MenuUIController.instance.enable_chargeui(2);
		}
	}
	
	public void enable(int curlv)
	{
		Debug.Log("+++ StartUI.enable");
		if(uiobj==null)
		{
			uiobj=gameObject;			
		}
		NGUITools.SetActive(uiobj,true);
		init_ui_info(curlv);
	}
	
	public void disable()
	{
		NGUITools.SetActive(uiobj,false);
	}
}
