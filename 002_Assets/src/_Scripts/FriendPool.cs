/*
 * Keeps a single list of friendly AI units (planes, ships and buildings) and reuses an inactive
 * entry before loading a new prefab from Resources. The creation paths are creat_AI_Fri, which
 * dispatches to init_friplane, init_friship or init_build, and creat_plane_random. Each looks up
 * an idle unit by clone name or type, and otherwise instantiates one within the quality limits. A
 * new unit gets a TypeIndex from a counter shared by all kinds and a minimap index from its own
 * kind, and is then appended to friendlist. Each frame, Update walks the list to show or hide
 * health, direction and minimap markers and to count live buildings. Scratch fields such as
 * tempobj and backindex tie creation to the placement helpers, so their order of use matters.
 */
using UnityEngine;
using System.Collections.Generic;


public class FriendPool : MonoBehaviour {
	
	/// <summary>
	/// Set by the first Awake only and cleared in OnDestroy.
	/// </summary>
	public static FriendPool instance;
	//飞机列表，以后可以加入其他单位列表
	public List<Fri_AIController> friendlist;

	/// <summary>
	/// Spawned units are reparented under one of these, chosen by kind.
	/// </summary>
	public Transform planeparent,shipparent,buildingparent;
	/// <summary>
	/// The unit being placed right now; Cal_Pos_near and Cal_Pos_back read its right vector, so it
	/// must be assigned and oriented before they are called.
	/// </summary>
	private GameObject tempobj;
	private Fri_plane tempplane;
	private Fri_ship tempship;
	private Fri_building tempbuild;
	/// <summary>
	/// frilist_index is shared by every kind and is written to TypeIndex just before the unit is
	/// appended. If friendlist starts empty and only grows here, TypeIndex therefore equals the
	/// list position that check_fightinfo expects as fri_index. The three minimap counters number
	/// each kind separately.
	/// </summary>
	private int frilist_index,minimap_plane_index,minimap_ship_index,minimap_build_index;

	//boss加载的数量
	public bool ishaveboss;
	/// <summary>
	/// Assigned only when init_build case 2 yields an object; CheckFriBoss reads it, so call that
	/// only after such a building exists.
	/// </summary>
	private GameObject bossobj;

	/// <summary>
	/// These counts rise on every instantiation and are not lowered here, and reused units do not
	/// add to them. At quality level1 or below, new objects stop once the counts reach 2 planes, 3
	/// ships and 3 buildings.
	/// </summary>
	public int FriPlane_num,FriShip_num,FriBuild_num;//目前生成台数，低画质预留2，3，3
	private int[] LowQuality_limitnum = new int[]{2,3,3};//实际加载 飞机，船，建筑的数量

