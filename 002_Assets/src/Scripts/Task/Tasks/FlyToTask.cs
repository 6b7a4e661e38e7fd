/*
 * Runs one timed "fly to a destination" step. MyStart reads the destination and time limit from
 * cur_step. MyUpdate first plays an intro driven by stoptime: at second 1 it shows the step's
 * hint, and at second 4 it hides the hint, places DesObj at the destination and spawns the step's
 * enemy and friendly planes. After the intro, taskpointfun runs each frame until the step
 * finishes. It marks the target on the minimap and screen, and it ends the step with success when
 * the player's plane comes within 100 units, or with failure when the limit runs out. MyEnd clears
 * every marker and the static instance.
 */
using UnityEngine;

public class FlyToTask : BaseTask {

	public static FlyToTask instance;

	Camera maincam;
	public Transform DesObj;

	Vector3 Des_pos;

	public float timeoflimit;

	float timecal;
	
	Vector3 UIscreenpos;
	float dirflagoffset;

	float scale_rate;

	Vector3 curscreenpos;
	
	public override void MyUpdate(){
		if (timebegin) {
			stoptime += Time.deltaTime;
			// FloorToInt stays 1 for every frame in the range [1,2), so timeone is called many
			// times; its one flag lets its body run only once. timefour fires on the frame
			// stoptime first lands in [4,5), the same frame the reset below clears stoptime.
			if(Mathf.FloorToInt(stoptime) == 1){
				timeone();
			}else if(Mathf.FloorToInt(stoptime) == 4){
				timefour();
			}

			if(stoptime >= 4f){
				stoptime = 0;
				timebegin = false;
			}
		} else {
			if (!FinishState) {
				base.MyUpdate ();

				taskpointfun();
			}
		}
	}

	public void taskpointfun(){
		minimapcontroller.instance.show_taskflag(Des_pos, true);
		showUIflag (Des_pos);
		
		// Reaching the target also sets speed_rate_flag to true and shows the timer at 0. On a
		// timeout the flag is set to false instead.
		if (Vector3.Distance (plane_smothfollow.instance.plane_body.position, Des_pos) < 100) {
			minimapcontroller.instance.show_taskflag(Des_pos, false);
			FinishState = true;
			isSuccess = true;

			TasksController.instance.speed_rate_flag = true;
			UIController.instance.show_time (0);
		} else {
			timeoflimit -= Time.deltaTime;
			
			if (timeoflimit <= 0) {
				FinishState = true;
				timeoflimit = 0;
				isSuccess = false;

				TasksController.instance.speed_rate_flag = false;
			}
			UIController.instance.show_time (timeoflimit);
		}
	}

	
	public void showUIflag(Vector3 despos){
		Vector3 despostran = despos;
		
		dirflagoffset = 32*GlobalInf.ratioReltoUI;

		curscreenpos = maincam.WorldToScreenPoint (despostran);

		// The marker is on screen only if its projection lies inside the screen and z > 0, which
		// means it is in front of the camera.
		if (curscreenpos.x > 0 && curscreenpos.y > 0 && curscreenpos.x < Screen.width && curscreenpos.y < Screen.height && curscreenpos.z > 0) {
			// The marker shrinks with distance. At 1800 units the rate is (2000-1800)/2000+0.6 =
			// 0.7. At 1000 units it is 1.1, which the clamp below cuts to 1.0.
			scale_rate = (2000 - Vector3.Distance(despostran, maincam.transform.position)) / 2000 + 0.6f;

			if(scale_rate < 0.6f){
				scale_rate = 0.6f;
			}
			if(scale_rate > 1.0f){
				scale_rate = 1.0f;
			}
			
			UIController.instance.Des_flagshow(curscreenpos, true, scale_rate);
			
			UIController.instance.Des_dirshow(Vector3.zero, false, 0.6f);
			
		} else {
			// Off-screen arrows use the range 0.4–0.6. At 1800 units the rate is 0.1+0.4 = 0.5.
			scale_rate = (2000 - Vector3.Distance(despostran, maincam.transform.position)) / 2000 + 0.4f;

			if(scale_rate < 0.4f){
				scale_rate = 0.4f;
			}
			if(scale_rate > 0.6f){
				scale_rate = 0.6f;
			}

			// The edge inset shrinks with the arrow, so a smaller arrow sits closer to the screen
			// border.
			dirflagoffset = dirflagoffset * scale_rate;
			
			UIController.instance.Des_flagshow(Vector3.zero, false, 0.6f);
			if (curscreenpos.z > 0) {
				UIscreenpos = curscreenpos;
				
				if(UIscreenpos.x < 0){
					UIscreenpos.x = dirflagoffset;
				}
				if(UIscreenpos.x > Screen.width){
					UIscreenpos.x = Screen.width - dirflagoffset;
				}
				
				if(UIscreenpos.y < 0){
					UIscreenpos.y = dirflagoffset;
				}
				if(UIscreenpos.y > Screen.height){
					UIscreenpos.y = Screen.height - dirflagoffset;
				}
				
				UIController.instance.Des_dirshow(UIscreenpos, true, scale_rate);
			}else {
				UIscreenpos = curscreenpos;
				
				UIscreenpos.x = Screen.width - UIscreenpos.x;
				UIscreenpos.y = Screen.height - UIscreenpos.y;

				if(maincam.transform.InverseTransformPoint(despostran).x > 0){
					UIscreenpos.x = Screen.width - dirflagoffset;
					if(UIscreenpos.y < 0){
						UIscreenpos.y = dirflagoffset;
					}
					if(UIscreenpos.y > Screen.height){
						UIscreenpos.y = Screen.height - dirflagoffset;
					}
				} else {
					UIscreenpos.x = dirflagoffset;
					if(UIscreenpos.y < 0){
						UIscreenpos.y = dirflagoffset;
					}
					if(UIscreenpos.y > Screen.height){
						UIscreenpos.y = Screen.height - dirflagoffset;
					}
				}

				UIController.instance.Des_dirshow(UIscreenpos, true, scale_rate);
			}
		}
	}
	
