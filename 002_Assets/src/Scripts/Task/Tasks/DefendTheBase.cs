/*
 * Runs the defend-the-base challenge. MyStart reads the plane, building and ship attribute tables
 * for the current challenge mode, spawns both sides' planes and buildings (plus ships in mode 1),
 * and disables them. MyUpdate then plays a four-second intro whose third step enables both pools.
 * After the intro it counts TimeCal down to a win, re-anchors AI and friendly planes to the player
 * once a second, and respawns a dead player after five seconds. The pools report remaining
 * building counts through CheckbuildNum and CheckbuildNum_fri, and whichever side reaches zero
 * first decides the outcome, because both checks stop once FinishState is set.
 */
using UnityEngine;
using System.Collections.Generic;

public class DefendTheBase : BaseTask {
	public static DefendTheBase instance;

	/// <summary>
	/// True only in challenge mode 1, the mode that also spawns ships.
	/// </summary>
	public bool isonsea;

	/// <summary>
	/// Seconds left before the dead player respawns; it counts down only while the player is dead
	/// and is restored to 5 after each respawn.
	/// </summary>
	float resettime = 5;

	/// <summary>
	/// Accumulates frame time so pool planes are re-anchored roughly once per second instead of
	/// every frame.
	/// </summary>
	float timecheck;
	int planeatt;

	/// <summary>
	/// Per-mode tables indexed by building or ship ID; each entry is an index into
	/// DataController.DataAttribute.
	/// </summary>
	List<int> build_att;
	List<int> ship_att;

	/// <summary>
	/// Scratch values reused by every spawn loop in creat_NPC.
	/// </summary>
	NPC_ID_num tempnpc;
	Attribute tempatt;
	
	public override void MyUpdate(){
		if (timebegin) {
			stoptime += Time.deltaTime;
			
			// Intro steps are keyed on whole elapsed seconds, so each step method is called on
			// many frames in a row; its one/two/three flag makes it act only once. Second 4
			// enables the units on the same frame the intro ends below.
			if(Mathf.FloorToInt(stoptime) == 1){
				timeone();
			}else if(Mathf.FloorToInt(stoptime) == 3){
				timetwo();
			}else if(Mathf.FloorToInt(stoptime) == 4){
				timethree();
			}
			
			if(stoptime >= 4f){
				stoptime = 0;
				timebegin = false;
			}
		} else {
			if (!FinishState) {
				base.MyUpdate ();

				TimeCal -= Time.deltaTime;
				// Outlasting the timer counts as a win.
				if(TimeCal <= 0){
					FinishState = true;
					isSuccess = true;
				}
				UIController.instance.show_time(TimeCal);

				timecheck += Time.deltaTime;
				if(timecheck > 1){
					timecheck = 0;

					//reset ai plane
					AIPool.instance.aiplane_reset(plane_smothfollow.instance.transform);
					FriendPool.instance.friplane_reset(plane_smothfollow.instance.transform);
				}


				if(plane_smothfollow.instance.isdied == true){
					// The shown number is the truncated remaining time plus one, so 4.3 s left
					// reads "5" and 0.2 s reads "1".
					UIController.instance.show_hitinfo_down("you will respawn in "+((int)resettime+1)+" sec.");

					resettime -= Time.deltaTime;
					
					if(resettime <= 0){
						resettime = 5;
						
						
						plane_smothfollow.instance.Reset_posrot();
						
						
						UIController.instance.show_hitinfo_down("");
					}
				}
			}
		}
	}

	public override void MyStart(){
		base.MyStart ();

		// Keeps the first registered task as the static instance; MyEnd clears it so the next task
		// can register.
		if(instance == null){
			instance = this;
		}

		build_att = new List<int>();
		ship_att = new List<int>();
		// Modes other than 0 to 2 leave planeatt at its default and both tables empty, and
		// creat_NPC spawns nothing for them.
		switch(GlobalInf.chanllenge_mode) {
		case 0:
			isonsea = false;
			planeatt = DataController.instance.dtbdata[0].planeatt;
			build_att = DataController.instance.dtbdata[0].buildatt;
			ship_att = DataController.instance.dtbdata[0].shipatt;
			break;
		case 1:
			isonsea = true;
			planeatt = DataController.instance.dtbdata[1].planeatt;
			build_att = DataController.instance.dtbdata[1].buildatt;
			ship_att = DataController.instance.dtbdata[1].shipatt;
			break;
		case 2:
			isonsea = false;
			planeatt = DataController.instance.dtbdata[2].planeatt;
			build_att = DataController.instance.dtbdata[2].buildatt;
			ship_att = DataController.instance.dtbdata[2].shipatt;
			break;
		}

		// Spawning needs the tables loaded above; the new units are disabled at once so nothing
		// acts until timethree enables them.
		creat_NPC ();

		AIPool.instance.DisableAllAI ();
		FriendPool.instance.DisableAllFri ();
	}

	/// <summary>
	/// Receives the remaining enemy building count; zero is a win, but it is ignored during the
	/// intro and once the task has finished.
	/// </summary>
	public void CheckbuildNum(int num){
		if (num == 0 && !timebegin && !FinishState) {
			FinishState = true;
			isSuccess = true;
		}
	}

