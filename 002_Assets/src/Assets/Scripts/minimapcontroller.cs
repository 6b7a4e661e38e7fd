/*
 * Places enemy, friendly and task-target markers on a circular minimap centred on the player.
 * findlist_init sorts the children of minimapObj into six lists by name, and callers address a
 * marker by type and index. initinfo must supply playerTra before Update runs. Update turns the
 * map with the player's heading and eases the visible range, showDis, toward 3000 above altitude
 * 1000 and toward 2000 otherwise. The show methods project a world x/z position into a disc of
 * radius; markers for dead units are parked at an offscreen position.
 */
using UnityEngine;
using System.Collections.Generic;

public class minimapcontroller : MonoBehaviour {

	public static minimapcontroller instance;
	
	public Transform minimapObj; 
	//小地图父对象
		
	public Transform playerTra;  
	//玩家位置Transform
		
	private float playerYangle;   
	//玩家Y偏移值,小地图跟着偏移
	
	public float showDis;
	
	/// <summary>
	/// Rim radius in minimap units, half the sector sprite's width minus 3; for example, a 200-wide
	/// sprite gives 97.
	/// </summary>
	private float radius;
	
	public UISprite sector;
	
	
	/// <summary>
	/// Scratch vectors shared by the show methods and overwritten on every call.
	/// </summary>
	private Vector3 playervc3;
	private Vector3 calvc3;
	private Vector3 dir;
	
	public List<Transform> planeflag;
	public List<Transform> shipflag;
	public List<Transform> building;
	
	public List<Transform> planeflag_fri;
	public List<Transform> shipflag_fri;
	public List<Transform> building_fri;
	
	/// <summary>
	/// Parking spot far outside the map, so dead or hidden markers vanish without being
	/// deactivated.
	/// </summary>
	private Vector3 disappearpos = new Vector3(1000,1000,0);
	
