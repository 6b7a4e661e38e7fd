/*
 * Runs a scripted first-flight tutorial as a five-step state machine: each MyUpdate call
 * dispatches to the step at curstep, and each step shows its prompt once (guarded by
 * showinfoflag), checks its goal, then sets its stepflag and advances curstep. The steps pause and
 * resume the game through Time.timeScale to wait for player input, and they share the stoptime
 * timer and the disflag prompt toggle. showUIflag points the player at a world target with an
 * on-screen marker or an edge arrow. Step 4 sets FinishState once the spawned enemy dies.
 */
using UnityEngine;


public class GuideTask : BaseTask
{

	public static GuideTask instance;
	private Vector3 despos;
	/// <summary>
	/// Marker object for the step 3 target; it is moved to the target and shown there, then hidden
	/// on arrival and again in MyEnd.
	/// </summary>
	public Transform desobj;


	//引导步骤;
	public int curstep;

	/// <summary>
	/// One completion flag per step, indexed by curstep, so both flag arrays need at least five
	/// entries for steps 0 to 4.
	/// </summary>
	public bool[] stepflag;

	//每一步只显示一次引导信息;
	public bool[] showinfoflag;

	private bool disflag;
	private Camera maincam;
	private Vector3 UIscreenpos;
	private float dirflagoffset;
	private float scale_rate;
	private Vector3 curscreenpos;
	/// <summary>
	/// Respawn countdown in seconds; it is set back to 3 after each respawn.
	/// </summary>
	private float resettime = 3f;

	public override void MyUpdate()
	{
		if (FinishState)
		{
			return;
		}

		// A step runs only while its flag is clear; the step code itself moves curstep on.
		if (!stepflag[curstep])
		{
			switch (curstep)
			{
				case 0:
					step0();
					break;
				case 1:
					step1();
					break;
				case 2:
					step2();
					break;
				case 3:
					step3();
					break;
				case 4:
					step4();
					break;
			}
		}

		if (plane_smothfollow.instance.isdied)
		{
			// The seconds shown are rounded up: resettime 2.4 gives (int)2.4 + 1 = 3, and the
			// first frame at 3.0 shows 4.
			UIController.instance.show_hitinfo_down("you will respawn in " + ((int)resettime + 1) + " sec.");
			resettime -= Time.deltaTime;
			if (resettime <= 0)
			{
				resettime = 3;
				plane_smothfollow.instance.Reset_posrot();
				UIController.instance.show_hitinfo_down("");
			}
		}
	}

