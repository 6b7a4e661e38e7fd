/*
 * Runs a timed survival task after a five-second intro countdown. At 1 s the countdown shows the
 * step's hint. At 5 s it hides the hint and spawns the step's enemy and friendly AI. The task then
 * counts timeoflimit down from the step's timelimit, displays the remaining time and succeeds when
 * it reaches zero. Roughly once a second it calls aiplane_reset with the followed plane's
 * transform.
 */
using UnityEngine;

//生存
public class SurvivalTask : BaseTask
{
	public static SurvivalTask instance;
	public float timeoflimit;
	public int enemynum;
	private float timecal;

	public override void MyUpdate()
	{
		if (timebegin)
		{
			stoptime += Time.deltaTime;

			if (Mathf.FloorToInt(stoptime) == 1)
			{
				timeone();
			}
			else if (Mathf.FloorToInt(stoptime) == 3)
			{
				timetwo();
			}
			else if (Mathf.FloorToInt(stoptime) == 4)
			{
				timethree();
			}
			else if (Mathf.FloorToInt(stoptime) == 5)
			{
				timefour();
			}

			// This reset falls on the frame that reaches 5, so timefour runs on that frame only.
			if (stoptime >= 5)
			{
				stoptime = 0;
				timebegin = false;
			}

		}
		else
		{
			if (!FinishState)
			{
				base.MyUpdate();

				timeoflimit -= Time.deltaTime;

				//坚持到时间结束，任务成功;
				if (timeoflimit <= 0)
				{
					FinishState = true;
					// Clamping to 0 keeps show_time below from displaying a negative value on the
					// final frame.
					timeoflimit = 0;
					isSuccess = true;
				}

				UIController.instance.show_time(timeoflimit);
			
				timecal += Time.deltaTime;
				if (timecal > 1f)
				{
					// timecal resets to zero rather than subtracting 1, so each interval runs
					// slightly over one second.
					timecal = 0;
					AIPool.instance.aiplane_reset(plane_smothfollow.instance.transform);
				}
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

		timeoflimit = cur_step.timelimit;
	}

	public override void MyEnd()
	{
		base.MyEnd();
		if (instance != null)
		{
			instance = null;
		}
	}



  public override void timeone()
  { 
		base.timeone();
		if (one)
			return;
		one = true;

        UIController.instance.show_hitinfo(cur_step.hitinfo);
      	UIController.instance.hitinfo_appear();
  }
  public override void timetwo()
  {
      base.timetwo();
      if(two)
          return;
    	two = true;
  }
  public override void timethree()
  {
      base.timethree();
      if(three)
          return;
      three = true;
  }
  public override void timefour()
  {
      base.timefour();
      if(four)
          return;
      four = true;
      UIController.instance.hitinfo_disappear();
      //生成分配的敌人;
      creat_NPC();
  }

  public void creat_NPC()
  {
      // Spawns one AI per list entry, so an empty list spawns nothing of that side.
      for (int i = 0; i < cur_step.enemy_id_num.Count; i++)
      {
          AIPool.instance.creat_AI(cur_step.enemy_id_num[i]);
      }
      for (int i = 0; i < cur_step.fri_id_num.Count; i++)
      {
          FriendPool.instance.creat_AI_Fri(cur_step.fri_id_num[i]);
      }
  }

}
