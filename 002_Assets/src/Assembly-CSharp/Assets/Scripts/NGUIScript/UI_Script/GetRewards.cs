/*
 * Shows a reward popup for one level box and grants its rewards when claimed. enable looks up the
 * box in MenuDataController.instance.levelboxdata by id, fills the labels, lays out two or three
 * items, shrinks the panel and schedules playanima to scale it in. The isshow flag lets only the
 * first claim click after each enable call save_info, which adds the same amounts to
 * MenuPlayerprefs. The popup then plays its animation backwards, and disable runs once the clip
 * length has passed.
 */
using UnityEngine;

public class GetRewards : MonoBehaviour {

	public UIEventListener claimbtn;
	
	public Animation scaleanima;
	
	GameObject objui;
	
	bool isshow;

	public GameObject[] itemobjs;
	public UILabel[] rewardlabels;
	public LevelBox curlevelbox;
	/// <summary>
	/// Set in enable and read by save_info, so the popup shows and grants the same section of the
	/// box.
	/// </summary>
	bool is_one;
	// Use this for initialization
	void Start () {
		claimbtn.onClick=OnClickclaimBtn;
		
	}
	public void enable(int rewardid,bool isone)
	{
		isshow=true;
		is_one=isone;
		if(objui==null)
			objui=this.gameObject;
		UnityVersionUtil.SetActiveRecursive(objui,true);
		curlevelbox=MenuDataController.instance.levelboxdata[rewardid];
		if(isone)
		{
			// Label 0 shows the entry that save_info grants as money and label 1 the entry it
			// grants as diamonds, so label order and data order differ.
			rewardlabels[0].text=""+curlevelbox.boxone[1].num;
			rewardlabels[1].text=""+curlevelbox.boxone[0].num;
			UnityVersionUtil.SetActiveRecursive(itemobjs[2],false);
			itemobjs[0].transform.localPosition=new Vector3(-50f,0f,0f);
			itemobjs[1].transform.localPosition=new Vector3(50f,0f,0f);
		}
		else
		{
			rewardlabels[0].text=""+curlevelbox.boxtwo[1].num;
			rewardlabels[1].text=""+curlevelbox.boxtwo[0].num;
			rewardlabels[2].text=""+curlevelbox.boxtwo[2].num;
			itemobjs[0].transform.localPosition=new Vector3(-90f,0f,0f);
			itemobjs[1].transform.localPosition=Vector3.zero;
			itemobjs[2].transform.localPosition=new Vector3(90f,0f,0f);
		}
		
		scaleanima.transform.localScale=new Vector3(0.1f,0.1f,0.1f);
		Invoke("playanima",Time.deltaTime*2f);
	}
	public void playanima()
	{
		scaleanima["PopWinAnimation"].time=0;
		scaleanima["PopWinAnimation"].speed=1;
		scaleanima.Play();
	}
	
	public void OnClickclaimBtn(GameObject btn)
	{
		if(!isshow)
			return;
		isshow=false;
		save_info();
		
		MonoInstance<AudioController>.instance.play(AudioType.UI_getdiamond);
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1;
		scaleanima.Play();
		Invoke("disable", scaleanima.clip.length);
	}

	public void save_info()
	{
		if(is_one)
		{
			MenuPlayerprefs.instance.AddDiamod(curlevelbox.boxone[0].num);
			MenuPlayerprefs.instance.AddMoney(curlevelbox.boxone[1].num);
		}
		else
		{
			MenuPlayerprefs.instance.AddDiamod(curlevelbox.boxtwo[0].num);
			MenuPlayerprefs.instance.AddMoney(curlevelbox.boxtwo[1].num);
			MenuPlayerprefs.instance.Addbox(curlevelbox.boxtwo[2].num);
		} 
	}
	
	public void disable()
	{
		scaleanima.transform.localScale=new Vector3(0.1f,0.1f,0.1f);
		MenuBackController.instance.BackMenuUIstate();
		NGUITools.SetActive(objui, false);
	}
}