	public GameObject[] planeres_objs;
	void Awake(){
		if (instance == null) {
			instance = this;		
		}
		FriPlane_num = 0;
		FriShip_num = 0;
		FriBuild_num = 0;
	}
	/// <summary>
	/// Units marked isdie have their markers hidden by showFri_hp_dir on the next frame; the boss
	/// flag is cleared but bossobj is kept.
	/// </summary>
	public void DisableAllFri(){
		for (int i = 0; i < friendlist.Count; i++) {
			UnityVersionUtil.SetActiveRecursive(friendlist[i].gameObject, false);
			friendlist[i].isdie = true;
		}
		ishaveboss = false;
	}
	/// <summary>
	/// Reactivates and resets every unit, but leaves ishaveboss unchanged.
	/// </summary>
	public void EnableAllFri(){
		for (int i = 0; i < friendlist.Count; i++) {
			UnityVersionUtil.SetActiveRecursive(friendlist[i].gameObject, true);
			friendlist[i].isdie = false;
			friendlist[i].Reset_Fri_AI();
		}
	}
	void Update(){
		showFri_hp_dir();
	}
	//返回一个飞机队列，根据传入的类型，获得信息
	public List<planefightinfo> GetFightInfo(){
		List<planefightinfo> planeinfolist = new List<planefightinfo>();
		for (int i = 0; i < friendlist.Count; i++) {
			if(friendlist[i].fri_type == AI_TYPE.aiplane){
				planefightinfo planeinfo = new planefightinfo();
				planeinfo.planeindex = friendlist[i].TypeIndex;
				planeinfo.selfinfo = friendlist[i].fightinfo;
				planeinfolist.Add(planeinfo);
			}		
		}
		return planeinfolist;
	}
	//判断自己所需的ai是否足够，不足够返回false
	public bool check_list_num(int typeid){
		switch (typeid) {
		//全部
		case 0:
			for (int i = 0; i < friendlist.Count; i++) {
				if(!UnityVersionUtil.IsActive(friendlist[i].gameObject)){
					return false;
				}
			}
			return true;
		//飞机
		case 1:
			for (int i = 0; i < friendlist.Count; i++) {
				if(!UnityVersionUtil.IsActive(friendlist[i].gameObject) && friendlist[i].fri_type == AI_TYPE.aiplane){
					return false;
				}
			}
			return true;
		//建筑
		case 2:
			for (int i = 0; i < friendlist.Count; i++) {
				if(!UnityVersionUtil.IsActive(friendlist[i].gameObject) && friendlist[i].fri_type != AI_TYPE.aiplane && friendlist[i].fri_type != AI_TYPE.aiship){
					return false;
				}
			}
			return true;
		//船
		case 3:
			for (int i = 0; i < friendlist.Count; i++) {
				if(!UnityVersionUtil.IsActive(friendlist[i].gameObject) && friendlist[i].fri_type == AI_TYPE.aiship){
					return false;
				}
			}
			return true;
		}
		return false;
	}
	//判断飞机是否需要还巢,返回ai飞机基地
	public Fri_AIController ship_creat_plane(){
		for (int i = 0; i < friendlist.Count; i++) {
			if(!UnityVersionUtil.IsActive(friendlist[i].gameObject) && friendlist[i].fri_type == AI_TYPE.aiplane){
				return friendlist[i];
			}
		}
		return null;
	}
	//ai传递击杀信息，fri_index为传递击杀的index，ai_index为被击杀的index,-1时为自己
	private string infostr;
	/// <summary>
	/// fri_index -2 does nothing, -1 credits the player, and 0..Count-1 credits that ally; any
	/// other value is ignored. Messages are shown only in challenge mode. ai_index is read only for
	/// plane kills, where it indexes GlobalInf.ai_names.
	/// </summary>
	public void check_fightinfo(AI_TYPE dietype,int fri_index,int ai_index){
		infostr = null;
		//传空，直接return
		if(fri_index == -2){
			return;
		}
		//自己，进行处理
		if(fri_index == -1){
			plane_smothfollow.instance.change_fightinfo(dietype);
			//计算方法后显示击破提示
			if(GlobalInf.gamemode == TASKMODE.chanllenge){
				switch (dietype) {
				case AI_TYPE.aiplane:
					infostr = "[00FF00]you[-] kill [FF0000]"+GlobalInf.ai_names[ai_index]+"[-]";
					break;
				case AI_TYPE.aiship:
					infostr = "[00FF00]you[-] destroyed [FF0000]Warship[-]";
					break;
				case AI_TYPE.aibunker:
					infostr = "[00FF00]you[-] destroyed [FF0000]Tower[-]";
					break;
				case AI_TYPE.aihgtw:
					infostr = "[00FF00]you[-] destroyed [FF0000]Tower[-]";
					break;
				case AI_TYPE.building:
					infostr = "[00FF00]you[-] destroyed the enemy base";
					break;
				case AI_TYPE.smallbuild:
					infostr = "[00FF00]you[-] destroyed the enemy base";
					break;
                case AI_TYPE.aiboss:
                    infostr = "[00FF00]you[-] destroyed the enemy base";
                    break;
				}
				UIController.instance.show_fight_info(infostr);
			}
			return;
		}
		//己方ai飞机
		if (fri_index >= 0 && fri_index < friendlist.Count) {
			friendlist[fri_index].change_fightinfo (dietype);
			//计算方法后显示击破提示
			if(GlobalInf.gamemode == TASKMODE.chanllenge){
				
				// When the ally's type is not in this switch, infostr stays null and the += below
				// yields only the action text.
				switch (instance.friendlist[fri_index].fri_type) {
				case AI_TYPE.aiplane:
					// fri_names is indexed by list position, the same index used for friendlist.
					infostr = "[0000FF]"+GlobalInf.fri_names[fri_index]+"[-]";
					break;
				case AI_TYPE.aiship:
					infostr = "[0000FF]Warship[-]";
					break;
				case AI_TYPE.aibunker:
					infostr = "[0000FF]Tower[-]";
					break;
				case AI_TYPE.aihgtw:
					infostr = "[0000FF]Tower[-]";
					break;
				}
				switch (dietype) {
				case AI_TYPE.aiplane:
					infostr += " kill [FF0000]"+GlobalInf.ai_names[ai_index]+"[-]";
					break;
				case AI_TYPE.aiship:
					infostr += " destroyed [FF0000]Warship[-]";
					break;
				case AI_TYPE.aibunker:
					infostr += " destroyed [FF0000]Tower[-]";
					break;
				case AI_TYPE.aihgtw:
					infostr += " destroyed [FF0000]Tower[-]";
					break;
				case AI_TYPE.building:
					infostr += " destroyed the enemy base";
					break;
				case AI_TYPE.smallbuild:
					infostr += " destroyed the enemy base";
					break;
                case AI_TYPE.aiboss:
                    infostr += " destroyed the enemy base";
                    break;
				}
				UIController.instance.show_fight_info(infostr);
			}
		}
	}
	//复位飞机
	public void friplane_reset(Transform player_tra){
		for (int i = 0; i < friendlist.Count; i++) {
			if(!UnityVersionUtil.IsActive(friendlist[i].gameObject) && friendlist[i].fri_type == AI_TYPE.aiplane){
				friendlist[i].Reset_Fri_AI();
				tempobj = friendlist[i].gameObject;
				tempobj.transform.forward = player_tra.forward;
				tempobj.transform.position = Cal_Pos_back(player_tra);
				UnityVersionUtil.SetActiveRecursive(friendlist[i].gameObject, true);
			}
		}
	}
	public bool CheckFriBoss(){
		if (UnityVersionUtil.IsActive(bossobj.gameObject)) {
			return true;		
		}
		return false;
	}
	//金库刷新基地
	public void SetAllFalse(){
		for (int i = 0; i < friendlist.Count; i++) {
			if(UnityVersionUtil.IsActive(friendlist[i].gameObject) && !friendlist[i].isdie){
				if(friendlist[i].fri_type == AI_TYPE.aibunker){
					friendlist[i].Setdied();
				}
				if(friendlist[i].fri_type == AI_TYPE.aihgtw ){
					friendlist[i].Setdied();
				}
			}
		}
	}

