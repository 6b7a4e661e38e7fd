/*
 * Shows a popup listing where a given piece can be obtained. enable builds the list in a fixed
 * order: level sources, one box entry (curlv -5, unlocked), then challenge sources. It reuses the
 * GotoItem rows in havelist, creates missing rows from orgitem 40 units apart, and destroys extra
 * rows. It then resets the scroll and plays the pop animation. Closing plays the animation
 * backward, then disable pops the menu state and hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class GetPieceUI : MonoBehaviour {

	public List<gotoinfo > levellist=new List<gotoinfo >();
	public List<gotoinfo > challengelist=new List<gotoinfo >();


	// 将所有的item加载进去
	public UIEventListener closebtn;
	
	public UISprite pieceflag;
	public Animation scaleanima;
	public Transform parenttra;
	public UIScrollView scroview;
	public UIScrollBar scrobar;
	public GameObject orgitem;
	
	public GotoItem tempgoto;
	// passive item info
	private GameObject tempobj;
	public List<GotoItem> havelist;
	
	private GameObject objui;
	bool isshow=false;
	
	// Use this for initialization
	void Start () {
		closebtn.onClick=OnClickcloseBtn;
	}
	

	
	// info pass
	public void enable(PieceData pd){
		isshow=true;
		pieceflag.spriteName="GY_SP_"+pd.id;
		// get the data String
		levellist=MenuDataController.instance.Getpiecelevel(pd.id);
		challengelist=MenuDataController.instance.Getpiecechallenge(pd.id);
		gotoinfo boxgoto=new gotoinfo();
		boxgoto.islock=false;
		boxgoto.curlv=-5;
		levellist.Add(boxgoto);
		for(int i=0;i<challengelist.Count;i++){
			levellist.Add(challengelist[i]);
		}
		for(int i=0;i<levellist.Count;i++){
			if(i>=havelist.Count){
				tempobj=Instantiate(orgitem)as GameObject;
				tempobj.transform.parent=parenttra;
				tempobj.transform.localPosition=new Vector3(0,-40*i,0);
				tempobj.transform.localScale=new Vector3(1,1,1);
				tempobj.name="item"+i;
				tempgoto=tempobj.GetComponent<GotoItem>();
				tempgoto.enable(levellist[i]);
				havelist.Add(tempgoto);
				
			}
			else{
				havelist[i].enable(levellist[i]);
			}
		}
		int num=havelist.Count;
		if(havelist.Count>levellist.Count){
			// Always removes at index levellist.Count, so 8 rows with 5 entries remove 3.
			for(int i=levellist.Count ;i<num;i++){
				tempgoto=havelist[levellist.Count ];
				havelist.RemoveAt(levellist.Count);
				Destroy(tempgoto.gameObject);
			}
		}
		if(objui==null){
			objui=this.gameObject;
		}
		
		UnityVersionUtil.SetActiveRecursive(objui,true);
		scaleanima.transform.localScale=new Vector3(0.1f,0.1f,0.1f);
		scrobar.value=-1;
		scroview.ResetPosition();
		// Starts the pop animation after two frames' worth of time, once the popup is active and
		// shrunk.
		Invoke("playanima",Time.deltaTime *2);
	}
	public void playanima(){
		scaleanima["PopWinAnimation"].time=0;
		scaleanima["PopWinAnimation"].speed=1;
		scaleanima.Play();
	}
	
	public void OnClickcloseBtn(GameObject btn){
		if(!isshow){
			return;
		}
		isshow=false;

		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		scaleanima["PopWinAnimation"].time =scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed=-1;
		scaleanima.Play();
		// The popup is hidden only after the reversed clip ends. isshow blocks repeated closes.
		Invoke("disable",scaleanima.clip.length);
	}
	
	
	
	public void disable(){
		scaleanima.transform.localScale=new Vector3(0.1f,0.1f,0.1f);

		MenuBackController.instance.BackMenuUIstate();

		NGUITools.SetActive(objui,false);
	}
}