	public override void MyStart(){
		base.MyStart ();

		if(instance == null){
			instance = this;
		}
		
		maincam = Camera.mainCamera;


		Des_pos = cur_step.despos;

		timeoflimit = cur_step.timelimit;
	}

	public override void MyEnd(){
		base.MyEnd ();

		if(instance != null){
			instance = null;
		}

		// DesObj is deactivated only if it is active. It is activated in timefour.
		if(UnityVersionUtil.IsActive(DesObj.gameObject)){
			UnityVersionUtil.SetActiveRecursive(DesObj.gameObject, false);
		}

		UIController.instance.Des_dirshow (Vector3.zero, false, 0.6f);
		UIController.instance.Des_flagshow (Vector3.zero, false, 0.6f);
		minimapcontroller.instance.show_taskflag(Des_pos, false);
	}
	
	public override void timeone (){
		base.timeone ();
		if (one) {
			return;
		}
		one = true;
		
		UIController.instance.show_hitinfo(cur_step.hitinfo);
		UIController.instance.hitinfo_appear();
	}
	
	public override void timefour (){
		base.timefour ();
		if (four) {
			return;
		}
		four = true;
		
		UIController.instance.hitinfo_disappear();

		DesObj.position = Des_pos;
		UnityVersionUtil.SetActiveRecursive(DesObj.gameObject, true);
		
		creat_NPC ();
	}
	
	public void creat_NPC(){
		// One AI is spawned for each entry in each list, so an empty list spawns none of that
		// side.
		for(int i = 0; i < cur_step.enemy_id_num.Count; ++i){
			AIPool.instance.creat_AI(cur_step.enemy_id_num[i]);
		}
		for(int i = 0; i < cur_step.fri_id_num.Count; ++i){
			FriendPool.instance.creat_AI_Fri(cur_step.fri_id_num[i]);
		}
	}
}