	/// <summary>
	/// Shared by the creation methods; -1 means the object was newly instantiated and must be
	/// registered in friendlist.
	/// </summary>
	private int backindex;
	/// <summary>
	/// Runs num times. Each pass reuses any inactive plane; failing that, above level1 it picks F22
	/// or F2000 at 50/50, since Random.Range(0,2) returns 0 or 1, and at lower quality it creates
	/// F22 only while under the cap. The first pass that yields nothing ends the whole call.
	/// Example: at low quality with FriPlane_num 1, no idle plane and num 3, one plane is made and
	/// then the method returns.
	/// </summary>
	public void creat_plane_random(Transform playertr,int num,int attnum){
		Attribute curatt = DataController.instance.DataAttribute[attnum];
		for (int i = 0; i < num; i++) {
			tempobj = null;
			//当飞机存在时，返回，不存在时创建
			backindex = check_ai_type(AI_TYPE.aiplane);
			//类型 为ai返回
			if(backindex != -1){
				tempobj = friendlist[backindex].gameObject;
				UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
			}else if(GlobalInf.CurrentQuality > SetQuality.level1){
				if(Random.Range(0,2) > 0){
					FriPlane_num++;
					tempobj = Instantiate(Resources.Load("Planes/F22_Fri")) as GameObject;
				}else{
					FriPlane_num++;
					tempobj = Instantiate(Resources.Load("Planes/F2000_Fri")) as GameObject;
				}
			}else if(FriPlane_num < LowQuality_limitnum[0]){
				FriPlane_num++;
				tempobj = Instantiate(Resources.Load("Planes/F22_Fri")) as GameObject;
			}
			if(tempobj == null){
				return;
			}
			tempobj.transform.parent = planeparent;
			tempplane = tempobj.GetComponent<Fri_plane>();
			tempplane.init_plane();
			tempplane.init_info(curatt);
			tempplane.changeHP();
			// Forward is set before position because Cal_Pos_near offsets along tempobj's right
			// vector.
			tempobj.transform.forward = playertr.forward;
			tempobj.transform.position = Cal_Pos_near(playertr);
			// Reused units keep their existing TypeIndex and list slot.
			if(backindex == -1){
				tempplane.TypeIndex = frilist_index;
				tempplane.minimapindex = minimap_plane_index;
				frilist_index++;
				minimap_plane_index++;
				friendlist.Add(tempplane);
			}
		}
	}
	private Vector3 dirtemp;
	private int indextemp;
	private int valueright;
	/// <summary>
	/// Pool of six lateral offsets. Each Cal_Pos_near call draws one at random and removes it, and
	/// the pool is refilled only when empty, so six calls in a row get six different offsets.
	/// </summary>
	private List<int> rightval = new List<int>();
	/// <summary>
	/// Anchors at the centre point when the base is more than flyrange_AI+1000 away from it, and at
	/// the base otherwise. It then adds a drawn lateral offset along tempobj's right plus the
	/// flattened base forward times 0..5 × 50, i.e. 0–250 ahead. No height is added. Example:
	/// drawing 300 with Random 2 gives anchor + right×300 + forward×100.
	/// </summary>
	public Vector3 Cal_Pos_near(Transform bastra){
		if(rightval.Count == 0){
			rightval = new List<int>{-600,-300,-10,10,300,600};
		}
		if(Vector3.Distance(bastra.position,GlobalInf.centerpoint) > GlobalInf.flyrange_AI+1000){
			dirtemp = bastra.forward;
			dirtemp.y = 0;
			dirtemp = dirtemp.normalized;
			indextemp = Random.Range(0,rightval.Count);
			valueright = rightval[indextemp];
			rightval.RemoveAt(indextemp);//使用一次后删除
			return GlobalInf.centerpoint + tempobj.transform.right *valueright + dirtemp * Random.Range(0,6)*50; 
		}else{
			dirtemp = bastra.forward;
			dirtemp.y = 0;
			dirtemp = dirtemp.normalized;
			indextemp = Random.Range(0,rightval.Count);
			valueright = rightval[indextemp];
			rightval.RemoveAt(indextemp);//使用一次后删除
			return bastra.position + tempobj.transform.right *valueright + dirtemp * Random.Range(0,6)*50; 
		}
	}
	/// <summary>
	/// When the base is far from the centre, the point is 3000 ahead of the centre along the base
	/// heading; otherwise it is 3000 behind the base. Height adds 450 + (0..9)×20, i.e. 450–630,
	/// and the lateral offset is (-20..19)×50, i.e. -1000 to 950. Example: a nearby base heading +z
	/// gives base + (0, 450..630, -3000) + right × offset.
	/// </summary>
	public Vector3 Cal_Pos_back(Transform bastra){
		if(Vector3.Distance(bastra.position,GlobalInf.centerpoint) > GlobalInf.flyrange_AI+1000){
			dirtemp = bastra.forward;
			dirtemp.y = 0;
			dirtemp = dirtemp.normalized;
			return GlobalInf.centerpoint + Vector3.up*(450 + Random.Range(0,10)*20) + dirtemp * 3000 + tempobj.transform.right * (Random.Range(-20,20)*50); 
		}else{
			dirtemp = -bastra.forward;
			dirtemp.y = 0;
			dirtemp = dirtemp.normalized;
			return bastra.position + Vector3.up*(450 + Random.Range(0,10)*20) + dirtemp * 3000 + tempobj.transform.right * (Random.Range(-20,20)*50); 
		}
	}
	/// <summary>
	/// Ignores ID -1 or a non-positive num. npctype 0 spawns planes, 1 ships and 2 buildings, while
	/// other npctypes do nothing; npcmode picks the model and attribute_id picks the stats row.
	/// </summary>
	public void creat_AI_Fri(NPC_ID_num id_num){
		if(id_num.ID == -1 || id_num.num <= 0){
			return;
		}
		switch (DataController.instance.DataNPC[id_num.ID].npctype) {
		case 0:
			init_friplane(DataController.instance.DataNPC[id_num.ID].npcmode,id_num.num,DataController.instance.DataAttribute[DataController.instance.DataNPC[id_num.ID].attribute_id],id_num.pos_rot);
			break;
		case 1:
			init_friship(DataController.instance.DataNPC[id_num.ID].npcmode,id_num.num,DataController.instance.DataAttribute[DataController.instance.DataNPC[id_num.ID].attribute_id],id_num.pos_rot);
			break;
		case 2:
			init_build(DataController.instance.DataNPC[id_num.ID].npcmode,id_num.num,DataController.instance.DataAttribute[DataController.instance.DataNPC[id_num.ID].attribute_id],id_num.pos_rot);
			break;
		}
	}
	//检查ai中有没有空闲中的指定名字，返回对应的index,没有返回-1
	public int check_ai_name(string strname){
		for (int i = 0; i < friendlist.Count; i++) {
			if(strname.Equals(friendlist[i].transform.name) && !UnityVersionUtil.IsActive(friendlist[i].gameObject)){
				return i;
			}
		}
		return -1;
	}

