/*
 * Keeps one scene-wide registry of enemy planes, ships and buildings in AIList, and hands it out
 * through the static instance. Spawn methods reuse an inactive entry of the right kind before
 * creating a new prefab, and low graphics quality caps how many get created. Each frame, Update
 * picks or keeps a locked target within a 30 degree cone. It then refreshes every entry's HP,
 * frame and minimap markers, fills the camera's red-flag list and reports live counts to whichever
 * task object exists. The tempobj, backindex and dirtemp fields are scratch state shared between
 * the spawn loops and the Cal_Pos helpers.
 */
using UnityEngine;
using System.Collections.Generic;
public class AIPool : MonoBehaviour
{
	/// <summary>
	/// Set by the first Awake only; a later copy never replaces it, and OnDestroy clears it.
	/// </summary>
	public static AIPool instance ;
	/// <summary>
	/// Entries are never removed here; dead or inactive ones stay so the spawn methods can reuse
	/// them, so a list position stays valid for UI calls keyed by index.
	/// </summary>
	public List<AIController> AIList;//列表数组
	public Object aiplane_res ;//固定的 飞机对象
	/// <summary>
	/// Full lock range: aiming needs less than this, and the aim marker and red flags need less
	/// than half of it.
	/// </summary>
	private float playerFightDis ;//要在的战斗范围 范围一个matrix图片
	/// <summary>
	/// Read every frame once AIList has entries, so initinfo must run before that.
	/// </summary>
	private Transform PlayerTra ;//玩家的位置

