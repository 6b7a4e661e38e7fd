/*
 * Flies the player's plane each frame. It reads the stick or tilt axes, as chosen by
 * GlobalInf.PlaneCtrlType, and keeps speed within the ctlatt limits. Pitch and yaw turn the root
 * transform, roll tilts only bodypoint, and the plane then moves forward. Dropping to the start
 * height counts as being on the runway. Awake and set_start record the start pose that reset_pos
 * returns to, and each frame ends by reporting speed and height to UIController.
 */
using UnityEngine;

//玩家飞机的飞行控制：速度、加减速、摇杆/重力操控
public class PlaneMoveController : MonoBehaviour {
	/// <summary>
	/// The first controller to wake becomes the shared instance; OnDestroy clears it.
	/// </summary>
	public static PlaneMoveController instance;
	public Transform m_transform;
	public Transform bodypoint;	//机身，左右翻滚
	public ctl_att ctlatt = new ctl_att { takeoffspeed = 140, maxspeedlimit = 260, maxspeed = 180, accspeed = 30, rotatex = 40, rotatey = 35, bodyz = 60 };
	public float speed;
	public bool accflagstate, decflagstate;
	public bool isdied;
	public bool isground;	//在跑道上
	
	private Vector3 startpos;
	private float startyaw;
	private float pitch, yaw, roll;
	private float pitchaxis, turnaxis;
	
	void Awake()
	{
		if(instance==null)
			instance=this;
		m_transform=this.transform;
		startpos=m_transform.position;
		startyaw=m_transform.eulerAngles.y;
		// reset_pos writes bodypoint, so that field must already be assigned when Awake runs.
		reset_pos();
	}
	
	//关卡记录的起点与朝向
	public void set_start(Vector3 pos, float yaw)
	{
		startpos=pos;
		startyaw=yaw;
		reset_pos();
	}
	
	//回到起点跑道，静止
	public void reset_pos()
	{
		m_transform.position=startpos;
		pitch=0;
		yaw=startyaw;
		roll=0;
		m_transform.rotation=Quaternion.Euler(0f,yaw,0f);
		bodypoint.localRotation=Quaternion.Euler(0f,0f,0f);
		speed=0;
		isground=true;
		isdied=false;
	}
	
	void Update()
	{
		if(!GlobalInf.loading_over||isdied||plane_smothfollow.instance.isdied)
			return;
		if(GlobalInf.PlaneCtrlType==PLANECTRLTYPE.BUTTON)
		{
			pitchaxis=Joystick.joystickAxis.y;
			turnaxis=Joystick.joystickAxis.x;
		}
		else
		{
			pitchaxis=Joystick.gravityAxis.x;
			turnaxis=Joystick.gravityAxis.y;
		}
		//加速到上限，减速到起飞速度(地面可到0)，空中松开回到巡航速度
		if(accflagstate||Input.GetKey(KeyCode.Z))
			speed+=ctlatt.accspeed*Time.deltaTime;
		else if(decflagstate)
			speed-=ctlatt.accspeed*Time.deltaTime;
		else if(!isground)
			speed=Mathf.Lerp(speed,ctlatt.maxspeed,Time.deltaTime*0.5f);
		if(speed>ctlatt.maxspeedlimit)
			speed=ctlatt.maxspeedlimit;
		// The floor is 0 on the runway and takeoffspeed in the air, 140 by default, so a flying
		// plane never drops below 140.
		if(speed<(isground?0:ctlatt.takeoffspeed))
			speed=isground?0:ctlatt.takeoffspeed;
		
		//x正为低头；地面上达到起飞速度才能抬头
		pitch+=pitchaxis*ctlatt.rotatex*Time.deltaTime;
		if(pitch>80f)
			pitch=80f;
		if(pitch<-80f)
			pitch=-80f;
		// On the ground the nose may only go up (negative pitch), and only from takeoff speed on.
		// At speed 100 pitch stays 0; at 140 the stick can raise the nose.
		if(isground&&(pitch>0||speed<ctlatt.takeoffspeed))
			pitch=0;
		yaw+=turnaxis*ctlatt.rotatey*Time.deltaTime;
		// Roll eases toward -turnaxis × bodyz, e.g. full right stick gives -60° with the default
		// 60, and it returns to 0 on the ground.
		roll=Mathf.LerpAngle(roll,isground?0:-turnaxis*ctlatt.bodyz,Time.deltaTime*2);
		m_transform.rotation=Quaternion.Euler(pitch,yaw,0f);
		bodypoint.localRotation=Quaternion.Euler(0f,0f,roll);
		m_transform.Translate(0f,0f,speed*Time.deltaTime);
		
		//低于跑道高度即着陆
		isground=m_transform.position.y<=startpos.y;
		if(isground)
			m_transform.position=new Vector3(m_transform.position.x,startpos.y,m_transform.position.z);
		
		UIController.instance.showspeedandheight((int)speed,(int)m_transform.position.y);
	}
	
	void OnDestroy()
	{
		if(instance!=null)
			instance=null;
	}
}
