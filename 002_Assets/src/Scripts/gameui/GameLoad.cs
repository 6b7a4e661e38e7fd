/*
 * Loading screen of the battle scene. enable initialises the battle UI, minimap and player plane,
 * places the plane at the start recorded for the level or challenge, sets the battle centre, shows
 * a tip and starts a light sweep. Update raises curprogress by one each frame and moves the bar
 * and thumb. At 100 it sets loading_over and calls disable, which restores the battle UI and hides
 * this screen.
 */
using UnityEngine;
using System.Collections;

public class GameLoad : MonoBehaviour {
	
	public static int tipsindex;
	public static int curprogress = 100;
	
	public UILabel	percentlabel;
	public UILabel	tipslabel;
	public UISprite	slidersp;
	public Transform thumbtra;
	public UISprite bgsp;
	public plane_smothfollow player;
		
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
		//场景已载入，初始化战斗UI列表、小地图和玩家飞机
		UIController.instance.init_list();
		minimapcontroller.instance.findlist_init();
		player.init_plane();
		//关卡或挑战记录的起点与战场中心
		PosRot start;
		if(GlobalInf.gamemode == TASKMODE.level)
		{
			GameLevel level = DataController.instance.DataLevel[GlobalInf.CurrentLevel];
			start = level.start_pr;
			GlobalInf.centerpoint = level.center;
		}
		else
		{
			GameChaInfo cha = challengeinfo();
			start = cha.start_pr;
			GlobalInf.centerpoint = cha.center;
		}
		PlaneMoveController.instance.set_start(start.pos, start.rot.y);
		
		lightsp.enabled = false;
		tipslabel.text = "Tips:" + GlobalInf.tips[tipsindex];
		
		NGUITools.SetActive(this.gameObject,true);
		StartCoroutine("lightmove");
	}
	
	//挑战模式的场景信息：生存6，组队7，据点8，混战9
	GameChaInfo challengeinfo()
	{
		DataController data = DataController.instance;
		switch(GlobalInf.chanllengeid)
		{
		case 6:
			return data.surdata[GlobalInf.chanllenge_mode].gcinfo;
		case 7:
			return data.tdmdata[GlobalInf.chanllenge_mode].gcinfo;
		case 8:
			return data.dtbdata[GlobalInf.chanllenge_mode].gcinfo;
		default:
			return data.ffadata[GlobalInf.chanllenge_mode].gcinfo;
		}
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
		// Scales both sweep endpoints by the screen width in UI units over 800, so a wider screen
		// stretches the sweep.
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
		
		// The thumb offset runs from -0.45 of the background width at 0% and is capped at 0.5. At
		// 60% it is 0.15, so a background 400 wide puts the thumb at 60.
		ratio = -0.5f + (curprogress / 100.0f) + 0.05f;
		if(ratio > 0.5f)
			ratio = 0.5f;
		
		planeendx = bgsp.width * ratio;
		
		thumbtra.localPosition = new Vector3(planeendx, 0, 0);
		
		if(lightmoveflag)
		{
			lighttra.Translate(speed * Time.deltaTime, 0, 0,Space.Self);
			if(endx - lighttra.localPosition.x < 1.0f)
			{
				lightmoveflag = false;
				lightsp.enabled = false;
			}
		}
	}
	
	public void disable()
	{
		gamebackctl.instance.BackGameUIstate();
		GameUIController.instance.showmainui();
		NGUITools.SetActive(this.gameObject, false);
		
		lightmoveflag = false;
	}
	
}
