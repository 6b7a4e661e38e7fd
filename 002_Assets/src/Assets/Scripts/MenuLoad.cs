/*
 * Runs the menu loading screen. enable() shows a tip and starts the light sweep. Update then
 * raises the static curprogress by one each frame, driving the percent label, fill bar and thumb.
 * At 100 it sets GlobalInf.loading_over and closes through disable(). Because curprogress starts
 * at 100, the screen closes on its first Update unless other code lowers it first.
 */
using UnityEngine;
using System.Collections;

public class MenuLoad : MonoBehaviour {
	
	public static int tipsindex;
	public static int curprogress = 100;
	
	public UILabel	percentlabel;
	public UILabel	tipslabel;
	public UISprite	slidersp;
	public Transform thumbtra;
	public UISprite bgsp;
		
	private float	planeendx;
		
	private float	ratio;
	
	public bool	lightmoveflag;
	public Transform	lighttra;
	public UISprite	lightsp;
	public float	speed;
	public float	startx;
	public float	endx;
	
	public void enable()
	{		
		lightsp.enabled = false;
		tipslabel.text = "Tips:" + GlobalInf.tips[tipsindex];
		
		NGUITools.SetActive(this.gameObject,true);
		StartCoroutine("lightmove");
	}
	
	IEnumerator lightmove()
	{
		float i = 0;
		while(i < 0.5f)
		{
			yield return 0;
			i += Time.deltaTime;
		}
		lightmoveflag = true;
		// Scales the sweep's start and end x from an 800-wide layout to
		// GlobalInf.screenRatioWidth.
		startx *= GlobalInf.screenRatioWidth / 800;
		endx *= GlobalInf.screenRatioWidth / 800;
		lighttra.localPosition = new Vector3(startx, 30, 0);
		lightsp.enabled = true;
	}
	
	void Update () 
	{
		curprogress++;
		
		if(curprogress >= 100)
		{
			curprogress = 100;
			GlobalInf.loading_over = true;
			disable();
		}
		
		percentlabel.text = curprogress + "%";
		slidersp.fillAmount = curprogress / 100.0f;
		
		// The thumb offset is progress minus 0.45, capped at 0.5 of the background width; for
		// example, 50% gives 0.05 and 100% gives the cap.
		ratio = -0.5f + (curprogress / 100.0f) + 0.05f;
		if(ratio > 0.5f)
			ratio = 0.5f;
		
		planeendx = bgsp.width * ratio;
		
		thumbtra.localPosition = new Vector3(planeendx, 0, 0);
		
		if(lightmoveflag)
		{
			lighttra.Translate(speed * Time.deltaTime, 0, 0,Space.Self);
			// The sweep stops and its sprite hides once it comes within 1 unit of endx.
			if(endx - lighttra.localPosition.x < 1.0f)
			{
				lightmoveflag = false;
				lightsp.enabled = false;
			}
		}
	}
	
	public void disable()
	{
		MenuBackController.instance.BackMenuUIstate();
		MenuUIController.instance.firstshow();
		NGUITools.SetActive(this.gameObject, false);
		
		lightmoveflag = false;
	}
	
}