	/// <summary>
	/// Shows a scaled marker at the target's screen position when it is in view; otherwise it hides
	/// that marker and shows a smaller arrow held at the screen edge.
	/// </summary>
	public void showUIflag(Vector3 despos)
	{
		Vector3 despostran = despos;
		dirflagoffset = 32 * GlobalInf.ratioReltoUI;

		curscreenpos = maincam.WorldToScreenPoint(despostran);

		if (curscreenpos.x > 0 && curscreenpos.y > 0 && curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0)
		{
			// Nearer targets are drawn larger, clamped to 0.6–1: at distance 1600 the scale is
			// (2000-1600)/2000 + 0.6 = 0.8, and at 1000 or closer it is capped at 1.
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
			// The off-screen arrow uses the same formula with a 0.4 base, clamped to 0.4–0.6; at
			// distance 1800 the scale is 0.1 + 0.4 = 0.5.
			if (scale_rate < 0.4f)
			{
				scale_rate = 0.4f;
			}
			if (scale_rate > 0.6f)
			{
				scale_rate = 0.6f;
			}

			// The edge inset shrinks with the arrow, so a smaller arrow sits closer to the border.
			dirflagoffset = dirflagoffset * scale_rate;

			UIController.instance.Des_flagshow(Vector3.zero, false, 0.6f);

			// A positive z means the target is in front of the camera, so only the axis that is
			// off screen is pulled back inside.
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
				// Behind the camera, the projected x and y come out mirrored, so they are flipped
				// first.
				UIscreenpos = curscreenpos;
				UIscreenpos.x = Screen.width - UIscreenpos.x;
				UIscreenpos.y = Screen.height - UIscreenpos.y;

				// The camera-local x decides the side: a target to the camera's right puts the
				// arrow on the right edge, otherwise on the left.
				if (maincam.transform.InverseTransformPoint(despostran).x > 0)
				{
					UIscreenpos.x = Screen.width - dirflagoffset;

				}
				else
				{
					UIscreenpos.x = dirflagoffset;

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

		}
	}

	public override void MyStart()
	{
		GameUIController.instance.gameguideui.stepstart();
		if (instance == null)
		{
			instance = this;
		}

		maincam = Camera.mainCamera;

		FinishState = false;
		timebegin = true;

		isSuccess = false;
		stoptime = 0;

		one = false;
		two = false;
		three = false;
		four = false;

	  // Spawns one AI plane near the player and then disables all AI, so nothing attacks during
	  // the early steps.
	  AIPool.instance.creat_plane_random(plane_smothfollow.instance.m_Transform, 1, 0);

		AIPool.instance.DisableAllAI();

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

		UnityVersionUtil.SetActiveRecursive(desobj.gameObject, false);

		// Called after the indicators and marker are hidden; it runs on every MyEnd, whether or
		// not the tutorial finished.
		GamePlayerprefs.instance.setgamefirst();
	}

	public void pausegame()
	{
		// With timeScale 0, Time.deltaTime is 0, so the stoptime timers in the steps stop while
		// the game is paused.
		Time.timeScale = 0.0f;
	}

	public void resumegame()
	{
		Time.timeScale = 1.0f;
	}

	//进入游戏;
	public void step0()
	{
		// Runs once on entry: it shows the welcome text, restarts the timer and sets the AI flight
		// range. The step ends after 3 seconds.
		if (!showinfoflag[0])
		{
			showinfoflag[0] = true;

			UIController.instance.show_hitinfo("Welcome to Sky Fighters, Let's learn how to fly and fight!");
			UIController.instance.hitinfo_appear();
			stoptime = 0;

			Platform.flurryEvent_guide_first_game(0);
			GlobalInf.flyrange_AI = 8000;

		}

		stoptime += Time.deltaTime;
		if (stoptime > 3)
		{
			stepflag[0] = true;
			curstep++;
		}

	}

	//accelerate
	public void step1()
	{
		if (!showinfoflag[1])
		{
			showinfoflag[1] = true;

			UIController.instance.show_hitinfo("Let the plane takes off! Please [00ff00]press on[-] the accelerate button!");
			GameUIController.instance.gameguideui.step1();
			Platform.flurryEvent_guide_first_game(1);
		}

		// The game runs only while the accelerate button is held; otherwise it pauses and returns,
		// so the speed check is reached only while accelerating.
		if (PlaneMoveController.instance.accflagstate)
		{
			resumegame();
		}
		else
		{
			pausegame();
			return;
		}
	
		// The step is done once the plane reaches speed 140.
		if (PlaneMoveController.instance.speed >= 140f)
		{
			stepflag[1] = true;
			curstep++;
			resumegame();
			GameUIController.instance.gameguideui.disappear_finger();
		}
	}

	//joystick
	public void step2()
	{
		if (!showinfoflag[2])
		{
			showinfoflag[2] = true;

			UIController.instance.show_hitinfo("Push joystick to take off.");

			GameUIController.instance.gameguideui.step2();
			// Pausing here makes the 6-second timer below count only after the joystick push
			// resumes the game.
			pausegame();
			stoptime = 0;
			disflag = false;
			Platform.flurryEvent_guide_first_game(2);
		}

		// A pull below -0.5 on the joystick's y axis resumes the game and clears the hints;
		// disflag keeps this from running again.
		if (Joystick.joystickend.y < -0.5f && !disflag)
		{

			resumegame();

			GameUIController.instance.gameguideui.disappear_finger();
			GameUIController.instance.gameguideui.disappear_dir();
			UIController.instance.hitinfo_disappear();
			disflag = true;
		}

		stoptime += Time.deltaTime;

		if (stoptime > 6)
		{
			stepflag[2] = true;
			curstep++;
		}

	}

	//Flight
	public void step3()
	{
		if (!showinfoflag[3])
		{
			showinfoflag[3] = true;

			UIController.instance.show_hitinfo("Now go to the target place. It's displayed on minimap.");
			UIController.instance.hitinfo_appear();

			GameUIController.instance.gameguideui.step3();
			stoptime = 0;
			disflag = false;
			// The target is taken once, at a point ahead of the plane, and kept in despos for the
			// rest of the step.
			despos = plane_smothfollow.instance.GetForwardpos();

			desobj.position = despos;

			UnityVersionUtil.SetActiveRecursive(desobj.gameObject, true);

			Platform.flurryEvent_guide_first_game(3);
		}
	
		stoptime += Time.deltaTime;
		// After 4 seconds the hint is hidden once. If the player is still more than 2000 away
		// after another 6 seconds, the timer restarts and the hint is shown again.
		if(stoptime>4){
			if (!disflag)
			{
				//因为会判断，就可以把运行次数控制为1次，显示一次后关掉;
				UIController.instance.hitinfo_disappear();
				disflag = true;
			}

			else
			{
				if (stoptime > 10 && Vector3.Distance(PlaneMoveController.instance.m_transform.position, despos) > 2000f)
				{
					stoptime = 0;

					UIController.instance.hitinfo_appear();
					disflag = false;
				}
			}
	
		}

		minimapcontroller.instance.show_taskflag(despos, true);

		showUIflag(despos);

		// Arrival means the plane body is within 100 of the target; the minimap flag, marker and
		// arrows are then cleared before advancing.
		if (Vector3.Distance(plane_smothfollow.instance.plane_body.position, despos) < 100f)
		{
			minimapcontroller.instance.show_taskflag(despos, false);

			UnityVersionUtil.SetActiveRecursive(desobj.gameObject, false);
			UIController.instance.Des_dirshow(Vector3.zero, false, 0.6f);
			UIController.instance.Des_flagshow(Vector3.zero, false, 0.6f);

			if(!disflag){
				UIController.instance.hitinfo_disappear();
			}

			stepflag[3] = true;
			curstep++;
		}

	}


	//生成和摧毁敌机;
	int step4_index;
	bool showgunflag;
	bool showmissileflag;
	/// <summary>
	/// The enemy spawned for this step; its health and death drive the sub-stages and the end of
	/// the tutorial.
	/// </summary>
	AIController curaiplane;
	public void step4()
	{
		if (!showinfoflag[4])
		{
			showinfoflag[4] = true;

			UIController.instance.show_hitinfo("Good job! now enemy is coming, Control the joystick to aim the enemy.");
			UIController.instance.hitinfo_appear();
			stoptime = 0;
			disflag = false;

			step4_index = 0;
			UIController.instance.ishavesingle = false;

			AIPool.instance.creat_plane_random(plane_smothfollow.instance.m_Transform, 1, 0);
			// Takes the first entry of AIList as the new enemy.
			curaiplane = AIPool.instance.AIList[0];
			
			Platform.flurryEvent_guide_first_game(4);
		}

		stoptime += Time.deltaTime;
		if (stoptime > 4)
		{
			if (!disflag)
			{
				//因为会判断，就可以把运行次数控制为1次，显示一次后关掉;
				UIController.instance.hitinfo_disappear();
				disflag = true;
			}

			else
			{
				// Once the prompt is hidden, it comes back if the enemy is more than 3000 away
				// after 10 seconds.
				if (stoptime > 10 && Vector3.Distance(PlaneMoveController.instance.m_transform.position, curaiplane.m_transform.position) > 3000f)
				{
					stoptime = 0;
					UIController.instance.show_hitinfo("Control the joystick to aim the enemy, and fire!");
					UIController.instance.hitinfo_appear();
					disflag = false;
				}
			}

		}
		
		//用测试机和主机进行一次对抗;
		//选择第一个机枪;
		if (step4_index == 0)
		{
			// Sub-stage 0 waits for a gun target: it pauses and points at the machine gun button
			// once, and firing resumes the game and moves on.
			if (plane_smothfollow.instance.curAI != null && !showgunflag)
			{
				showgunflag = true;
				GameUIController.instance.gameguideui.step4_gun();
				pausegame();
				stoptime = 0;
				UIController.instance.show_hitinfo("click the machinegun button and fire!");
				UIController.instance.hitinfo_appear();
				disflag = false;
			}
			if (showgunflag && plane_smothfollow.instance.machinegunFlag)
			{
				resumegame();
				step4_index++;
				GameUIController.instance.gameguideui.disappear_finger();

				Platform.flurryEvent_guide_first_game(5);
			}
		}
		if (step4_index == 1)
		{
			// The float casts keep the ratio from truncating if HP is stored as an integer: 40/100
			// gives 0.4, which enables the missile stage.
			if (((float)curaiplane.health_con.CurrentHP / (float)curaiplane.health_con.MaxHP) < 0.5f)
			{
				step4_index++;
				UIController.instance.ishavesingle = true;
			}

		}

		if (step4_index == 2)
		{
			// Sub-stage 2 repeats the pause-and-prompt pattern for the missile button once a
			// missile target exists.
			if (plane_smothfollow.instance.missileCurAi != null && !showmissileflag)
			{
				showmissileflag = true;
				GameUIController.instance.gameguideui.step4_missile();
				pausegame();
				stoptime = 0;
				UIController.instance.show_hitinfo("click the missile button and fire!");
				UIController.instance.hitinfo_appear();
				disflag = false;
			}

			if (showmissileflag && plane_smothfollow.instance.singlemissileFlag)
			{
				resumegame();
				step4_index++;
				GameUIController.instance.gameguideui.disappear_finger();
				Platform.flurryEvent_guide_first_game(6);

			}
		}


		// The enemy's death ends the tutorial in whatever sub-stage it happens, and marks it a
		// success.
		if (curaiplane.isdie)
		{
			if (!disflag)
			{
				UIController.instance.hitinfo_disappear();
			}

			FinishState = true;
			isSuccess = true;
			stepflag[4] = true;
			curstep++;
			GameUIController.instance.gameguideui.disable();
		}


	}


}
