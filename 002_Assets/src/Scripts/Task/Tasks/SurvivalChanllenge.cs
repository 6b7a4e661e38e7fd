/*
 * Runs a 20-wave survival challenge. MyStart loads per-wave enemy counts and attributes for the
 * challenge mode and pre-creates 5 disabled planes. Each wave starts with a five-second countdown
 * whose last step spawns the wave around the player. CheckNum restarts the countdown for the next
 * wave once the enemies are gone, clearing wave 20 is a win, and the player's death is a loss.
 */
using UnityEngine;
using System.Collections.Generic;

public class SurvivalChanllenge : BaseTask {
	public static SurvivalChanllenge instance;

	/// <summary>
	/// One-based wave number; wave n reads entry n-1 of both wave lists, so each list needs 20
	/// entries.
	/// </summary>
	public int curwave;
	List<int> wavelist;
	List<int> waveAttlist;

	public override void MyUpdate(){
		if (timebegin) {
			stoptime += Time.deltaTime;
			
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

				if(plane_smothfollow.instance.isdied == true){
					FinishState = true;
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

		curwave = 1;
		TasksController.instance.curwave = -1;

		wavelist = new List<int> ();
		waveAttlist = new List<int> ();
		switch (GlobalInf.chanllenge_mode) {
		case 0:
			wavelist = DataController.instance.surdata[0].enemynum;
			waveAttlist = DataController.instance.surdata[0].enemyatt;
			break;
		case 1:
			wavelist = DataController.instance.surdata[1].enemynum;
			waveAttlist = DataController.instance.surdata[1].enemyatt;
			break;
		case 2:
			wavelist = DataController.instance.surdata[2].enemynum;
			waveAttlist = DataController.instance.surdata[2].enemyatt;
			break;
		}

		AIPool.instance.creat_plane_random (plane_smothfollow.instance.m_Transform, 5, 0);

		AIPool.instance.DisableAllAI ();
	}

	public void CheckNum(int num){
		// Ignored while a countdown is running.
		if (num == 0 && !timebegin) {
			if(curwave == 20){
				FinishState = true;
				isSuccess = true;
				TasksController.instance.curwave = 19;
			} else {
				timebegin = true;
				curwave ++;
				// TasksController.curwave trails by two: -1 at start, 0 once wave 1 is cleared, 18
				// after wave 19, and 19 after the final win.
				TasksController.instance.curwave = curwave-2;
				// Clearing the step flags lets timeone to timefour fire again for the new
				// countdown.
				one = false;
				two = false;
				three = false;
				four = false;
			}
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
		
		UIController.instance.show_hitinfo("wave "+(curwave)+" will begin in 4 sec.");
		UIController.instance.hitinfo_appear();
	}
	
	public override void timetwo (){
		base.timetwo ();
		if (two) {
			return;
		}
		two = true;
		
		UIController.instance.show_hitinfo("wave "+(curwave)+" will begin in 3 sec.");
	}
	
	public override void timethree (){
		base.timethree ();
		if (three) {
			return;
		}
		three = true;
		
		UIController.instance.show_hitinfo("wave "+(curwave)+" will begin in 2 sec.");
	}
	
	public override void timefour (){
		base.timefour ();
		if (four) {
			return;
		}
		four = true;
		
		UIController.instance.show_hitinfo("wave "+(curwave)+" will begin in 1 sec.");
		UIController.instance.hitinfo_disappear();

		cread_wave_enemy ();
	}

	public void cread_wave_enemy(){
		// For example, curwave 3 spawns wavelist[2] planes with attribute waveAttlist[2] around
		// the player.
		AIPool.instance.creat_plane_random (plane_smothfollow.instance.m_Transform, wavelist[curwave - 1],waveAttlist[curwave - 1]);
	}
}
