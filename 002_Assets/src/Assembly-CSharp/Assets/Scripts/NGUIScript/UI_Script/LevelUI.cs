/*
 * Shows one page of six level items at a time, with pages numbered 0 to 7, and slides between
 * neighbouring pages. show_info reads a packed number per page from MenuPlayerprefs: its six
 * lowest decimal digits set each item's state, and the part above them decides whether the next
 * arrow shows. The arrow handlers update curbiglevelnum at once, refresh the items and start two
 * position tweens. scrollmoveflag blocks further clicks until Update has counted timerange
 * seconds, disabled the outgoing page and snapped the incoming one to the centre.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelUI : MonoBehaviour {
	
	GameObject uiobj;

	public List<biglevel> biglevels;

	public List<level_item_ui> levelitems;
	
	public Transform root;
	
	public bool runflag;
	
	public UIEventListener lastbtn;
	public UIEventListener nextbtn;
	public UIWidget lastwi;
	public UIWidget nextwi;
	int curbiglevelnum;
	
	
	/// <summary>
	/// Off-screen start and end points for pages that slide in or out.
	/// </summary>
	Vector3 leftpos=new Vector3(-1000f,0,0);
	
	Vector3 rightpos=new Vector3(1000,0,0);
	
	
	public TweenPosition[] animaPos;
	
	bool scrollmoveflag;
	
	int startindex;
	int endindex;
	
	float timerange=1.1f;
	float temptime;
	// Use this for initialization
	void Start () {
		lastbtn.onClick=onclicklastbtn;
		nextbtn.onClick=onclicknextbtn;
	}
	
	public void init_ui_info()
	{
		for(int i=0;i<biglevels.Count;i++)
		{
			// Tweens are stopped so that opening the screen places the pages without animating
			// them.
			animaPos[i].enabled=false;
			if(i==curbiglevelnum)
			{
				biglevels[i].enable();
				animaPos[i].transform.localPosition=Vector3.zero;
			}
			else
			{
				biglevels[i].disable();
			}
		}
		show_info();
	}
	public void show_info()
	{
		if(curbiglevelnum<0)
			return;
		MenuPlayerprefs.instance.readAllLevel();
		int unlockloclevel=MenuPlayerprefs.instance.biglevelinfo[curbiglevelnum];
		int curopenbiglevel=MenuPlayerprefs.instance.curgamelevel;
		// For example 1012210 keeps 12210, which gives the six items the states 0, 1, 2, 2, 1 and
		// 0, starting from the lowest digit.
		unlockloclevel=unlockloclevel%1000000;
		for(int i=curbiglevelnum*6;i<curbiglevelnum*6+6;i++)
		{
			levelitems[i].showUI(unlockloclevel%10,curopenbiglevel);
			unlockloclevel/=10;
		}
		if(curbiglevelnum>=1)
		{
			lastwi.alpha=1f;
		}
		else
		{
			lastwi.alpha=0;
		}
		// The bound keeps the lookup of the following page within pages 0 to 7.
		if( curbiglevelnum+1<=7)
		{
			if(MenuPlayerprefs.instance.biglevelinfo[curbiglevelnum+1]/1000000==1)
			{
				nextwi.alpha=1f;
			}
			else
			{
				nextwi.alpha=0;
			}
		}
		else
		{
			nextwi.alpha=0;
		}
	}
	public void onclicklastbtn(GameObject btn)
	{
		if(curbiglevelnum>0&&!scrollmoveflag)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
			scrollmoveflag=true;
			startindex=curbiglevelnum;
			endindex=curbiglevelnum-1;
			animaPos[startindex].from=Vector3.zero;
			animaPos[startindex].to=rightpos;
			// One second, shorter than the 1.1 seconds Update waits, so each tween ends before the
			// old page is disabled.
			animaPos[startindex].duration=timerange-0.1f;
			animaPos[startindex].ResetToBeginning();
			
			animaPos[endindex].from=leftpos;
			animaPos[endindex].to=Vector3.zero;
			animaPos[endindex].duration=timerange-0.1f;
			animaPos[endindex].ResetToBeginning();
			biglevels[endindex].enable();
			// Decremented before show_info so the incoming page's items are filled while it slides
			// in.
			curbiglevelnum--;
			show_info();
			animaPos[startindex].PlayForward();
			animaPos[endindex].PlayForward();
			temptime=0f;
		}
	}
	public void onclicknextbtn(GameObject btn)
	{
		if(curbiglevelnum<7&&!scrollmoveflag)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1);
			scrollmoveflag=true;
			startindex=curbiglevelnum;
			endindex=curbiglevelnum+1;
			animaPos[startindex].from=Vector3.zero;
			animaPos[startindex].to=leftpos;
			animaPos[startindex].duration=timerange-0.1f;
			animaPos[startindex].ResetToBeginning();
			
			animaPos[endindex].from=rightpos;
			animaPos[endindex].to=Vector3.zero;
			animaPos[endindex].duration=timerange-0.1f;
			animaPos[endindex].ResetToBeginning();
			biglevels[endindex].enable();
			curbiglevelnum++;
			show_info();
			animaPos[startindex].PlayForward();
			animaPos[endindex].PlayForward();
			temptime=0f;
		}
	}

	// Update is called once per frame
	void Update () {
		if(scrollmoveflag)
		{
			temptime+=Time.deltaTime;
			if(temptime>=timerange)
			{
				scrollmoveflag=false;
				temptime=0;
				biglevels[startindex].disable();
				animaPos[endindex].transform.localPosition=Vector3.zero;
			}
		}
	}
	
	
	
	public void enable(int level_index)
	{
		if(uiobj==null)
			uiobj=this.gameObject;
		NGUITools.SetActive(uiobj, true);
		curbiglevelnum=level_index;
		init_ui_info();
		scrollmoveflag=false;
	}

	public void disable()
	{
		NGUITools.SetActive(uiobj, false);
	}
}