	/// <summary>
	/// Creation caps at low quality, per kind: index 0 for planes, 1 for ships, 2 for buildings,
	/// checked against AiPlane_num, AiShip_num and AiBuild_num.
	/// </summary>
	private int[] LowQuality_limitnum = {4,3,3};
	public Transform planeParent ;//飞机在下面的
	public Transform shipParent ;//船在下面的
	public Transform buildingParent ;//建筑在下面的
	/// <summary>
	/// Holds the object being spawned; Cal_Pos, Cal_Pos_back and Cal_Pos_guide read its right
	/// vector, so it must be set before they are called.
	/// </summary>
	GameObject tempobj ;
	AI_plane tempai_plane ;
	ShipController tempship ;
	BuildingAIController tempbuild;
	/// <summary>
	/// Next TypeIndex to hand out, shared by all kinds; it advances only when a new entry is added,
	/// so reused entries keep their old index.
	/// </summary>
	int ailist_index ;
	/// <summary>
	/// Separate minimap counters per kind, each advancing only on a newly added entry of that kind.
	/// </summary>
	int minimap_plane_index ;
	int minimap_ship_index ;
	int minimap_build_index ;
	/// <summary>
	/// Set by init_build type 2 and cleared by DisableAllAI; CheckBoss needs it true before being
	/// called.
	/// </summary>
	public bool ishaveboss ;
	AIController bossai ;
	/// <summary>
	/// Counts objects instantiated here, not living ones; they rise only when a prefab is created
	/// and cap low-quality spawning.
	/// </summary>
	public int AiPlane_num ;
	public int AiShip_num ;
	public int AiBuild_num ;
	string infostr ;
	/// <summary>
	/// Both counts are rebuilt on every showflaghp_frame_dir pass and then handed to the task
	/// checkers.
	/// </summary>
	int ai_active_num ;
	int build_num ;
	void Awake()
	{
		// Only the first copy registers itself, but every copy still zeroes its own counters
		// below.
		if(instance == null)
		{
			instance = this ;
		}
		AiPlane_num = 0 ;
		AiShip_num = 0 ;
		AiBuild_num = 0 ;
	}
	/// <summary>
	/// Must be called before the first Update that sees entries, since targeting and red flags
	/// measure from tra.
	/// </summary>
	public void initinfo(float dis,Transform tra)
	{
		playerFightDis = dis ;
		PlayerTra = tra ;
	}
	/// <summary>
	/// Hides every entry and marks it dead so per-frame code treats it as gone; the boss flag is
	/// dropped too.
	/// </summary>
	public void DisableAllAI()
	{
		for(int i = 0 ; i < AIList.Count ; i ++)
		{
			UnityVersionUtil.SetActiveRecursive(AIList[i].gameObject,false);
			AIList[i].isdie = true ;
		}
		ishaveboss = false ;
	}
	/// <summary>
	/// Reactivates and resets every entry, including ones that were never used, but leaves
	/// ishaveboss as it is.
	/// </summary>
	public void EnableAllAI()
	{
		for(int i = 0 ; i < AIList.Count ; i ++)
		{
			UnityVersionUtil.SetActiveRecursive(AIList[i].gameObject,true);
			AIList[i].isdie = false ;
			AIList[i].Reset_AI();
		}
	}
	public AIController curaimAI ;
	/// <summary>
	/// Targeting has two modes: with no target, setCurAim searches for one; with a target, checkAIM
	/// keeps or drops it. The HUD refresh runs every frame either way.
	/// </summary>
	void Update ()
	{
		if(curaimAI == null)
		{
			setCurAim();
		}
		else
		{
			checkAIM();
		}
		showflaghp_frame_dir();
	}
	Vector3 dirtemp ;
	/// <summary>
	/// -1 after a spawn lookup means a new object was created and must be added to AIList; any
	/// other value is the reused entry's list index.
	/// </summary>
	int backindex ;
	/// <summary>
	/// Collects only plane entries, pairing each TypeIndex with its fightinfo; ships and buildings
	/// are left out.
	/// </summary>
	public List<planefightinfo> GetFightInfo()
	{
		List<planefightinfo> tempplis = new List<planefightinfo>() ;
		for(int i = 0 ; i < AIList.Count ; i ++)
		{
			if(AIList[i].ai_type == AI_TYPE.aiplane)
			{
				planefightinfo tempp = new planefightinfo() ;
				tempp.planeindex = AIList[i].TypeIndex ;
				tempp.selfinfo = AIList[i].fightinfo ;
				tempplis.Add(tempp) ;
			}
		}
		return tempplis ;
	}
	/// <summary>
	/// Returns true when no living entry of the asked group remains: 0 is every entry, 1 planes, 2
	/// anything that is neither plane nor ship, 3 ships. An empty list gives true for 0 to 3, and
	/// any other id gives false.
	/// </summary>
	public bool check_list_num(int typeid)
	{
		switch(typeid)
		{
		case 0:
			for(int i = 0 ; i < AIList.Count ; i ++)
			{
				if(AIList[i].isdie == false)
				{
					return false ;
				}
			}
			return true ;
		case 1:
			for(int i = 0 ; i < AIList.Count ; i ++)
			{
				if(AIList[i].isdie == false && AIList[i].ai_type == AI_TYPE.aiplane)
				{
					return false ;
				}
			}
			return true ;
		case 2:
			for(int i = 0 ; i < AIList.Count ; i ++)
			{
				if(AIList[i].isdie == false && AIList[i].ai_type != AI_TYPE.aiplane && AIList[i].ai_type != AI_TYPE.aiship)
				{
					return false ;
				}
			}
			return true ;
		case 3 :
			for(int i = 0 ; i < AIList.Count ; i ++)
			{
				if(AIList[i].isdie == false && AIList[i].ai_type == AI_TYPE.aiship)
				{
					return false ;
				}
			}
			return true ;
		default :
			return false ;
		}
	}
	/// <summary>
	/// Hands back the first inactive plane entry for reuse without activating it; null when every
	/// plane is active.
	/// </summary>
	public AIController ship_creat_plane()
	{
		for(int i = 0 ; i < AIList.Count ; i ++)
		{
			if(!UnityVersionUtil.IsActive(AIList[i].gameObject) && AIList[i].ai_type == AI_TYPE.aiplane)
			{
				return AIList[i] ;
			}
		}
		return null ;
	}
	/// <summary>
	/// Per-frame HUD pass. Living entries show their HP, frame and minimap flag and are counted;
	/// dead ones hide them. Up to three living entries within half the fight distance go into the
	/// camera's red-flag list, but only when the UI accepts the lock for that list position.
	/// </summary>
	public void showflaghp_frame_dir()
	{
		ai_active_num = 0 ;
		build_num = 0 ;
		// Cleared first so the list holds only this frame's picks.
		plane_smothfollow.instance.curAIList.Clear();
		for(int i = 0 ; i < AIList.Count ; i ++)
		{
			if(AIList[i].isdie == false)
			{
				AIList[i].showHPanddir();
				AIList[i].showframe();
				AIList[i].minimapflag();
				ai_active_num ++ ;
				if(AIList[i].ai_type != AI_TYPE.aiplane && AIList[i].ai_type != AI_TYPE.aiship)
				{
					build_num ++ ;
				}
			}
			else
			{
				AIList[i].disappearhp_dir();
				AIList[i].disappearframe();
				AIList[i].minimapflag_dis();
			}
			//add the ai to the curAIList to show the red flag
			if(plane_smothfollow.instance.curAIList.Count < 3 && AIList[i].isdie == false && Vector3.Distance(PlayerTra.position,AIList[i].m_transform.position) < 0.5f * playerFightDis)
			{
				if(UIController.instance.missilelockai_red(i,true))
				{
					plane_smothfollow.instance.curAIList.Add(AIList[i]);
				}
			}
			else
			{
				UIController.instance.missilelockai_red(i,false);
			}
			// The show button is set again on every loop pass, so the last entry's pass decides
			// its final state; with an empty list it is not touched.
			if(plane_smothfollow.instance.curAIList.Count > 0 && UIController.instance.weaponUIcon.cur_missile > 0)
			{
				UIController.instance.setred_flag_showbtn(true);
			}
			else
			{
				UIController.instance.setred_flag_showbtn(false);
			}
		}
		// Counts are not reported during the first-play run; normal mode reports to the fight
		// task, and any other mode reports to the survival and base-defence checkers.
		if(GlobalInf.gamefirst)
		{
		}
		else if(GlobalInf.gamemode == TASKMODE.normal)
		{
			if(FightingTask.instance != null)
			FightingTask.instance.CheckNum(ai_active_num);
		}
		else
		{
			if(SurvivalChanllenge.instance != null)
			SurvivalChanllenge.instance.CheckNum(ai_active_num);
			if(DefendTheBase.instance != null)
			DefendTheBase.instance.CheckbuildNum(build_num);
		}
	}
	/// <summary>
	/// Records a kill and, in challenge mode, posts a tagged kill line. ai_index -2 is ignored, -1
	/// means the player made the kill, and otherwise it is the killer's AIList position. A
	/// fri_index of -1 means the victim was the player.
	/// </summary>
	public void check_fightinfo(AI_TYPE dietype,int ai_index,int fri_index)
	{
		if(ai_index == -2)
		{
			return ;
		}
		if(ai_index == -1)//who kill your/myai //playerkil
		{
			// The player's own tally always updates; the message appears only in challenge mode.
			plane_smothfollow.instance.change_fightinfo(dietype);
			if(GlobalInf.gamemode == TASKMODE.chanllenge)
			UIController.instance.show_fight_info("[00FF00]you[-] kill [FF0000]"+GlobalInf.ai_names[fri_index]+"[-]");
			return ;
		}
		// Out-of-range killer indices are dropped, which also guards the ai_names lookup below.
		if(ai_index >= 0 && ai_index < AIList.Count)
		{
			AIList[ai_index].change_fightinfo(dietype);
			if(GlobalInf.gamemode == TASKMODE.chanllenge)
			{
				if(fri_index == -1)
				{
					switch(instance.AIList[ai_index].ai_type)
					{
					case AI_TYPE.aiplane ://info
						infostr = "[FF0000]"+GlobalInf.ai_names[ai_index]+"[-]" ;
						break ;
					case AI_TYPE.aiship :
						infostr = "[FF0000]Warship[-]" ;//[FF0000]船[-]
						break ;
					case AI_TYPE.aibunker :
						infostr = "[FF0000]Tower[-]" ;//[FF0000]塔[-]
						break ;
					case AI_TYPE.aihgtw :
						infostr = "[FF0000]Tower[-]" ;
						break ;
					}
					infostr+=" kill [00FF00]you[-]";
					UIController.instance.show_fight_info(infostr);
					return ;
				}
				// In this mode the victim index is read from the enemy name table, so both names
				// come from ai_names.
				if(GlobalInf.isInternalInjury)
				{
					UIController.instance.show_fight_info("[FF0000]"+GlobalInf.ai_names[ai_index]+"[-] kill [FF0000]"+GlobalInf.ai_names[fri_index]+"[-]");
				}
				else
				{
					switch(instance.AIList[ai_index].ai_type)
					{
					case AI_TYPE.aiplane ://info
						infostr = "[FF0000]"+GlobalInf.ai_names[ai_index]+"[-]" ;
						break ;
					case AI_TYPE.aiship :
						infostr = "[FF0000]Warship[-]" ;//[FF0000]船[-]
						break ;
					case AI_TYPE.aibunker :
						infostr = "[FF0000]Tower[-]" ;//[FF0000]塔[-]
						break ;
					case AI_TYPE.aihgtw :
						infostr = "[FF0000]Tower[-]" ;
						break ;
					}
					// The victim is named by dietype: planes by their friendly name, ships and
					// towers generically, and the three base kinds all as the player's base.
					switch(dietype)
					{
						case AI_TYPE.aiplane :
						infostr+=" kill [0000FF]"+GlobalInf.fri_names[fri_index]+"[-]";
						break ;
						case AI_TYPE.aiship :
						infostr+=" destroyed [0000FF]Warship[-]";
						break ;
						case AI_TYPE.aibunker :
						infostr+=" destroyed [0000FF]Tower[-]";
						break ;
						case AI_TYPE.aihgtw :
						infostr+=" destroyed [0000FF]Tower[-]";
						break ;
						case AI_TYPE.building :
						infostr+=" destroyed your base";
						break ;
						case AI_TYPE.smallbuild :
						infostr+=" destroyed your base";
						break ;
						case AI_TYPE.aiboss :
						infostr+=" destroyed your base";
						break ;
					}
					UIController.instance.show_fight_info(infostr);
				}
			}
		}
	}
	/// <summary>
	/// Picks the entry that a shot from fri_trans_pos should chase, skipping dead entries and the
	/// caller's own list position (listindex -1 skips none). With isplane true, any kind counts;
	/// with isplane false, only planes do.
	/// </summary>
	public AIController calaitarget(Vector3 fri_trans_pos,bool isplane,int listindex = -1,bool isai = false)
	{
		if(AIList.Count == 0)
			return null ;
		float mindis = float.PositiveInfinity;
		float tempdis = float.PositiveInfinity;
		int dirindex = 0;
		bool canfind = false;
		for(int i = 0 ; i < AIList.Count ; i ++)
		{
			if(AIList[i].isdie == false && listindex != i)
			{
				//fangdan only plane
				if(isplane)
				{
					if(AIList[i].ai_type == AI_TYPE.aiplane)
					{
						tempdis = Vector3.Distance(fri_trans_pos,AIList[i].m_transform.position);
						if(tempdis < mindis)
						{
							mindis = tempdis ;
							dirindex = i ;
							canfind = true ;
						}
					}
					else
					{
						// Non-plane entries also compete on distance, so the nearest of any kind
						// wins unless the random pick below fires.
						tempdis = Vector3.Distance(fri_trans_pos,AIList[i].m_transform.position);
						if(tempdis < mindis)
						{
							mindis = tempdis ;
							dirindex = i ;
							canfind = true ;
						}
						// Random.Range(0,10) gives 0 to 9, so only 8 or 9 pass: a 2 in 10 chance.
						// Setting mindis to 0 means no later entry can beat it on distance, since
						// none is under 0. A later non-plane can still take over by winning its
						// own roll.
						if(Random.Range(0,10) > 7)// give some chance to the building
						{
							mindis = 0f ;
							dirindex = i ;
							canfind = true ;
						}
					}
				}
				else//missile aim to ALL
				{
					if(AIList[i].ai_type == AI_TYPE.aiplane)
					{
						tempdis = Vector3.Distance(fri_trans_pos,AIList[i].m_transform.position);
						if(tempdis < mindis)
						{
							mindis = tempdis ;
							dirindex = i ;
							canfind = true ;
						}
					}
				}
			}
		}
		// add the missile ai //twin other ai
		if(isai && Vector3.Distance(plane_smothfollow.instance.m_Transform.position,fri_trans_pos) < mindis)
		{
			return null ;
		}
		//add the missile ai //twin player
		if(canfind == false)
			return null ;
		return AIList[dirindex] ;
	}
	/// <summary>
	/// Brings back every inactive plane, reset and facing the player's heading, placed by
	/// Cal_Pos_back behind the player.
	/// </summary>
	public void aiplane_reset(Transform player_tra)
	{
		for(int i = 0 ; i < AIList.Count ; i ++)
		{
			if(UnityVersionUtil.IsActive(AIList[i].gameObject) == false && AIList[i].ai_type == AI_TYPE.aiplane)
			{
				AIList[i].Reset_AI();
				// tempobj must be set before Cal_Pos_back, which reads its right vector for the
				// sideways offset.
				tempobj = AIList[i].gameObject ;
				tempobj.transform.forward = player_tra.forward ;
				tempobj.transform.position = Cal_Pos_back(player_tra) ;
				UnityVersionUtil.SetActiveRecursive(AIList[i].gameObject,true);
			}
		}
	}
	//the boss controlled by task manager//has boss must win...
	public bool CheckBoss()
	{
		if(!bossai.isdie)
		{
			return true ;
		}
		return false ;
	}
	/// <summary>
	/// Kills only active, living bunkers and towers; planes, ships and other buildings are left
	/// alone.
	/// </summary>
	public void SetAllFalse()
	{
		for(int i = 0 ; i < AIList.Count ; i ++)
		{
			if(UnityVersionUtil.IsActive(AIList[i].gameObject) && !AIList[i].isdie)
			{
				if(AIList[i].ai_type == AI_TYPE.aibunker || AIList[i].ai_type == AI_TYPE.aihgtw)
				{
					AIList[i].Setdied();
				}
			}
		}
	}
	/// <summary>
	/// Spawns num planes at the given poses, so pr needs at least num entries. Each plane reuses an
	/// inactive plane entry or creates one: at high quality F22 or F2000 with even odds, at low
	/// quality only F22 while fewer than four have been made.
	/// </summary>
	public void creat_plane_fixed(int num,int attnum,List<PosRot> pr)
	{
		Attribute tempatt = DataController.instance.DataAttribute[attnum];
		for(int i = 0 ; i < num ; i ++)
		{
			tempobj = null ;
			backindex = check_ai_type(AI_TYPE.aiplane);
			if(backindex != -1)
			{
				tempobj = AIList[backindex].gameObject ;
				UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
			}
			else
			{
				if(GlobalInf.CurrentQuality > SetQuality.level1)
				{
					if(Random.Range(0,2) > 0)
					{
						AiPlane_num ++ ;
						tempobj = Instantiate(Resources.Load("Planes/F22_AI")) as GameObject;
					}
					else
					{
						AiPlane_num ++ ;
						tempobj = Instantiate(Resources.Load("Planes/F2000_AI")) as GameObject;
					}
				}
				else//low quality
				{
					if(AiPlane_num < LowQuality_limitnum[0])
					{
						AiPlane_num ++ ;
						tempobj = Instantiate(Resources.Load("Planes/F22_AI")) as GameObject;
					}
				}
			}
			if(tempobj == null)
				return ;
			tempobj.transform.parent = planeParent;
			
			tempai_plane = tempobj.GetComponent<AI_plane>() ;
			// Setup runs the same way for reused and new planes, so a reused plane gets the new
			// attribute and full HP.
			tempai_plane.init_plane();
			tempai_plane.init_info(tempatt);
			tempai_plane.changeHP();
			
			tempobj.transform.position = pr[i].pos;
			tempobj.transform.rotation = Quaternion.Euler(pr[i].rot);
			// Only newly created planes get indices and join the list; reused ones keep the ones
			// they already have.
			if(backindex == -1)
			{
				tempai_plane.TypeIndex = ailist_index;
				tempai_plane.minimapindex = minimap_plane_index ;
				ailist_index ++ ;
				minimap_plane_index ++ ;
				AIList.Add(tempai_plane);
			}
		}
	}
	/// <summary>
	/// Uses the same reuse and create rules as creat_plane_fixed, but picks positions from the
	/// player. On the first-play run the plane sits beside the player, facing the same way;
	/// otherwise it spawns ahead and faces the player.
	/// </summary>
	public void creat_plane_random(Transform playertr,int num,int attnum)
	{
		Attribute tempatt = DataController.instance.DataAttribute[attnum];
		for(int i = 0 ; i < num ; i ++)
		{
			tempobj = null ;
			backindex = check_ai_type(AI_TYPE.aiplane);
			if(backindex != -1)
			{
				tempobj = AIList[backindex].gameObject ;
				UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
			}
			else
			{
				if(GlobalInf.CurrentQuality > SetQuality.level1)
				{
					if(Random.Range(0,2) > 0)
					{
						AiPlane_num ++ ;
						tempobj = Instantiate(Resources.Load("Planes/F22_AI")) as GameObject;
					}
					else
					{
						AiPlane_num ++ ;
						tempobj = Instantiate(Resources.Load("Planes/F2000_AI")) as GameObject;
					}
				}
				else//low quality
				{
					if(AiPlane_num < LowQuality_limitnum[0])
					{
						AiPlane_num ++ ;
						tempobj = Instantiate(Resources.Load("Planes/F22_AI")) as GameObject;
					}
				}
			}
			if(tempobj == null)
				return ;
			
			tempobj.transform.parent = planeParent;
			
			tempai_plane = tempobj.GetComponent<AI_plane>() ;
			tempai_plane.init_plane();
			tempai_plane.init_info(tempatt);
			tempai_plane.changeHP();

			if(GlobalInf.gamefirst)
			{
				tempobj.transform.forward = playertr.forward ;
				tempobj.transform.position = Cal_Pos_guide(playertr) ;
			}
			else
			{
				tempobj.transform.forward = -playertr.forward ;
				tempobj.transform.position = Cal_Pos(playertr) ;
			}
			if(backindex == -1)
			{
				tempai_plane.TypeIndex = ailist_index;
				tempai_plane.minimapindex = minimap_plane_index ;
				ailist_index ++ ;
				minimap_plane_index ++ ;
				AIList.Add(tempai_plane);
			}
		}
	}
	/// <summary>
	/// The forward term is multiplied by 0 and adds nothing, so the result is the player position,
	/// plus 100 along the spawned object's right, plus 50 up.
	/// </summary>
	public Vector3 Cal_Pos_guide(Transform bastra)
	{
		dirtemp = bastra.forward ;
		dirtemp.y = 0 ;
		dirtemp = dirtemp.normalized ;
		return bastra.position + dirtemp * 0 + tempobj.transform.right * 100f + Vector3.up * (50);
	}
	/// <summary>
	/// Puts a spawn 3000 ahead on the flattened heading. Random.Range(-20,20) gives -20 to 19, so
	/// the sideways offset runs from -1000 to 950, and the height is 450 plus 0 to 180 in steps of
	/// 20.
	/// </summary>
	public Vector3 Cal_Pos(Transform bastra)
	{
		// When the player is more than flyrange_AI+1000 from the centre point, the spawn is
		// anchored at the centre point instead, so planes do not appear even further out.
		if(Vector3.Distance(bastra.position,GlobalInf.centerpoint) > GlobalInf.flyrange_AI +1000)
		{
			dirtemp = bastra.forward ;
			dirtemp.y = 0 ;
			dirtemp = dirtemp.normalized ;
			return GlobalInf.centerpoint+dirtemp * (3000) + tempobj.transform.right * Random.Range(-20,20) * 50f + Vector3.up * (450 + Random.Range(0,10) * 20f);
		}
		dirtemp = bastra.forward ;
		dirtemp.y = 0 ;
		dirtemp = dirtemp.normalized ;
		return bastra.position+dirtemp * (3000) + tempobj.transform.right * Random.Range(-20,20) * 50f + Vector3.up * (450 + Random.Range(0,10) * 20f);
	}
	/// <summary>
	/// Same offsets as Cal_Pos, but inside the range the point is 3000 behind the player. Outside
	/// the range it is still centre point plus forward.
	/// </summary>
	public Vector3 Cal_Pos_back(Transform bastra)
	{
		if(Vector3.Distance(bastra.position,GlobalInf.centerpoint) > GlobalInf.flyrange_AI +1000)
		{
			dirtemp = bastra.forward ;
			dirtemp.y = 0 ;
			dirtemp = dirtemp.normalized ;
			return GlobalInf.centerpoint+dirtemp * (3000) + tempobj.transform.right * Random.Range(-20,20) * 50f + Vector3.up * (450 + Random.Range(0,10) * 20f);
		}
		dirtemp = -bastra.forward ;
		dirtemp.y = 0 ;
		dirtemp = dirtemp.normalized ;
		return bastra.position+dirtemp * (3000) + tempobj.transform.right * Random.Range(-20,20) * 50f + Vector3.up * (450 + Random.Range(0,10) * 20f);
	}
	/// <summary>
	/// Entries with ID -1 or a count of zero or less are skipped. npctype 0 goes to planes, 1 to
	/// ships and 2 to buildings, and any other type spawns nothing.
	/// </summary>
	public void creat_AI(NPC_ID_num id_num)
	{
		if(id_num.ID == -1 || id_num.num <= 0)
			return ;
		switch (DataController.instance.DataNPC[id_num.ID].npctype)
		{
		case 0 :
			init_aiplane(DataController.instance.DataNPC[id_num.ID].npcmode,id_num.num,DataController.instance.DataAttribute[DataController.instance.DataNPC[id_num.ID].attribute_id],id_num.pos_rot);
			
			break ;
		case 1 :

			init_aiship(DataController.instance.DataNPC[id_num.ID].npcmode,id_num.num,DataController.instance.DataAttribute[DataController.instance.DataNPC[id_num.ID].attribute_id],id_num.pos_rot);

			break ;
		case 2 :

			init_build(DataController.instance.DataNPC[id_num.ID].npcmode,id_num.num,DataController.instance.DataAttribute[DataController.instance.DataNPC[id_num.ID].attribute_id],id_num.pos_rot);
			
			break ;
		}
	}
	// npctype // 0 normal 1boss
	public void init_aiplane(int planetype,int planenum,Attribute curatt,List<PosRot> posrot)
	{
		// Each type looks for a free entry by object name before making a new one. Unity appends
		// "(Clone)" to instantiated names, which is why the lookups include it.
		for(int i = 0 ; i < planenum ; i ++)
		{
			tempobj = null ;
			switch(planetype)
			{
			case 0 ://normal
				backindex = check_ai_name("F22_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else
				{
					// At low quality, once four planes have been made, this break leaves tempobj
					// null, so the return below ends the call.
					if(GlobalInf.CurrentQuality <= SetQuality.level1 && AiPlane_num >= LowQuality_limitnum[0])//low quality
					{
						break ;
					}
					AiPlane_num ++ ;
					tempobj = Instantiate(Resources.Load("Planes/F22_AI")) as GameObject;
				}
				break ;
			case 1 ://boss
				// Low quality swaps the boss variant for the F22 prefab, under the same cap as
				// normal planes.
				if(GlobalInf.CurrentQuality <= SetQuality.level1)//low quanlity
				{
					backindex = check_ai_name("F22_AI(Clone)");
					if(backindex != -1)
					{
						tempobj = AIList[backindex].gameObject ;
						UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
					}
					else
					{
						if(AiPlane_num < LowQuality_limitnum[0])//low quality
						{
							AiPlane_num ++ ;
							tempobj = Instantiate(Resources.Load("Planes/F22_AI")) as GameObject;
						}
					}
				}
				else
				{
					backindex = check_ai_name("F2000_AI(Clone)");
					if(backindex != -1)
					{
						tempobj = AIList[backindex].gameObject ;
						UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
					}
					else
					{
						AiPlane_num ++ ;
						tempobj = Instantiate(Resources.Load("Planes/F2000_AI")) as GameObject;
					}
				}
				break ;
			}
			
			// An unknown planetype also leaves tempobj null and ends the call.
			if(tempobj == null)
				return ;
			tempobj.transform.parent = planeParent;
			
			tempai_plane = tempobj.GetComponent<AI_plane>() ;
			tempai_plane.init_plane();
			tempai_plane.init_info(curatt);
			tempai_plane.changeHP();
			
			// With no poses given, the random point is x 0 to 999, y 0, z 2200 to 2999, and
			// rotation is left as it is.
			if(posrot == null)
			{
				tempobj.transform.position = new Vector3(Random.Range(0,1000),0,Random.Range(2200,3000));
			}
			else
			{
				tempobj.transform.position = posrot[i].pos;
				tempobj.transform.rotation = Quaternion.Euler(posrot[i].rot);
			}
			if(backindex == -1)
			{
				tempai_plane.TypeIndex = ailist_index;
				tempai_plane.minimapindex = minimap_plane_index ;
				ailist_index ++ ;
				minimap_plane_index ++ ;
				AIList.Add(tempai_plane);
			}
		}
	}
	/// <summary>
	/// Returns the first inactive entry whose object name matches exactly, so only free objects are
	/// reused; -1 when none.
	/// </summary>
	public int check_ai_name(string strname)
	{
		for(int i = 0 ; i < AIList.Count ; i ++)
		{
			if(strname.Equals(AIList[i].transform.name) && UnityVersionUtil.IsActive(AIList[i].gameObject) == false)
			{
				return i ;
			}
		}
		return -1 ;
	}
	/// <summary>
	/// Same as check_ai_name but matches by ai_type, so any inactive plane model can be reused.
	/// </summary>
	public int check_ai_type(AI_TYPE needtype)
	{
		for(int i = 0 ; i < AIList.Count ; i ++)
		{
			if(AIList[i].ai_type == needtype && UnityVersionUtil.IsActive(AIList[i].gameObject) == false)
			{
				return i ;
			}
		}
		return -1 ;
	}
	/// <summary>
	/// Type 0 is the small ship, 1 the big ship, 2 the mujian model; each is reused by name first.
	/// At low quality new ships stop after three in total, and the first spawn that yields no ship
	/// ends the call.
	/// </summary>
	public void init_aiship(int shiptype,int shipnum,Attribute curatt,List<PosRot> posrot)
	{
		for(int i = 0 ; i < shipnum ; i ++)
		{
			tempobj = null ;
			switch(shiptype)
			{
			case 0://normal
				backindex = check_ai_name("smallship_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else if(GlobalInf.CurrentQuality > SetQuality.level1 || AiShip_num < LowQuality_limitnum[1])
				{
					AiShip_num ++ ;
					tempobj = Instantiate(Resources.Load("Ships/smallship_AI")) as GameObject;
				}
				break ;
			case 1 ://boss
				backindex = check_ai_name("bigship_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else if(GlobalInf.CurrentQuality > SetQuality.level1 || AiShip_num < LowQuality_limitnum[1])
				{
					AiShip_num ++ ;
					tempobj = Instantiate(Resources.Load("Ships/bigship_AI")) as GameObject;
				}
				break ;
			case 2 ://high level warship
				backindex = check_ai_name("mujian_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else if(GlobalInf.CurrentQuality > SetQuality.level1 || AiShip_num < LowQuality_limitnum[1])
				{
					AiShip_num ++ ;
					tempobj = Instantiate(Resources.Load("Ships/mujian_AI")) as GameObject;
				}
				break ;
			}
			if(tempobj == null)
				return ;
			tempobj.transform.parent = shipParent;
			tempship = tempobj.GetComponent<ShipController>() ;
			// Unlike planes, new ships join the list before setup, so they are registered even
			// though init runs afterwards.
			if(backindex == -1)
			{
				tempship.TypeIndex = ailist_index;
				tempship.minimapindex = minimap_ship_index ;
				ailist_index ++ ;
				minimap_ship_index ++ ;
				AIList.Add(tempship);
			}
			tempship.init_ship();
			tempship.init_info(curatt);
			tempship.changeHP();
			if(posrot == null)
			{
				tempobj.transform.position = new Vector3(Random.Range(0,1000),0,Random.Range(2200,3000));
				// continue skips the pose lookup, so posrot may be null but otherwise needs
				// shipnum entries.
				continue ;
			}
			tempobj.transform.position = posrot[i].pos;
			tempobj.transform.rotation = Quaternion.Euler(posrot[i].rot);
		}
	}
	/// <summary>
	/// Nine building types, 0 to 8, each reused by name first. At low quality all types share one
	/// cap of three new buildings.
	/// </summary>
	public void init_build(int buildtype,int buildnum,Attribute curatt,List<PosRot> posrot)
	{
		for(int i = 0 ; i < buildnum ; i ++)
		{
			tempobj = null ;
			switch(buildtype)
			{
			case 0:
				backindex = check_ai_name("hgtw_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else if(GlobalInf.CurrentQuality > SetQuality.level1 || AiBuild_num < LowQuality_limitnum[2])
				{
					AiBuild_num ++ ;
					tempobj = Instantiate(Resources.Load("Building/hgtw_AI")) as GameObject;
				}
				break ;
			case 1 ://normal
				backindex = check_ai_name("bunker_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else if(GlobalInf.CurrentQuality > SetQuality.level1 || AiBuild_num < LowQuality_limitnum[2])
				{
					AiBuild_num ++ ;
					tempobj = Instantiate(Resources.Load("Building/bunker_AI")) as GameObject;
				}
				break ;
			case 2 ://feiji zhiqi boss
				backindex = check_ai_name("zhihuibu_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else if(GlobalInf.CurrentQuality > SetQuality.level1 || AiBuild_num < LowQuality_limitnum[2])
				{
					AiBuild_num ++ ;
					tempobj = Instantiate(Resources.Load("Building/zhihuibu_AI")) as GameObject;
				}
				// The boss flag and reference are set for a reused boss as well as a new one; the
				// last type-2 spawn is the one CheckBoss reads.
				if(tempobj != null)
				{
					ishaveboss = true ;
					bossai = tempobj.GetComponent<BuildingAIController>();
				}
				break ;
			case 3 ://haiguan boss
				backindex = check_ai_name("Xinhaota_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else if(GlobalInf.CurrentQuality > SetQuality.level1 || AiBuild_num < LowQuality_limitnum[2])
				{
					AiBuild_num ++ ;
					tempobj = Instantiate(Resources.Load("Building/Xinhaota_AI")) as GameObject;
				}
				break ;
			case 4 ://defend
				backindex = check_ai_name("LeiDa_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else if(GlobalInf.CurrentQuality > SetQuality.level1 || AiBuild_num < LowQuality_limitnum[2])
				{
					AiBuild_num ++ ;
					tempobj = Instantiate(Resources.Load("Building/LeiDa_AI")) as GameObject;
				}
				break ;
			case 5 ://defend
				backindex = check_ai_name("fangzi1_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else if(GlobalInf.CurrentQuality > SetQuality.level1 || AiBuild_num < LowQuality_limitnum[2])
				{
					AiBuild_num ++ ;
					tempobj = Instantiate(Resources.Load("Building/fangzi1_AI")) as GameObject;
				}
				break ;
			case 6 ://defend
				backindex = check_ai_name("fangzi2_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else if(GlobalInf.CurrentQuality > SetQuality.level1 || AiBuild_num < LowQuality_limitnum[2])
				{
					AiBuild_num ++ ;
					tempobj = Instantiate(Resources.Load("Building/fangzi2_AI")) as GameObject;
				}
				break ;
			case 7 ://add /normal
				backindex = check_ai_name("seabuild1_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else if(GlobalInf.CurrentQuality > SetQuality.level1 || AiBuild_num < LowQuality_limitnum[2])
				{
					AiBuild_num ++ ;
					tempobj = Instantiate(Resources.Load("Building/seabuild1_AI")) as GameObject;
				}
				break ;
			case 8 ://add
				backindex = check_ai_name("seabuild2_AI(Clone)");
				if(backindex != -1)
				{
					tempobj = AIList[backindex].gameObject ;
					UnityVersionUtil.SetActiveRecursive(tempobj,true) ;
				}
				else if(GlobalInf.CurrentQuality > SetQuality.level1 || AiBuild_num < LowQuality_limitnum[2])
				{
					AiBuild_num ++ ;
					tempobj = Instantiate(Resources.Load("Building/seabuild2_AI")) as GameObject;
				}
				break ;
			}
			if(tempobj == null)
				return ;
			tempobj.transform.parent = buildingParent;
			tempbuild = tempobj.GetComponent<BuildingAIController>() ;
			// New buildings are registered before setup, as ships are; reused ones keep their
			// indices.
			if(backindex == -1)
			{
				tempbuild.TypeIndex = ailist_index;
				tempbuild.minimapindex = minimap_build_index ;
				ailist_index ++ ;
				minimap_build_index ++ ;
				AIList.Add(tempbuild);
			}
			tempbuild.init_build();
			tempbuild.init_info(curatt);
			tempbuild.changeHP();
			if(posrot == null)
			{
				tempobj.transform.position = new Vector3(Random.Range(0,1000),0,Random.Range(2200,3000));
				continue ;
			}
			tempobj.transform.position = posrot[i].pos;
			tempobj.transform.rotation = Quaternion.Euler(posrot[i].rot);
		}
	}
	/// <summary>
	/// Two passes. First it gathers living entries within playerFightDis that the main camera sees
	/// in front, where a positive screen z means ahead of the camera. Then it locks the nearest one
	/// within 30 degrees of the player's forward. With no candidate, the aim and yellow missile
	/// frame are hidden.
	/// </summary>
	public void setCurAim()
	{
		if(AIList.Count <= 0)
		{
			UIController.instance.setAIaim(Vector3.zero,false,AI_TYPE.aiplane);
			UIController.instance.missileframe_yellow(Vector3.zero,0,false);
			return ;
		}
		canfightlist.Clear();
		for(int i = 0 ; i < AIList.Count ; i ++)
		{
			//add the ai plane to aim if can fight and show //
			if(AIList[i].isdie == false && Vector3.Distance(PlayerTra.position,AIList[i].m_transform.position) < playerFightDis)
			{
				//have fight and in the front
				if(Camera.mainCamera.WorldToScreenPoint(AIList[i].m_transform.position).z > 0)
				{
					canfightlist.Add(AIList[i]) ;
				}
			}
		}
		if(canfightlist.Count <= 0)
		{
			UIController.instance.setAIaim(Vector3.zero,false,AI_TYPE.aiplane);
			UIController.instance.missileframe_yellow(Vector3.zero,0,false);
			return ;
		}
		mindis = float.PositiveInfinity ;
		// Cleared before the search, so the result is null unless an entry passes the cone test.
		curaimAI = null ;
		for(int i = 0 ; i < canfightlist.Count ; i ++)
		{
			//in the range
			if(Vector3.Angle(canfightlist[i].m_transform.position-PlayerTra.position,PlayerTra.forward) <= 30)
			{
				tempdis = Vector3.Distance(PlayerTra.position,canfightlist[i].m_transform.position) ;
				if(mindis > tempdis)
				{
					mindis = tempdis ;
					curaimAI = canfightlist[i] ;
				}
			}
		}
		//if no ai in aim range
		if(curaimAI == null)
		{
			UIController.instance.setAIaim(Vector3.zero,false,AI_TYPE.aiplane);
			UIController.instance.missileframe_yellow(Vector3.zero,0,false);
		}
		
	}
	float tempdis ;
	float mindis ;
	/// <summary>
	/// Shows the aim marker only within half the fight distance but always refreshes the missile
	/// frame. It drops the target once it is beyond the fight distance, outside the 30 degree cone,
	/// or dead, so the next Update searches again.
	/// </summary>
	public void checkAIM()
	{
		if(Vector3.Distance(PlayerTra.position,curaimAI.m_transform.position) <= playerFightDis*0.5f)
		{
			curaimAI.showAim_ai();
		}
		else
		{
			UIController.instance.setAIaim(Vector3.zero,false,AI_TYPE.aiplane);
		}
		curaimAI.showMissileAI_yellow();
		if(Vector3.Distance(PlayerTra.position,curaimAI.m_transform.position) > playerFightDis || Vector3.Angle(curaimAI.m_transform.position-PlayerTra.position,PlayerTra.forward) > 30)
		{
			curaimAI = null ;
		}
		if(curaimAI != null && curaimAI.isdie)
		{
			curaimAI = null ;
		}
	}
	/// <summary>
	/// Reused scratch list for setCurAim, cleared at the start of each search.
	/// </summary>
	private List<AIController> canfightlist = new List<AIController>();
	void OnDestroy()
	{
		// Clears the static reference so a later scene can register its own pool.
		if(instance != null)
		{
			instance = null ;
		}
	}
}