	public Transform	task_desflag;
		
	
	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}		
	}
	
	public void findlist_init()
	{
		// The lists are cleared first, so calling this again does not duplicate entries. List
		// order follows child order, which sets what each index refers to.
		building.Clear();
		shipflag.Clear();
		planeflag.Clear();
		
		building_fri.Clear();
		shipflag_fri.Clear();
		planeflag_fri.Clear();
		
		foreach(Transform t in minimapObj)
		{
			// Children with any other name are not collected.
			switch(t.name)
			{
			case "building":
				building.Add(t);
				break;
			case "building_fri":
				building_fri.Add(t);
				break;
			case "planeflag":
				planeflag.Add(t);
				break;
			case "planeflag_fri":
				planeflag_fri.Add(t);
				break;
			case "shipflag":
				shipflag.Add(t);
				break;
			case "shipflag_fri":
				shipflag_fri.Add(t);
				break;
			}
		}
	}
		
	void Start () 
	{
		radius = sector.localSize.x / 2 - 3;		
	}
	
	public void initinfo(Transform tra)
	{
		playerTra = tra;
	}
	
	void Update()
	{	
		playerYangle = playerTra.eulerAngles.y;
		
		// LerpAngle turns the short way across 0/360, closing about eight times the frame time of
		// the gap each frame.
		minimapObj.localEulerAngles = new Vector3(0, 0, Mathf.LerpAngle(minimapObj.localEulerAngles.z, 
			playerYangle, Time.deltaTime * 8));

		// Above 1000 units of altitude the map shows a wider area; Lerp makes the zoom change
		// gradual.
		if(playerTra.position.y > 1000.0f)
			showDis = Mathf.Lerp(showDis, 3000.0f, Time.deltaTime * 2.0f);
		else
			showDis = Mathf.Lerp(showDis, 2000.0f, Time.deltaTime * 2.0f);
						
	}
	
	public void fri_show_flag(AI_TYPE type, Vector3 pos, float Yangle, int index, bool isdie = false)
	{		
		// World z goes into the vector's y, so distances are measured on the horizontal plane and
		// altitude is ignored.
		playervc3 = new Vector3(playerTra.position.x, playerTra.position.z, 0);
		
		calvc3 = new Vector3(pos.x, pos.z, 0);
		
		// Dead units park their marker and return. All building-like types share building_fri, so
		// index must be that marker's place in the shared list.
		if(isdie)
		{
			switch(type)
			{
			case AI_TYPE.aiplane:
				planeflag_fri[index].localPosition = disappearpos;
				break;
			case AI_TYPE.aiship:
				shipflag_fri[index].localPosition = disappearpos;
				break;
			case AI_TYPE.building:
				building_fri[index].localPosition = disappearpos;
				break;
			case AI_TYPE.smallbuild:
				building_fri[index].localPosition = disappearpos;
				break;
			case AI_TYPE.aibunker:
				building_fri[index].localPosition = disappearpos;
				break;
			case AI_TYPE.aihgtw:
				building_fri[index].localPosition = disappearpos;
				break;
			case AI_TYPE.aiboss:
				building_fri[index].localPosition = disappearpos;
				break;
			}
			
			return;
		}
		
		// Inside range the offset is scaled in proportion; for example, with showDis 2000, a unit
		// 1000 away gives length 0.5 and sits halfway to the rim. Beyond range, normalizing pins
		// it to the rim in the right direction.
		if(Vector3.Distance(playervc3, calvc3) < showDis)
		{
			dir = (calvc3 - playervc3) / showDis;
		}
		else
		{
			dir = (calvc3 - playervc3).normalized;
		}
		
		switch(type)
		{
		case AI_TYPE.aiplane:
			// Planes and ships also take a heading from Yangle; building markers are only moved.
			planeflag_fri[index].localPosition = dir * radius + minimapObj.localPosition;
			planeflag_fri[index].localEulerAngles = new Vector3(0,180,Yangle);
			break;
		case AI_TYPE.aiship:
			shipflag_fri[index].localPosition = dir * radius + minimapObj.localPosition;
			shipflag_fri[index].localEulerAngles = new Vector3(0,180,Yangle);
			break;
		case AI_TYPE.building:
			building_fri[index].localPosition = dir * radius + minimapObj.localPosition;
			break;
		case AI_TYPE.smallbuild:
			building_fri[index].localPosition = dir * radius + minimapObj.localPosition;
			break;		
		case AI_TYPE.aibunker:
			building_fri[index].localPosition = dir * radius + minimapObj.localPosition;
			break;
		case AI_TYPE.aihgtw:
			building_fri[index].localPosition = dir * radius + minimapObj.localPosition;
			break;
		case AI_TYPE.aiboss:
			building_fri[index].localPosition = dir * radius + minimapObj.localPosition;
			break;
		}
	}
		
	/// <summary>
	/// Same projection and parking as fri_show_flag, but uses the enemy marker lists.
	/// </summary>
	public void show_flag(AI_TYPE type, Vector3 pos, float Yangle, int index, bool isdie = false)
	{	
		playervc3 = new Vector3(playerTra.position.x,playerTra.position.z,0);
		
		calvc3 = new Vector3(pos.x, pos.z, 0);
		
		if(isdie)
		{
			switch(type)
			{
			case AI_TYPE.aiplane:
				planeflag[index].localPosition = disappearpos;
				break;
			case AI_TYPE.aiship:
				shipflag[index].localPosition = disappearpos;
				break;
			case AI_TYPE.building:
				building[index].localPosition = disappearpos;
				break;
			case AI_TYPE.smallbuild:
				building[index].localPosition = disappearpos;
				break;
			case AI_TYPE.aibunker:
				building[index].localPosition = disappearpos;
				break;
			case AI_TYPE.aihgtw:
				building[index].localPosition = disappearpos;
				break;
			case AI_TYPE.aiboss:
				building[index].localPosition = disappearpos;
				break;
			}
			
			return;
		}
		
		// Uses the same scaling as the friendly method: a proportional offset inside showDis, or a
		// rim-pinned direction beyond it.
		if(Vector3.Distance(playervc3,calvc3) < showDis)
		{
			dir = (calvc3 - playervc3) / showDis;
		}
		else
		{
			dir = (calvc3 - playervc3).normalized;
		}
		
		switch(type)
		{
		case AI_TYPE.aiplane:
			planeflag[index].localPosition = dir * radius + minimapObj.localPosition;
			planeflag[index].localEulerAngles = new Vector3(0, 180,Yangle);
			break;
		case AI_TYPE.aiship:
			shipflag[index].localPosition = dir * radius + minimapObj.localPosition;
			shipflag[index].localEulerAngles = new Vector3(0, 180, Yangle);
			break;
		case AI_TYPE.building:
			building[index].localPosition = dir * radius + minimapObj.localPosition;
			break;
		case AI_TYPE.smallbuild:
			building[index].localPosition = dir * radius + minimapObj.localPosition;
			break;
		case AI_TYPE.aibunker:
			building[index].localPosition = dir * radius + minimapObj.localPosition;
			break;
		case AI_TYPE.aihgtw:
			building[index].localPosition = dir * radius + minimapObj.localPosition;
			break;
		case AI_TYPE.aiboss:
			building[index].localPosition = dir * radius + minimapObj.localPosition;
			break;
		}
	}
	
	public void show_taskflag(Vector3 pos, bool isshow)
	{
		playervc3 = new Vector3(playerTra.position.x,playerTra.position.z,0);		
		calvc3 = new Vector3(pos.x, pos.z, 0);
		
		// Showing activates the flag and projects it like a unit marker; hiding parks it offscreen
		// before deactivating it.
		if(isshow)
		{
			NGUITools.SetActive(task_desflag.gameObject, true);
			if(Vector3.Distance(playervc3,calvc3) < showDis)
			{
				dir = (calvc3 - playervc3) / showDis;
			}
			else
			{
				dir = (calvc3 - playervc3).normalized;
			}
		
			task_desflag.localPosition = dir * radius + minimapObj.localPosition;		
		}
		else
		{
			task_desflag.localPosition = disappearpos;
			NGUITools.SetActive(task_desflag.gameObject, false);
		}
	}
	
	void OnDestroy()
	{
		// Clears the static reference so later calls do not reach a destroyed object.
		if(instance != null)
		{
			instance = null;
		}	
	}	
}
