/*
 * Tutorial step that finishes once the plane reaches its takeoff speed and climbs takeoffheight
 * above the height recorded in MyStart. While timebegin is set, it instead runs a four-second
 * timer that shows the step's hint at second 1 and hides it at second 4. The one and four flags
 * keep each of these from repeating.
 */
using UnityEngine;

//起飞：达到起飞速度并离开跑道一定高度
public class TakeoffTask : BaseTask {
	
	public float takeoffheight = 50f;
	private float startheight;
	
	public override void MyUpdate(){
		if (timebegin) {
			stoptime += Time.deltaTime;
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
				
				if(PlaneMoveController.instance.speed >= PlaneMoveController.instance.ctlatt.takeoffspeed && PlaneMoveController.instance.m_transform.position.y > startheight + takeoffheight){
					FinishState = true;
					isSuccess = true;
				}
			}
		}
	}
	
	public override void MyStart(){
		base.MyStart ();
		
		startheight = PlaneMoveController.instance.m_transform.position.y;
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
	}
}