	//检查ai中有没有空闲中的指定类型，返回对应的index,没有返回-1
	public int check_ai_type(AI_TYPE needtype){
		for (int i = 0; i < friendlist.Count; i++) {
			if(friendlist[i].fri_type == needtype && !UnityVersionUtil.IsActive(friendlist[i].gameObject)){
				return i;
			}
		}
		return -1;
	}
	//初始化飞机
	public void init_friplane(int planetype,int num,Attribute curatt,List<PosRot> posrot)
	{
		for (int i = 0; i < num; i++) {
			tempobj = null;
			//创建飞机
			switch (planetype)
			{
			//F22
			case 0:
				//检测有没有已死亡的
				backindex = check_ai_name("F22_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriPlane_num < LowQuality_limitnum[0]){
					FriPlane_num++;
					tempobj = Instantiate(Resources.Load("Planes/F22_Fri")) as GameObject;
				}
				break;
			//F2000
			case 1:
				if(GlobalInf.CurrentQuality <= SetQuality.level1){
					//检测有没有已死亡的
					backindex = check_ai_name("F22_Fri(Clone)");
					//类型 为ai返回
					if(backindex != -1){
						tempobj = friendlist[backindex].gameObject;
						UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
					}else if(FriPlane_num < LowQuality_limitnum[0]){
						FriPlane_num++;
						tempobj = Instantiate(Resources.Load("Planes/F22_Fri")) as GameObject;
					}
				}else{
					//检测有没有已死亡的
					backindex = check_ai_name("F2000_Fri(Clone)");
					//类型 为ai返回
					if(backindex != -1){
						tempobj = friendlist[backindex].gameObject;
						UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
					}else{
						FriPlane_num++;
						tempobj = Instantiate(Resources.Load("Planes/F2000_Fri")) as GameObject;
					}
				}
				break;
			}
			// Once the cap is hit, the remaining iterations are skipped as well.
			if(tempobj == null){
				return;
			}
			tempobj.transform.parent = planeparent;
			tempplane = tempobj.GetComponent<Fri_plane>();
			tempplane.init_plane();
			//写在数据编辑里的数值
			tempplane.init_info(curatt);
			tempplane.changeHP();
			// With no preset, the position is x 0–999, y 0, z 2200–2999 (integer Random.Range
			// excludes the max), and rotation is left as is.
			if(posrot == null){
				tempobj.transform.position = new Vector3((float)(Random.Range(0, 1000)),0,(float)(Random.Range(2200, 3000)));
			}else{
				tempobj.transform.position = posrot[i].pos;
				tempobj.transform.rotation = Quaternion.Euler(posrot[i].rot);
			}
			if(backindex == -1){
				tempplane.TypeIndex = frilist_index;
				tempplane.minimapindex = minimap_plane_index;
				frilist_index++;
				minimap_plane_index++;
				friendlist.Add(tempplane);
			}
		}
	}
	/// <summary>
	/// The three ship models share one low-quality cap of 3. Unlike planes, a new ship is
	/// registered before init_ship runs.
	/// </summary>
	public void init_friship(int shiptype,int num,Attribute curatt,List<PosRot> posrot)
	{
		for (int i = 0; i < num; i++) {
			tempobj = null;
			//创建船
			switch (shiptype)
			{
			case 0:
				//检测有没有已死亡的
				backindex = check_ai_name("smallship_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriShip_num < LowQuality_limitnum[1]){
					FriShip_num++;
					tempobj = Instantiate(Resources.Load("Ships/smallship_Fri")) as GameObject;
				}
				break;
			case 1:
				//检测有没有已死亡的
				backindex = check_ai_name("bigship_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriShip_num < LowQuality_limitnum[1]){
					FriShip_num++;
					tempobj = Instantiate(Resources.Load("Ships/bigship_Fri")) as GameObject;
				}
				break;
			case 2:
				//检测有没有已死亡的
				backindex = check_ai_name("mujian_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriShip_num < LowQuality_limitnum[1]){
					FriShip_num++;
					tempobj = Instantiate(Resources.Load("Ships/mujian_Fri")) as GameObject;
				}
				break;
			}
			if(tempobj == null){
				return;
			}
			tempobj.transform.parent = shipparent;
			tempship = tempobj.GetComponent<Fri_ship>();
			
			if(backindex == -1){
				tempship.TypeIndex = frilist_index;
				tempship.minimapindex = minimap_ship_index;
				frilist_index++;
				minimap_ship_index++;
				friendlist.Add(tempship);
			}
			tempship.init_ship();
			//写在数据编辑里的数值
			tempship.init_info(curatt);
			tempship.changeHP();
			if(posrot == null){
				tempobj.transform.position = new Vector3((float)(Random.Range(0, 1000)),0,(float)(Random.Range(2200, 3000)));
			}else{
				tempobj.transform.position = posrot[i].pos;
				tempobj.transform.rotation = Quaternion.Euler(posrot[i].rot);
			}
		}
	}
	
