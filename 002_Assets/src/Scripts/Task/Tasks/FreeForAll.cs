/*
 * Runs a free-for-all. MyStart spawns 5, 7 or 9 AI planes for challenge modes 0, 1 or 2 at the
 * fixed AIStartPos, using the mode's attribute, and disables them. A four-second intro enables
 * them at its end. Afterwards, surviving until TimeCal runs out is a win, the AI planes are
 * re-anchored to the player once a second, and a dead player respawns after five seconds.
 */
using UnityEngine;

public class FreeForAll : BaseTask {
	public static FreeForAll instance;
	
	/// <summary>
	/// Respawn countdown in seconds; it is restored to 5 after each respawn.
	/// </summary>
	float resettime = 5;
	
	float timecheck;
	int planenum;
	int planeatt;

	public override void MyUpdate(){
		if (timebegin) {
			stoptime += Time.deltaTime;
			
			// Each step fires on many consecutive frames; the one/two/three flags make it act
			// once, and second 4 enables the AI on the frame the intro ends.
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
				// Reaching the time limit is the only win condition here; there is no enemy-count
				// check.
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
				}

				
				if(plane_smothfollow.instance.isdied == true){
					// Displays the truncated time left plus one, so 2.6 s reads "3".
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
		
		if(instance == null){
			instance = this;
		}


		// Modes other than 0 to 2 leave planenum and planeatt at 0.
		switch (GlobalInf.chanllenge_mode) {
		case 0:
			planenum = 5;
			planeatt = DataController.instance.ffadata[0].planeatt;
			break;
		case 1:
			planenum = 7;
			planeatt = DataController.instance.ffadata[1].planeatt;
			break;
		case 2:
			planenum = 9;
			planeatt = DataController.instance.ffadata[2].planeatt;
			break;
		}

		AIPool.instance.creat_plane_fixed (planenum, planeatt, DataController.instance.AIStartPos);

		AIPool.instance.DisableAllAI ();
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
		
		UIController.instance.show_hitinfo("All fighters are enemies. Ready to fight.");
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
		
		UIController.instance.hitinfo_disappear();
		
		AIPool.instance.EnableAllAI ();
	}
	
	public override void timefour (){
		base.timefour ();
		if (four) {
			return;
		}
		four = true;
	}
}