	/// <summary>
	/// Same check for friendly buildings, where zero is a loss; the FinishState guard keeps it from
	/// overturning an earlier win.
	/// </summary>
	public void CheckbuildNum_fri(int num) {
		if (num == 0 && !timebegin && !FinishState) {
			FinishState = true;
			isSuccess = false;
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
		
		UIController.instance.show_hitinfo("Defend your buildings and destroy theirs.");
		UIController.instance.hitinfo_appear();
	}

	public override void timetwo (){
		base.timetwo ();
		if (two) {
			return;
		}
		two = true;
	}
	
	public override void timethree (){
		base.timethree ();
		if (three) {
			return;
		}
		three = true;
		
		// Ends the intro by hiding the banner and letting both sides start acting.
		UIController.instance.hitinfo_disappear();
		
		AIPool.instance.EnableAllAI ();
		FriendPool.instance.EnableAllFri ();
	}
	
	public override void timefour (){
		base.timefour ();
		if (four) {
			return;
		}
		four = true;
	}

	public void creat_NPC(){
		switch (GlobalInf.chanllenge_mode) {
		case 0:
			// Every mode spawns 4 friendly planes at random around the player and 5 AI planes at
			// the fixed AIStartPos, all with the mode's planeatt.
			FriendPool.instance.creat_plane_random(plane_smothfollow.instance.m_Transform, 4, planeatt);
			AIPool.instance.creat_plane_fixed (5, planeatt, DataController.instance.AIStartPos);

			for(int i = 0; i < DataController.instance.DataBuild_AI.Count; i++){
				tempnpc = DataController.instance.DataBuild_AI[i];
				// Two-step lookup: the building ID selects an entry of build_att, and that value
				// selects the attribute record. For example, ID 2 with build_att[2] == 7 uses
				// DataAttribute[7]. build_att needs an entry for every ID in the list.
				tempatt = DataController.instance.DataAttribute[build_att[tempnpc.ID]];
				AIPool.instance.init_build(tempnpc.ID, tempnpc.num, tempatt, tempnpc.pos_rot);
			}
			for(int i = 0; i < DataController.instance.DataBuild_Fri.Count; i++){
				tempnpc = DataController.instance.DataBuild_Fri[i];
				tempatt = DataController.instance.DataAttribute[build_att[tempnpc.ID]];
				FriendPool.instance.init_build(tempnpc.ID, tempnpc.num, tempatt, tempnpc.pos_rot);
			}
			break;
		// The sea mode uses the sea building layouts and also spawns ships for both sides, taking
		// their attributes from ship_att.
		case 1:
			FriendPool.instance.creat_plane_random(plane_smothfollow.instance.m_Transform, 4, planeatt);
			AIPool.instance.creat_plane_fixed (5, planeatt, DataController.instance.AIStartPos);
			
			for(int i = 0; i < DataController.instance.DataBuild_AI_sea.Count; i++){
				tempnpc = DataController.instance.DataBuild_AI_sea[i];
				tempatt = DataController.instance.DataAttribute[build_att[tempnpc.ID]];
				AIPool.instance.init_build(tempnpc.ID, tempnpc.num, tempatt, tempnpc.pos_rot);
			}
			for(int i = 0; i < DataController.instance.DataBuild_Fri_sea.Count; i++){
				tempnpc = DataController.instance.DataBuild_Fri_sea[i];
				tempatt = DataController.instance.DataAttribute[build_att[tempnpc.ID]];
				FriendPool.instance.init_build(tempnpc.ID, tempnpc.num, tempatt, tempnpc.pos_rot);
			}

			for(int i = 0; i < DataController.instance.sea_ship_AI.Count; i++){
				tempnpc = DataController.instance.sea_ship_AI[i];
				tempatt = DataController.instance.DataAttribute[ship_att[tempnpc.ID]];
				AIPool.instance.init_aiship(tempnpc.ID, tempnpc.num, tempatt, tempnpc.pos_rot);
			}
			for(int i = 0; i < DataController.instance.sea_ship_Fri.Count; i++){
				tempnpc = DataController.instance.sea_ship_Fri[i];
				tempatt = DataController.instance.DataAttribute[ship_att[tempnpc.ID]];
				FriendPool.instance.init_friship(tempnpc.ID, tempnpc.num, tempatt, tempnpc.pos_rot);
			}
			break;
		case 2:
			FriendPool.instance.creat_plane_random(plane_smothfollow.instance.m_Transform, 4, planeatt);
			AIPool.instance.creat_plane_fixed (5, planeatt, DataController.instance.AIStartPos);
			
			for(int i = 0; i < DataController.instance.DataBuild_AI.Count; i++){
				tempnpc = DataController.instance.DataBuild_AI[i];
				tempatt = DataController.instance.DataAttribute[build_att[tempnpc.ID]];
				AIPool.instance.init_build(tempnpc.ID, tempnpc.num, tempatt, tempnpc.pos_rot);
			}
			for(int i = 0; i < DataController.instance.DataBuild_Fri.Count; i++){
				tempnpc = DataController.instance.DataBuild_Fri[i];
				tempatt = DataController.instance.DataAttribute[build_att[tempnpc.ID]];
				FriendPool.instance.init_build(tempnpc.ID, tempnpc.num, tempatt, tempnpc.pos_rot);
			}
			break;
		}
	}
}