	/// <summary>
	/// Nine models, 0–8, share one low-quality cap of 3; an unknown type yields nothing and ends
	/// the call.
	/// </summary>
	public void init_build(int buildtype,int buildnum,Attribute curatt,List<PosRot> posrot)
	{
		for (int i = 0; i < buildnum; i++) {
			tempobj = null;
			
			switch (buildtype)
			{
			case 0:
				//检测有没有已死亡的
				backindex = check_ai_name("hgtw_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriBuild_num < LowQuality_limitnum[2]){
					FriBuild_num++;
					tempobj = Instantiate(Resources.Load("Building/hgtw_Fri")) as GameObject;
				}
				break;
				
			case 1:
				//检测有没有已死亡的
				backindex = check_ai_name("bunker_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriBuild_num < LowQuality_limitnum[2]){
					FriBuild_num++;
					tempobj = Instantiate(Resources.Load("Building/bunker_Fri")) as GameObject;
				}
				break;
			case 2:
				//检测有没有已死亡的
				backindex = check_ai_name("zhihuibu_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriBuild_num < LowQuality_limitnum[2]){
					FriBuild_num++;
					tempobj = Instantiate(Resources.Load("Building/zhihuibu_Fri")) as GameObject;
				}
				// Both a reused and a new case-2 building become the boss.
				if(tempobj != null){
					ishaveboss = true;
					bossobj = tempobj;
				}
				break;
			case 3:
				//检测有没有已死亡的
				backindex = check_ai_name("Xinhaota_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriBuild_num < LowQuality_limitnum[2]){
					FriBuild_num++;
					tempobj = Instantiate(Resources.Load("Building/Xinhaota_Fri")) as GameObject;
				}
				break;	
			case 4:
				//检测有没有已死亡的
				backindex = check_ai_name("LeiDa_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriBuild_num < LowQuality_limitnum[2]){
					FriBuild_num++;
					tempobj = Instantiate(Resources.Load("Building/LeiDa_Fri")) as GameObject;
				}
				break;	
			case 5:
				//检测有没有已死亡的
				backindex = check_ai_name("fangzi1_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriBuild_num < LowQuality_limitnum[2]){
					FriBuild_num++;
					tempobj = Instantiate(Resources.Load("Building/fangzi1_Fri")) as GameObject;
				}
				break;
			case 6:
				//检测有没有已死亡的
				backindex = check_ai_name("fangzi2_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriBuild_num < LowQuality_limitnum[2]){
					FriBuild_num++;
					tempobj = Instantiate(Resources.Load("Building/fangzi2_Fri")) as GameObject;
				}
				break;	
			case 7:
				//检测有没有已死亡的
				backindex = check_ai_name("seabuild1_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriBuild_num < LowQuality_limitnum[2]){
					FriBuild_num++;
					tempobj = Instantiate(Resources.Load("Building/seabuild1_Fri")) as GameObject;
				}
				break;
			case 8:
				//检测有没有已死亡的
				backindex = check_ai_name("seabuild2_Fri(Clone)");
				//类型 为ai返回
				if(backindex != -1){
					tempobj = friendlist[backindex].gameObject;
					UnityVersionUtil.SetActiveRecursive(tempobj.gameObject, true);
				}else if(GlobalInf.CurrentQuality > SetQuality.level1 || FriBuild_num < LowQuality_limitnum[2]){
					FriBuild_num++;
					tempobj = Instantiate(Resources.Load("Building/seabuild2_Fri")) as GameObject;
				}
				break;	
			}
			if(tempobj == null){
				return;
			}
			tempobj.transform.parent = buildingparent;
			tempbuild = tempobj.GetComponent<Fri_building>();
			if(backindex == -1){
				tempbuild.TypeIndex = frilist_index;
				tempbuild.minimapindex = minimap_build_index;
				frilist_index++;
				minimap_build_index++;
				friendlist.Add(tempbuild);
			}
			tempbuild.init_build();
			//写在数据编辑里的数值
			tempbuild.init_info(curatt);
			tempbuild.changeHP();
			if(posrot == null){
				tempobj.transform.position = new Vector3((float)(Random.Range(0, 1000)),0,(float)(Random.Range(2200, 3000)));
			}else{
				tempobj.transform.position = posrot[i].pos;
				tempobj.transform.rotation = Quaternion.Euler(posrot[i].rot);
			}
		}
	}
	//ai飞机巡航中常态化
	int buildnum;
	/// <summary>
	/// Live units show their markers; dead ones hide them. Every live unit that is neither a plane
	/// nor a ship counts as a building, and in challenge mode that count goes to DefendTheBase when
	/// it exists.
	/// </summary>
	public void showFri_hp_dir(){
		buildnum = 0;
		for (int i = 0; i < friendlist.Count; i++) {
			if(friendlist[i].isdie == false){
				friendlist[i].showHPanddir();
				friendlist[i].minimapshow();
				//计算
				if(friendlist[i].fri_type != AI_TYPE.aiship && friendlist[i].fri_type != AI_TYPE.aiplane){
					buildnum++;
				}
			}else{
				friendlist[i].disappearhp_dir();
				friendlist[i].minimapdis();
			}
		}
		//计算建筑物的数量并处理
		if(GlobalInf.gamemode == TASKMODE.chanllenge && DefendTheBase.instance!=null)
			DefendTheBase.instance.CheckbuildNum_fri(buildnum);
	}
	//敌机寻找目标，返回距离最近的己方单位
	public Fri_AIController calfirhttarget(Vector3 aitrans_pos,bool isplane){
		if(friendlist.Count == 0){
			return null;
		}
		float leastdis = float.PositiveInfinity;
		int index = 0;
		float tempdis;
		bool have_target = false;
		for (int i = 0; i < friendlist.Count; i++) {
			if(!friendlist[i].isdie){
				if(isplane){
					if(friendlist[i].fri_type == AI_TYPE.aiplane){
						tempdis = Vector3.Distance(aitrans_pos,friendlist[i].m_transform.position);
						if(tempdis < leastdis){
							leastdis = tempdis;
							index = i;
							have_target = true;
						}
					}else{
						tempdis = Vector3.Distance(aitrans_pos,friendlist[i].m_transform.position);
						if(tempdis <leastdis){
							leastdis = tempdis;
							index = i;
							have_target = true;
						}
						//20%概率去找建筑
						if(Random.Range(0,10) > 7){
							leastdis = 0;
							index = i;
							have_target = true;
						}
					}
				}else{
					if(friendlist[i].fri_type == AI_TYPE.aiplane){
						tempdis = Vector3.Distance(aitrans_pos,friendlist[i].m_transform.position);
						if(tempdis < leastdis){
							leastdis = tempdis;
							index = i;
							have_target = true;
						}
					}
				}
			}

		}
		//离玩家太近
		if(Vector3.Distance(plane_smothfollow.instance.m_Transform.position,aitrans_pos) < leastdis){
			return null;
		}
		if(have_target){
			return friendlist[index];
		}
		return null;
	}
	/// <summary>
	/// Clears the static reference whenever it is set.
	/// </summary>
	void OnDestroy(){
		if(instance != null){
			instance = null;
		}
	}
}
