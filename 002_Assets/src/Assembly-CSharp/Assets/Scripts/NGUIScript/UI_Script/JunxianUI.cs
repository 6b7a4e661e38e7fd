/*
 * Shows the player's rank popup from the data returned by MenuPlayerprefs.instance.GetExp().
 * enable activates the object, fills the widgets through initinfo, shrinks the panel and schedules
 * animplay to scale it in. The close button acts once per showing because of isshow: it plays the
 * animation backwards and calls disable after the clip length.
 */
using UnityEngine;

public class JunxianUI : MonoBehaviour {

	public UIEventListener closebtn;
	public Animation scaleanima;
	public UISlider expslider;
	public UISprite currankflag;
	public UILabel name_label;
	public UILabel exp_label;
	public UISprite[] selectflag;
	public UISlider infoslider;
	GameObject objui;
	
	bool isshow;
	// Use this for initialization
	void Start () {
		closebtn.onClick=OnClickcloseBtn;
		
	}
	
	public void enable()
	{
		if(objui==null)
			objui=this.gameObject;
		UnityVersionUtil.SetActiveRecursive(objui,true);
		initinfo();
		isshow=true;
		scaleanima.Stop();
		scaleanima.transform.localScale=new Vector3(0.1f,0.1f,0.1f);
		Invoke("animplay",Time.deltaTime*2f);
	}
	public void animplay()
	{
		scaleanima["PopWinAnimation"].time=0;
		scaleanima["PopWinAnimation"].speed=1;
		scaleanima.Play();
	}
	
	public void initinfo()
	{
		expdata expinfo=MenuPlayerprefs.instance.GetExp();
		name_label.text=expinfo.name;
		
		if(expinfo.level>=19)
		{
			expslider.value=1f;
			exp_label.text="";
			currankflag.spriteName="19."+expinfo.name;
			selectflag[18].enabled=true;
			currankflag.SetDimensions(60,52);
		}
		else
		{
			// Fraction of the current level filled, so 30 of 120 experience gives 0.25.
			expslider.value=(float)(expinfo.curexp)/(float)(expinfo.maxexp);
			exp_label.text=""+expinfo.curexp+"/"+expinfo.maxexp;
			currankflag.spriteName=""+expinfo.level+"."+expinfo.name;
			if(expinfo.level>=15)
				currankflag.SetDimensions(60,52);
			else
				currankflag.SetDimensions(54,59);
			// Flags are indexed from zero, so level 1 marks selectflag[0].
			selectflag[expinfo.level-1].enabled=true;
		}
		// Maps level 2 to 0 and level 18 to 1, so level 10 gives 0.5.
		infoslider.value=(expinfo.level-2)/16f;

	}
	public void OnClickcloseBtn(GameObject btn)
	{
		if(!isshow)
			return;
		isshow=false;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN);
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1;
		scaleanima.Play();
		Invoke("disable", scaleanima.clip.length);
	}
	

	public void disable()
	{
		scaleanima.transform.localScale=new Vector3(0.1f,0.1f,0.1f);
		MenuBackController.instance.BackMenuUIstate();
		UnityVersionUtil.SetActiveRecursive(objui,false);
	}
}
