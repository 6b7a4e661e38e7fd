/*
 * Runs a landing task. A timed intro shows the step's hint text and places the runway object, and
 * only after that does gameplay tracking start. The task then keeps marking the runway position on
 * the minimap and with a screen marker or edge arrow, and it succeeds when the plane's speed
 * reaches exactly zero. The runway position comes from cur_step in MyStart and is shared by the
 * update, indicator and cleanup code.
 */
using UnityEngine;

//降落
public class LandingTask : BaseTask
{

	public static LandingTask instance;

	//整个跑道方案;
	private Vector3 jichangpos;
	/// <summary>
	/// Runway object, shown at the target position by timeone and hidden in MyEnd.
	/// </summary>
	public Transform jichangobj;

	//UI指示;
	private Camera maincam;
	private Vector3 UIscreenpos;
	private float dirflagoffset;
	private float scale_rate;
	private Vector3 curscreenpos;

	public override void MyUpdate()
	{
    
    		// During the intro, stoptime builds up and every frame returns early, so the landing
    		// check waits until 4 seconds have passed.
    		if (timebegin)
        {
          

              stoptime += Time.deltaTime;

              // The floor stays at 1 for a whole second of frames; the one and four flags make
              // each callback's body run only once.
              if (Mathf.FloorToInt(stoptime) == 1)
              { 
                timeone();
              }
              else if (Mathf.FloorToInt(stoptime) == 4)
              {
                timefour();
              }

              // timefour fires on the same frame the floor first reaches 4, before the timer is
              // reset here.
              if (stoptime >= 4)
              {
                stoptime = 0;
                timebegin = false;
              }
            //播放毕之后才继续游戏功能;
            return;
 
        }

		if (!FinishState)
		{
			base.MyUpdate();
			minimapcontroller.instance.show_taskflag(jichangpos, true);
			// The speed test is an exact match with zero, so the plane has to come to a full stop.
			if (PlaneMoveController.instance.speed == 0f)
			{
				FinishState = true;
				isSuccess = true;

				minimapcontroller.instance.show_taskflag(jichangpos, false);
			}

			taskpointfun();
		}
	}

	//轨迹点测试;
	public void taskpointfun()
	{
		// Refreshes both the minimap flag and the screen indicator for the runway every frame.
		minimapcontroller.instance.show_taskflag(jichangpos, true);
		showUIflag(jichangpos);
	}

	//当在屏幕外时，图标外扩;
	public void showUIflag(Vector3 despos)
	{
		//实现飞机图标扩张效果;
		//先把坐标切换到屏幕;
		Vector3 despostran = despos;

		dirflagoffset = 32 * GlobalInf.ratioReltoUI;

		curscreenpos = maincam.WorldToScreenPoint(despostran);

		// Works the same as GuideTask.showUIflag: an in-view marker scaled 0.6–1 by distance, or
		// an edge arrow scaled 0.4–0.6.
		if (curscreenpos.x > 0 && curscreenpos.y > 0 && curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0)
		{
			scale_rate = (2000f - Vector3.Distance(despostran, maincam.transform.position)) / 2000f + 0.6f;
			if (scale_rate < 0.6f)
			{
				scale_rate = 0.6f;
			}
			if (scale_rate > 1)
			{
				scale_rate = 1;
			}

			UIController.instance.Des_flagshow(curscreenpos, true, scale_rate);
			UIController.instance.Des_dirshow(Vector3.zero, false, 0.6f);

		}
		else
		{
			//缩放效果;
			scale_rate = (2000f - Vector3.Distance(despostran, maincam.transform.position)) / 2000f + 0.4f;
			if (scale_rate < 0.4f)
			{
				scale_rate = 0.4f;
			}
			if (scale_rate > 0.6f)
			{
				scale_rate = 0.6f;
			}

			dirflagoffset = dirflagoffset * scale_rate;

			UIController.instance.Des_flagshow(Vector3.zero, false, 0.6f);

			if (curscreenpos.z > 0)
			{
				UIscreenpos = curscreenpos;
				if (UIscreenpos.x < 0)
				{
					UIscreenpos.x = dirflagoffset;
				}
				if (UIscreenpos.x > Screen.width)
				{
					UIscreenpos.x = Screen.width - dirflagoffset;
				}
				if (UIscreenpos.y < 0)
				{
					UIscreenpos.y = dirflagoffset;
				}
				if (UIscreenpos.y > Screen.height)
				{
					UIscreenpos.y = Screen.height - dirflagoffset;
				}
				UIController.instance.Des_dirshow(UIscreenpos, true, scale_rate);

			}
			else
			{

				// Behind the camera, the mirrored projection is flipped, the side is chosen from
				// camera-local x, and y is clamped inside the screen.
				UIscreenpos = curscreenpos;
				UIscreenpos.x = Screen.width - UIscreenpos.x;
				UIscreenpos.y = Screen.height - UIscreenpos.y;

				if (maincam.transform.InverseTransformPoint(despostran).x > 0)
				{
					UIscreenpos.x = Screen.width - dirflagoffset;
					if (UIscreenpos.y < 0)
					{
						UIscreenpos.y = dirflagoffset;
					}
					if (UIscreenpos.y > Screen.height)
					{
						UIscreenpos.y = Screen.height - dirflagoffset;
					}
				}
				else
				{
					UIscreenpos.x = dirflagoffset;
					if (UIscreenpos.y < 0)
					{
						UIscreenpos.y = dirflagoffset;
					}
					if (UIscreenpos.y > Screen.height)
					{
						UIscreenpos.y = Screen.height - dirflagoffset;
					}
				}

				UIController.instance.Des_dirshow(UIscreenpos, true, scale_rate);

			}

		}
	}

	//开始时游戏正常执行开始前提示;
	public override void MyStart()
	{
		base.MyStart();
		if (instance == null)
		{
			instance = this;
		}

		// The runway position is read once at start from the current step's data.
		jichangpos = cur_step.despos;

		maincam = Camera.mainCamera;
	}

	public override void MyEnd()
	{
		base.MyEnd();
		if (instance != null)
		{
			instance = null;
		}
		UIController.instance.Des_dirshow(Vector3.zero, false, 0.6f);
		UIController.instance.Des_flagshow(Vector3.zero, false, 0.6f);
		minimapcontroller.instance.show_taskflag(jichangpos, false);

		UnityVersionUtil.SetActiveRecursive(jichangobj.gameObject, false);
	}

  public override void timeone()
  { 
        base.timeone();
        // Sets the runway object's position, shows it and displays the step's hint text, once per
        // task.
        if(one)
            return;
        one = true;
        jichangobj.position = jichangpos;
      	UnityVersionUtil.SetActiveRecursive(jichangobj.gameObject, true);
		UIController.instance.show_hitinfo(cur_step.hitinfo);
      	UIController.instance.hitinfo_appear();
  }
  public override void timefour()
  {
        base.timefour();
        if(four)
            return;
      	// Hides the intro hint once, at the end of the intro.
      	four = true;
        UIController.instance.hitinfo_disappear();
  }
}
