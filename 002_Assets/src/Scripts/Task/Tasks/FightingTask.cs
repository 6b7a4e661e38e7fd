/*
 * Runs a scripted fight step. A five-second countdown shows the step's hint and then spawns the
 * enemy and friendly units listed in cur_step. After that, the task is won when the enemy pool has
 * no bosses left and lost when the friendly pool has none left. CheckNum gives a second win path
 * when a reported count reaches zero outside the countdown.
 */
using UnityEngine;

public class FightingTask : BaseTask {
	public static FightingTask instance;

	public override void MyUpdate(){
		if (timebegin) {
			stoptime += Time.deltaTime;
			
			// The countdown runs through second 5; the frame that reaches it calls timefour, which
			// spawns the units, before the reset below ends the countdown.
			if(Mathf.FloorToInt(stoptime) == 1){
				timeone();
			}else if(Mathf.FloorToInt(stoptime) == 3){
				timetwo();
			}else if(Mathf.FloorToInt(stoptime) == 4){
				timethree();
			}else if(Mathf.FloorToInt(stoptime) == 5){
				timefour();
			}
			
			if(stoptime >= 5f){
				stoptime = 0;
				timebegin = false;
			}
		} else {
			if (!FinishState) {
				base.MyUpdate ();

				//检查boss数量，都为0
				if(AIPool.instance.ishaveboss && !AIPool.instance.CheckBoss()){
					AIPool.instance.SetAllFalse();
					FinishState = true;
					isSuccess = true;
				}

				if(FriendPool.instance.ishaveboss && !FriendPool.instance.CheckFriBoss()){
					FriendPool.instance.SetAllFalse();
					// A lost friendly boss ends the game directly through TasksController instead
					// of setting FinishState.
					TasksController.instance.gameover(false);
					isSuccess = false;
				}
			}
		}
	}
	
	public override void MyStart(){
		base.MyStart ();

		if(instance == null){
			instance = this;
		}

		AIPool.instance.ishaveboss = false;
		FriendPool.instance.ishaveboss = false;
	}

	public void CheckNum(int num){
		if (num == 0 && !timebegin) {
			FinishState = true;
			isSuccess = true;
		}
	}

	public override void MyEnd(){
		base.MyEnd ();

		if(instance != null){
			instance = null;
		}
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
	
	public override void timetwo (){
		base.timetwo ();
		if (two) {
			return;
		}
		two = true;
		
		UIController.instance.show_hitinfo("battle will begin in 3 sec");
	}
	
	public override void timethree (){
		base.timethree ();
		if (three) {
			return;
		}
		three = true;
		
		UIController.instance.show_hitinfo("battle will begin in 2 sec");
	}
	
	public override void timefour (){
		base.timefour ();
		if (four) {
			return;
		}
		four = true;
		
		UIController.instance.show_hitinfo("battle will begin in 1 sec");
		UIController.instance.hitinfo_disappear();
		
		creat_NPC ();
	}

	/// <summary>
	/// Hands each entry of the step's enemy and friendly lists to the matching pool as one spawn
	/// request.
	/// </summary>
	public void creat_NPC(){
		for(int i = 0; i < cur_step.enemy_id_num.Count; ++i){
			AIPool.instance.creat_AI(cur_step.enemy_id_num[i]);
		}
		for(int i = 0; i < cur_step.fri_id_num.Count; ++i){
			FriendPool.instance.creat_AI_Fri(cur_step.fri_id_num[i]);
		}
	}
}
