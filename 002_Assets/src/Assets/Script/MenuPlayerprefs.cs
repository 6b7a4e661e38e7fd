/*
 * Keeps the player's saved progress in memory and mirrors each change into Unity PlayerPrefs under
 * string keys, many of them suffixed with an index, such as "planelock"+i. Awake allocates
 * fixed-size arrays, and most read methods then load one group of keys only once, guarded by their
 * own flag, so later calls do not overwrite values already changed in memory. Setters and the
 * Add/Dec methods update a field and write the matching key at once; currency and energy changes
 * also refresh the menu UI through MenuUIController, and plane, weapon and achievement changes
 * report to Platform. Level progress packs an unlock flag and star digits into one int per group
 * of six levels. On quit or loss of focus it schedules local notifications, and on focus loss it
 * also flushes PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Result type of GetExp: the level, progress within it, its threshold, the running total and the
/// rank names.
/// </summary>
[System.Serializable]
public class expdata
{
	public int level;
	public int curexp;
	public int maxexp;
	public int allexp;
	public string name;
	public string nextname;
}

public class MenuPlayerprefs : MonoBehaviour
{
	/// <summary>
	/// Static, so the ad state is shared process-wide and used by the static SaveAdTimes without an
	/// instance.
	/// </summary>
	public static bool IsDiamondADReward = true;
	public static int DiamondAdTimes = 0;
	public static MenuPlayerprefs instance;
	
	/// <summary>
	/// Experience needed to pass each level; GetExp subtracts these in order, so entry i is the
	/// cost of going from level i+1 to level i+2.
	/// </summary>
	int[] playerExp = new int[18] { 160, 307, 1010, 1502, 1983, 3866, 4892, 5882, 6837, 10549, 15364, 13926, 15291, 16573, 22399, 19154, 20167, 21095 };
	/// <summary>
	/// One name per level, one more entry than playerExp, so the maximum index 18 from GetExp still
	/// has a name.
	/// </summary>
	string[] rankname = new string[19] { "Airman Basic", "Airman", "Airman First Class", "Senior Airman", "Staff Sergeant", "Technical Sergeant", "Master Sergeant", "Chief Master Sergeant", "Second Lieutenant", "First Lieutenant", "Captain", "Major", "Lieutenant Colonel", "Colonel", "Brigadier General", "Major General", "Lieutenant General", "General",
		"General of the Air Force"
	};
	
	[HideInInspector]
	public int StartPlane;					// 开场飞机
	[HideInInspector]
	public int allmoney;					// 金币的值
	[HideInInspector]
	public int alldiamond;					// 钻石的值
	[HideInInspector]
	public int allenergy;					// 体力的值
	[HideInInspector]
	public int allexp;						// 总经验
	[HideInInspector]
	public int maxenergy;					// 最大体力
	[HideInInspector]
	public string EnergyStartTime;		// 体力开始恢复的时间
	[HideInInspector]
	public int energylimittimes;			// 最大体力增加次数
	[HideInInspector]
	public int curgamelevel;				// 当前关卡
	[HideInInspector]
	public int nextlevel;					// 总循环的第几遍
	/// <summary>
	/// One int per group of six levels: adding 1000000 marks the group unlocked, and the lower
	/// digits are summed as stars by callevel_star.
	/// </summary>
	public int[] biglevelinfo;			//关卡解锁信息   0 1 2 3
	public int[] levelstar;				// 所有的具体关卡的 星
	public int[] levelboxinfo;			// 所有的具体关卡的 宝箱

	public DateSave_Challenge[] DS_Challenge;
	public DataSave_Plane[] DS_Plane;

	public weaponlock[] armourlock;
	public weaponlock[] gunlock;
	public weaponlock[] longlock;
	public weaponlock[] multiplelock;
	public weaponlock[] misslock;

	public int[] piecenum;//宝箱开出的碎片
	public int[] ds_star_achi;
	public int[] ds_item_achi;
	public int[] daytask_item;
	[HideInInspector]
	public int haveboxnum;		//已经获得的宝箱 可开启的数量
	[HideInInspector]
	public int allopenboxnum;	// 总共开启的次数
	public int[] pieceflag;		// 宝箱扫过的碎片状态
	[HideInInspector]
	public int firstshowgame;	// 是否显示 more game界面 只显示一次

	public int[] challengehint;
	public int[] planehint;
	[HideInInspector]
	public int menufirst;
	[HideInInspector]
	public int bonusisfirst;//是否是第一次获取bonus 第二次强制拥有全技能

	[HideInInspector]
	public int saleid;//已经购买的礼包id 0 未购买 1 购买10关前礼包  2 购买10关后  3 购买16关之后
	[HideInInspector]
	public int popsaleflag;//还没弹出过礼包
	[HideInInspector]
	public string SaleStartTime;

	private bool islostfocus;
	/// <summary>
	/// Each flag makes its read method run once; after the first call, memory is the source of
	/// truth.
	/// </summary>
	private bool basedataflag = false;
	private bool chahintflag = false;
	private bool boxflag = false;
	private bool dailyflag = false;
	private bool achiflag = false;
	private bool storeflag = false;
	private bool challgengeflag = false;
	private bool alllevelflag = false;

	
	
	
	
	/// <summary>
	/// Target values for daily tasks 0 to 6; readdaytask_zero compares tasks 1 to 6 against them,
	/// so slot 0 itself is never compared against finishNum[0].
	/// </summary>
	private int[] finishNum = new int[7] { 6, 3, 2, 3, 1, 20, 600 };//每日任务对应后面的105, 102, 101, 103, 107, 106,208

	/// <summary>
	/// Only the first instance becomes the static instance, but every instance allocates its own
	/// arrays. The lengths set here fix how many indexed keys each read method loads.
	/// </summary>
	void Awake()
	{
		if (instance == null) {
			instance = this;
		}
		biglevelinfo = new int[8];
		levelstar = new int[48];
		levelboxinfo = new int[16];

		DS_Challenge = new DateSave_Challenge[4];
		DS_Plane = new DataSave_Plane[10];
		armourlock = new weaponlock[8];
		gunlock=new weaponlock[10];
		longlock=new weaponlock[8];
		multiplelock=new weaponlock[8];
		misslock=new weaponlock[2];

		piecenum=new int[10];
		ds_star_achi=new int[18];
		ds_item_achi=new int[18];
		daytask_item=new int[7];
		pieceflag= new int[10];
		challengehint=new int[12];
		planehint=new int[10];
	}

	//开场飞机
	public void readstartplane()
	{
		StartPlane=PlayerPrefs.GetInt("startplane");
	}

	/// <summary>
	/// Writes only when the value changes, which avoids a PlayerPrefs write on repeated calls.
	/// </summary>
	public void savestartplane(int startnum)
	{
		if(StartPlane!=startnum)
		{
			StartPlane=startnum;
			PlayerPrefs.SetInt("startplane",startnum);
		}
	}

	/// <summary>
	/// Defaults apply only when a key has never been written: for example, a new player gets 200
	/// coins, 20 diamonds and 30 of 30 energy, with both sale times at "1".
	/// </summary>
	public void readBaseData()
	{
		if (basedataflag) {
			return ;
		}
		basedataflag=true;
		allmoney = PlayerPrefs.GetInt ("coin", 200);
		alldiamond = PlayerPrefs.GetInt ("diamond", 20);
		allenergy = PlayerPrefs.GetInt ("energy", 30);
		allexp = PlayerPrefs.GetInt ("exp", 0);
		maxenergy = PlayerPrefs.GetInt ("maxenergy", 30);
		EnergyStartTime = PlayerPrefs.GetString ("energystarttime", "1");
		energylimittimes = PlayerPrefs.GetInt ("energylimittimes");
		firstshowgame = PlayerPrefs.GetInt ("firstshowgame");
		menufirst = PlayerPrefs.GetInt("menufirst",1);
		bonusisfirst = PlayerPrefs.GetInt("bonusfirst",1);

		saleid = PlayerPrefs.GetInt ("saleid");
		SaleStartTime = PlayerPrefs.GetString ("salestarttime", "1");
		popsaleflag = PlayerPrefs.GetInt ("popsaleflag");

		curgamelevel = PlayerPrefs.GetInt("curlevel");



		// The key embeds today's short date string, so the first read on a new day finds no key,
		// resets the ad count to 0 and marks the day; later reads that day load the stored count.
		string date =System.DateTime.Now.ToShortDateString();
		int time = PlayerPrefs.GetInt("AdTimes"+date,0);
		if (time == 0) {
			PlayerPrefs.SetInt("DiamondAdTimes",0);
			DiamondAdTimes = 0;
			PlayerPrefs.SetInt("AdTimes"+date,1);
		}else {
			DiamondAdTimes = PlayerPrefs.GetInt("DiamondAdTimes",0);
		}

		// More than 6 ads watched today turns the reward off until the count is reset on a later
		// day.
		if (DiamondAdTimes > 6) {
			IsDiamondADReward = false;
		}else {
			IsDiamondADReward = true;
		}

	}

	/// <summary>
	/// Counts one more watched ad and persists it; the reward stays available until the count
	/// reaches 99999.
	/// </summary>
	public static void SaveAdTimes() {
		DiamondAdTimes++;
		PlayerPrefs.SetInt("DiamondAdTimes",DiamondAdTimes);

		if (DiamondAdTimes >= 99999) {
			IsDiamondADReward = false;
		}else {
			IsDiamondADReward = true;
		}
	}

	public void setmenufirst()
	{
		menufirst=0;
		PlayerPrefs.SetInt("menufirst",0);
	}

	public void setbonusfirst(int num)
	{
		bonusisfirst=num;
		PlayerPrefs.SetInt("bonusfirst",num);
	}

	//购买了
	public void save_sale(int id)
	{
		saleid=id;
		SaleStartTime=System.DateTime.Now.Ticks.ToString();

		PlayerPrefs.SetInt ("saleid",saleid);
		PlayerPrefs.SetString ("salestarttime",SaleStartTime);
	}

	//已经弹出过礼包了
	public void set_popsaleflag()
	{
		popsaleflag=0;
		PlayerPrefs.SetInt ("popsaleflag",0);
	}

	//previous为1  购买充值奖励
	public void ForSaleGive(int id)
	{
		if(id==12)
		{
			unlock_armour(1);
			unlock_long(1);
			AddEnergy(60);
			AddMoney(6000);
			AddDiamod(130);
			save_plane_lock(2);
			if(curgamelevel>=17)
				save_sale(2);
			else
				save_sale(1);
            
        }
		else
		{
			unlock_armour(4);
			unlock_gun(4);
			unlock_long(3);
			unlock_multiple(3);
			unlock_miss(0);
			save_plane_lock(5);
			save_sale(3);
		}
		PlayerPrefs.Save ();
		MenuUIController.instance.mainui.sale_buyok(id);
        MenuUIController.instance.mainui.changePlane();
	}

	public void readchall_hint()
	{
		if(chahintflag)
		{
			return ;
		}
		chahintflag=true;

		for (int i = 0; i < challengehint.Length; i++) {
			challengehint[i]=PlayerPrefs.GetInt("chalhint"+i,0);
		}
	}

	/// <summary>
	/// Setting a hint to 1 is one-way; repeated calls return early without writing.
	/// </summary>
	public void setchall_hint(int index)
	{
		if(challengehint[index]==1)
			return ;
		challengehint[index]=1;
		PlayerPrefs.SetInt("chalhint"+index,1);
	}

	//宝箱
	public void readbox()
	{
		if (boxflag) {
			return ;
		}
		boxflag=true;
		haveboxnum = PlayerPrefs.GetInt("haveboxnum");
		allopenboxnum = PlayerPrefs.GetInt ("allopenboxnum");
		for (int i = 0; i < pieceflag.Length; i++) {
			pieceflag[i]=PlayerPrefs.GetInt("pieceflag"+i,0);
		}
	}

	/// <summary>
	/// Positive num adds boxes and negative num opens them. For example, 3 boxes and num -1 leaves
	/// 2 and raises the total opened by 1. The count is clamped at 0, and num 0 writes nothing.
	/// </summary>
	public void savebox(int num)
	{
		haveboxnum+=num;
		if (haveboxnum < 0) {
			haveboxnum=0;
		}
		if(num!=0)
			PlayerPrefs.SetInt("haveboxnum",haveboxnum);
		if (num < 0) {
			allopenboxnum-=num;
			PlayerPrefs.SetInt("allopenboxnum",allopenboxnum);
		}
	}

	public void savepieceflag(int ind)
	{
		pieceflag[ind]=1;
		PlayerPrefs.SetInt("pieceflag"+ind,1);
	}

	/// <summary>
	/// The daily reset runs only when Platform reports a server time above zero; otherwise stored
	/// progress is loaded as-is, even on a new date. A date key works like the ad counter in
	/// readBaseData: the first read of a day zeroes all seven tasks.
	/// </summary>
	public void readdailytask()
	{
		if (dailyflag) {
			return ;
		}
		dailyflag = true;
		if (Platform.GetServerTime() > 0) {
			string date = System.DateTime.Now.ToShortDateString();
			int time = PlayerPrefs.GetInt("daytasktime"+date,0);
			if (time == 0) {
				for (int i = 0; i < daytask_item.Length; i++) {
					daytask_item[i]=0;
					PlayerPrefs.SetInt("daytask"+i,0);
				}
				PlayerPrefs.SetInt("daytasktime"+date,1);
			}else {
				for (int j = 0; j < daytask_item.Length; j++) {
					daytask_item[j]=PlayerPrefs.GetInt("daytask"+j);
				}
			}
		}else {
			for (int j = 0; j < daytask_item.Length; j++) {
				daytask_item[j]=PlayerPrefs.GetInt("daytask"+j);
			}
		}
	}

	/// <summary>
	/// Recomputes slot 0 as the number of finished tasks, where -1 or reaching finishNum counts as
	/// finished. Task 6 also adds this session's Time.time, which is not saved until quit. For
	/// example, a stored 450 plus 200 seconds gives 650, which is at least 600, so task 6 counts.
	/// </summary>
	public int readdaytask_zero()
	{
		daytask_item [0] = 0;
		// Stops before the last index so that task 6 can be checked separately with the session
		// time added.
		for (int i = 1; i < daytask_item.Length-1; i++) {
			if(daytask_item[i]==-1 || daytask_item[i]>=finishNum[i])
				daytask_item[0]+=1;
		}
		if (daytask_item [6] == -1 || daytask_item [6] + (int)Time.time >= finishNum [6])
			daytask_item [0] += 1;

		return daytask_item[0];
	}

	//领取每日任务
	public void savedailytask(int index)
	{
		// A value of -1 marks a task that stays fixed, so it is never incremented.
		if(daytask_item[index]==-1)return ;
		daytask_item[index]++;
		PlayerPrefs.SetInt("daytask"+index, daytask_item[index]);
	}

	//设置每日任务
	public void setdailytask(int index,int num)
	{
		if(daytask_item[index]!=num)
		{
			daytask_item[index]=num;
			PlayerPrefs.SetInt("daytask"+index, daytask_item[index]);
		}
	}

	public void adddailytask(int index,int num)
	{
		if(num==0 || daytask_item[index]==-1)return ;
		daytask_item[index]+=num;
		PlayerPrefs.SetInt("daytask"+index, daytask_item[index]);
	}

	public void readachievement()
	{
		if (achiflag) {
			return;
		}
		achiflag=true;
		for (int i = 0; i < ds_star_achi.Length; i++) {
			ds_star_achi[i]=PlayerPrefs.GetInt("star_achi"+i);
			ds_item_achi[i]=PlayerPrefs.GetInt("item_achi"+i);
		}
		// Item achievements 2, 3 and 4 start at 1 instead of 0 on first load.
		if (ds_item_achi [2] == 0) {
			ds_item_achi [2] = 1;
		}
		if (ds_item_achi [3] == 0) {
			ds_item_achi [3] = 1;
		}
		if (ds_item_achi [4] == 0) {
			ds_item_achi [4] = 1;
		}
	}
	public void savestarachi(int index)
	{
		ds_star_achi[index]++;
		PlayerPrefs.SetInt("star_achi"+index, ds_star_achi[index]);
		Platform.flurryEvent_achievement(index,ds_star_achi[index]);
	}
	public void saveitemachi(int index,int num)
	{
		ds_item_achi[index]+=num;
		PlayerPrefs.SetInt("item_achi"+index, ds_item_achi[index]);
	}

	public void readpiece()
	{
		for (int j=0;j<piecenum.Length;j++) {
			piecenum[j]=PlayerPrefs.GetInt("piecenum"+j);
		}
	}

	public void addpiece(int index,int num)
	{
		Debug.Log("+++ *********** addpiece index:"+index+"\t num:"+num);
		if(num==0)
			return ;
		piecenum[index]+=num;
		PlayerPrefs.SetInt("piecenum"+index,piecenum[index]);
	}

	/// <summary>
	/// Spends pieces only when enough are held; otherwise nothing changes and false is returned.
	/// </summary>
	public bool DecPiece(int index,int num)
	{
		if (piecenum [index] >= num) {
			piecenum[index]-=num;
			PlayerPrefs.SetInt("piecenum"+index,piecenum[index]);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Without saved keys, only plane 0 and the first armour, gun and long weapon start unlocked
	/// (0), while every multiple and miss weapon starts locked (1). Multiple and miss equip slots
	/// default to -1, which means nothing equipped.
	/// </summary>
	public void readStoreData()
	{
		if (storeflag) {
			return ;
		}
		storeflag = true;
		for (int i = 0; i < DS_Plane.Length; i++) {
			if(i==0)
				DS_Plane[i].islock=PlayerPrefs.GetInt("planelock"+i, 0);
			else
				DS_Plane[i].islock=PlayerPrefs.GetInt("planelock"+i, 1);
			DS_Plane[i].armourtype=PlayerPrefs.GetInt("armourtype"+i, 0);
			DS_Plane[i].guntype=PlayerPrefs.GetInt("guntype"+i, 0);
			DS_Plane[i].longtype=PlayerPrefs.GetInt("longtype"+i, 0);
			DS_Plane[i].multipletype=PlayerPrefs.GetInt("multipletype"+i, -1);
			DS_Plane[i].misstype=PlayerPrefs.GetInt("misstype"+i, -1);
		}

		for (int i = 0; i < armourlock.Length; i++) {
			if(i==0)
				armourlock[i].islock= PlayerPrefs.GetInt("armourlock"+i, 0);
			else
				armourlock[i].islock= PlayerPrefs.GetInt("armourlock"+i, 1);
			armourlock[i].curlv=PlayerPrefs.GetInt("armourlockcurlv"+i,0);
		}
		
		for (int i = 0; i < gunlock.Length; i++) {
			if(i==0)
				gunlock[i].islock= PlayerPrefs.GetInt("gunlock"+i, 0);
			else
				gunlock[i].islock= PlayerPrefs.GetInt("gunlock"+i, 1);
			gunlock[i].curlv=PlayerPrefs.GetInt("gunlockcurlv"+i,0);
		}

		for (int i = 0; i < longlock.Length; i++) {
			if(i==0)
				longlock[i].islock= PlayerPrefs.GetInt("longlock"+i, 0);
			else
				longlock[i].islock= PlayerPrefs.GetInt("longlock"+i, 1);
			longlock[i].curlv=PlayerPrefs.GetInt("longlockcurlv"+i,0);
		}

		for (int i = 0; i < multiplelock.Length; i++) {
			multiplelock[i].islock= PlayerPrefs.GetInt("multiplelock"+i, 1);
			multiplelock[i].curlv=PlayerPrefs.GetInt("multiplelockcurlv"+i,0);
		}

		for (int i = 0; i < misslock.Length; i++) {
			misslock[i].islock= PlayerPrefs.GetInt("misslock"+i, 1);
			misslock[i].curlv=PlayerPrefs.GetInt("misslockcurlv"+i,0);
		}

		for (int i = 0; i < planehint.Length; i++) {
			planehint[i]= PlayerPrefs.GetInt("planehint"+i, 1);
		}
		// Plane 0 never shows a hint; this is set in memory only and is not saved.
		planehint [0] = 0;
	}

	public void set_planehint(int num)
	{
		if(planehint[num]==1)
		{
			planehint[num]=0;
			PlayerPrefs.SetInt("planehint"+num ,0);
		}
	}

	public bool getmultipleisunlock()
	{
		for (int i = 0; i < multiplelock.Length; i++) {
			if(multiplelock[i].islock==0)
				return true;
		}
		return false;
	}

	public bool getmissisunlock()
	{
		for (int i = 0; i < misslock.Length; i++) {
			if(misslock[i].islock==0)
				return true;
		}
		return false;
	}

	//解锁了飞机
	public void save_plane_lock(int index)
	{
		if(DS_Plane[index].islock==0 ) return;
		DS_Plane[index].islock=0;
		PlayerPrefs.SetInt("planelock"+index, DS_Plane[index].islock);
		savestartplane(index);
		init_plane_weapon(index);
		saveitemachi(2,1);
		Platform.flurryEvent_plane(index);


	}

	/// <summary>
	/// For each weapon category, keeps the highest index that is both unlocked and allowed at the
	/// plane's level from MenuDataController, or -1 when none qualifies. For example, if armour 0
	/// and 2 are unlocked but armour 2 needs a higher plane level, armour 0 is equipped.
	/// </summary>
	public void init_plane_weapon(int planeid)
	{
		//生命值默认满格
		int planelevel=MenuDataController.instance.PlaneData[planeid].level;
		
		int cur_ind=-1;
		//装甲默认满格
		for (int i = 0; i < armourlock.Length; i++) {
			if(armourlock[i].islock==0 && MenuDataController.instance.ArmourData[i].planelevel<=planelevel)
				cur_ind=i;
		}
		save_plane_armour(planeid,cur_ind);
		
		cur_ind=-1;
		//副武器 和长火的满格
		for (int i = 0; i < gunlock.Length; i++) {
			if(gunlock[i].islock==0 && MenuDataController.instance.MachineGunData[i].planelevel<=planelevel)
				cur_ind=i;
		}
		save_plane_gun(planeid,cur_ind);

		cur_ind=-1;
		for (int i = 0; i < longlock.Length; i++) {
			if(longlock[i].islock==0 && MenuDataController.instance.longmissileData[i].planelevel<=planelevel)
				cur_ind=i;
		}
		save_plane_long(planeid,cur_ind);
		
		cur_ind=-1;
		//追踪弹和连发
		for (int i = 0; i < multiplelock.Length; i++) {
			if(multiplelock[i].islock==0 && MenuDataController.instance.MultipleData[i].planelevel<=planelevel)
				cur_ind=i;
		}
		save_plane_multiple(planeid,cur_ind);

		cur_ind=-1;
		for (int i = 0; i < misslock.Length; i++) {
			if(misslock[i].islock==0 && MenuDataController.instance.YoudaodanData[i].planelevel<=planelevel)
				cur_ind=i;
		}
		save_plane_miss(planeid,cur_ind);
	}

	public void save_plane_armour(int index,int equipednum)
	{
		if (DS_Plane[index].armourtype != equipednum) {
			DS_Plane [index].armourtype = equipednum;
			PlayerPrefs.SetInt ("armourtype" + index, equipednum);
		}
	}
	
	public void save_plane_gun(int index,int equipednum)
	{
		if (DS_Plane[index].guntype!=equipednum) {
			DS_Plane [index].guntype = equipednum;
			PlayerPrefs.SetInt ("guntype" + index, equipednum);
		}
	}
	
	public void save_plane_long(int index,int equipednum)
	{
		if (DS_Plane[index].longtype!=equipednum) {
			DS_Plane [index].longtype = equipednum;
			PlayerPrefs.SetInt ("longtype" + index, equipednum);
		}
	}

	public void save_plane_multiple(int index,int equipednum)
	{
		if (DS_Plane[index].multipletype!=equipednum) {
			DS_Plane [index].multipletype = equipednum;
			PlayerPrefs.SetInt ("multipletype" + index, equipednum);
		}
	}

	public void save_plane_miss(int index,int equipednum)
	{
		if (DS_Plane[index].misstype!=equipednum) {
			DS_Plane [index].misstype = equipednum;
			PlayerPrefs.SetInt ("misstype" + index, equipednum);
		}
	}

	//改到某等级的过程中的保存
	public void save_weapon_armour(int index,weaponlock wea)
	{
		if (armourlock[index].islock==1) {
			Platform.flurryEvent_store(0,index,-1);
		}
		Platform.flurryEvent_store(0,index,wea.curlv);
		armourlock[index]=wea;
		PlayerPrefs.SetInt("armourlock"+index,wea.islock);
		PlayerPrefs.SetInt("armourlockcurlv"+index,wea.curlv);
	}

	//解锁了武器
	public void unlock_armour(int index)
	{
		if(armourlock[index].islock==0) return ;
		armourlock[index].islock=0;
		PlayerPrefs.SetInt("armourlock"+index,0);
		Platform.flurryEvent_store(0,index,-1);
	}

	//改到某等级
	public void save_weapon_gun(int index,weaponlock wea)
	{
		if (gunlock[index].islock==1) {
			Platform.flurryEvent_store(1,index,-1);
		}
		Platform.flurryEvent_store(1,index,wea.curlv);
		gunlock[index]=wea;
		PlayerPrefs.SetInt("gunlock"+index,wea.islock);
		PlayerPrefs.SetInt("gunlockcurlv"+index,wea.curlv);
	}
	
	//解锁了
	public void unlock_gun(int index)
	{
		gunlock[index].islock=0;
		PlayerPrefs.SetInt("gunlock"+index,0);
		Platform.flurryEvent_store(1,index,-1);
	}
	
	//改到某等级
	public void save_weapon_long(int index,weaponlock wea)
	{
		if (longlock[index].islock==1) {
			Platform.flurryEvent_store(2,index,-1);
		}
		Platform.flurryEvent_store(2,index,wea.curlv);
		longlock[index]=wea;
		PlayerPrefs.SetInt("longlock"+index,wea.islock);
		PlayerPrefs.SetInt("longlockcurlv"+index,wea.curlv);
	}
	
	//解锁了武器
	public void unlock_long(int index)
	{
		if(longlock[index].islock==0) return ;
		longlock[index].islock=0;
		PlayerPrefs.SetInt("longlock"+index,0);
		Platform.flurryEvent_store(2,index,-1);
	}

	//改到某等级
	public void save_weapon_multiple(int index,weaponlock wea)
	{
		if (multiplelock[index].islock==1) {
			Platform.flurryEvent_store(3,index,-1);
		}
		Platform.flurryEvent_store(3,index,wea.curlv);
		multiplelock[index]=wea;
		PlayerPrefs.SetInt("multiplelock"+index,wea.islock);
		PlayerPrefs.SetInt("multiplelockcurlv"+index,wea.curlv);
	}
	
	//解锁了该武器
	public void unlock_multiple(int index)
	{
		if(multiplelock[index].islock==0) return;
		multiplelock[index].islock=0;
		PlayerPrefs.SetInt("multiplelock"+index,0);
		Platform.flurryEvent_store(3,index,-1);
	}

	//多管bonus开启
	public void save_multiple_bonus()
	{
		multiplelock[1].islock=0;
		PlayerPrefs.SetInt("multiplelock"+1,0);//现在是只吸收追踪导弹 连发的bonus
		Platform.flurryEvent_store(3,1,-1);
	}
	
	//改到某等级
	public void save_weapon_miss(int index,weaponlock wea)
	{
		if (misslock[index].islock==1) {
			Platform.flurryEvent_store(4,index,-1);
		}
		Platform.flurryEvent_store(4,index,wea.curlv);
		misslock[index]=wea;
		PlayerPrefs.SetInt("misslock"+index,wea.islock);
		PlayerPrefs.SetInt("misslockcurlv"+index,wea.curlv);
	}
	
	//解锁了武器
	public void unlock_miss(int index)
	{
		if(misslock[index].islock==0) return ;
		misslock[index].islock=0;
		PlayerPrefs.SetInt("misslock"+index,0);
		Platform.flurryEvent_store(4,index,-1);
	}

	//读取刷新次数最近的时间
	public void readChallenge()
	{
		if (challgengeflag) {
			return ;
		}
		challgengeflag=true;
		for(int i=0;i<4;i++)
		{
			DS_Challenge[i].challengetime= PlayerPrefs.GetString("challengetime"+i);
			DS_Challenge[i].challengenum= PlayerPrefs.GetInt("challengenum"+i,3);
		}
	}
	//保存时间
	public void saveChallenge(int num,DateSave_Challenge ds)
	{
		DS_Challenge[num]= ds;
		PlayerPrefs.SetString("challengetime"+num,DS_Challenge[num].challengetime);
		PlayerPrefs.SetInt("challengenum"+num,DS_Challenge[num].challengenum);
	}

	/// <summary>
	/// Calls readbox first so that a later readbox cannot replace the increased count with the
	/// stored one.
	/// </summary>
	public void Addbox(int num)
	{
		readbox ();
		haveboxnum += num;
		PlayerPrefs.SetInt("haveboxnum",haveboxnum);
	}

	//补上金币
	public void AddMoney(int num,bool late=false)
	{
		allmoney+=num;
		PlayerPrefs.SetInt("coin",allmoney);
		MenuUIController.instance.uplineui.infoUpdate(late);
	}

	//补充钻石
	public void AddDiamod(int num,bool late=false)
	{
		alldiamond+=num;
		PlayerPrefs.SetInt("diamond",alldiamond);
		MenuUIController.instance.uplineui.infoUpdate(late);
	}

	//补充体力
	public void AddEnergy(int num,bool late=false)
	{
		allenergy += num;
		PlayerPrefs.SetInt("energy",allenergy);
		MenuUIController.instance.uplineui.infoUpdate(late);
	}

	//恢复体力物品获得
	public bool recoverEnergy(int num)
	{
		if(num==0)
			return false;
		allenergy +=num;
		if (allenergy >= maxenergy) {
			allenergy=Mathf.Max(allenergy-num,maxenergy);
			PlayerPrefs.SetInt("energy",allenergy);
			MenuUIController.instance.updateenergy();
			return true;
		}
		else
		{
			PlayerPrefs.SetInt("energy",allenergy);
			MenuUIController.instance.updateenergy();
			return false;
		}
	}

	/// <summary>
	/// If energy was full before but is below the raised cap, regeneration must start now, so its
	/// start time is reset; for example, 30 of 30 raised by 5 gives 30 of 35.
	/// </summary>
	public void SetMaxenergy(int num,bool late=false)
	{
		//满体力就重新计算恢复倒计时
		if (allenergy >= maxenergy&&allenergy<maxenergy+num) {
			EnergyStartTime=System.DateTime.Now.Ticks.ToString();
			PlayerPrefs.SetString("energystarttime",EnergyStartTime);
		}
		maxenergy +=num;
		energylimittimes ++;
		PlayerPrefs.SetInt("maxenergy",maxenergy);
		PlayerPrefs.SetInt("energylimittimes",energylimittimes);
		MenuUIController.instance.uplineui.infoUpdate(late);
	}

	public void SetEnergyStarttime(string time)
	{
		EnergyStartTime=time;
		PlayerPrefs.SetString("energystarttime",EnergyStartTime);
	}

	public bool DecMoney(int num)
	{
		if (allmoney >= num) {
			allmoney-=num;
			PlayerPrefs.SetInt("coin",allmoney);
			MenuUIController.instance.uplineui.infoUpdate();
			return true;
		}
		return false;
	}
	
	public bool DecDiamond(int num)
	{
		if (alldiamond >= num) {
			alldiamond-=num;
			PlayerPrefs.SetInt("diamond",alldiamond);
			MenuUIController.instance.uplineui.infoUpdate();
			return true;
		}
		return false;
	}

	public bool DecEnergy(int num)
	{
		if (allenergy >= num) {
			//满体力 减之后不满 必须要重新计算恢复倒计时
			if (allenergy >= maxenergy&&allenergy-num<maxenergy) {
				EnergyStartTime=System.DateTime.Now.Ticks.ToString();
				PlayerPrefs.SetString("energystarttime",EnergyStartTime);
			}
			allenergy-=num;
			PlayerPrefs.SetInt("energy",allenergy);
			MenuUIController.instance.uplineui.infoUpdate();
			return true;
		}
		return false;
	}

	//关卡
	public void readAllLevel()
	{
		if(alllevelflag)
		{
			return ;
		}
		alllevelflag=true;
		curgamelevel=PlayerPrefs.GetInt("curlevel");
		nextlevel=PlayerPrefs.GetInt("nextlevel");
		for (int i = 0; i < biglevelinfo.Length; i++) {
			biglevelinfo[i]=PlayerPrefs.GetInt("biglevel"+i);
		}

		for (int i = 0; i < levelstar.Length; i++) {
			levelstar[i]=PlayerPrefs.GetInt("levelstar"+i);
		}

		for (int i = 0; i < levelboxinfo.Length; i++) {
			levelboxinfo[i]=PlayerPrefs.GetInt("levelbox"+i);
		}

		//第一关解锁
		if (biglevelinfo [0] / 1000000 == 0) {
			biglevelinfo[0]+=1000000;
			setlevel(0,biglevelinfo[0]);
		}

		if (biglevelinfo [curgamelevel / 6] / 1000000 == 0 && GetAllstar() >= MenuDataController.instance.levellockinfo [curgamelevel / 6].maxstar) {
			biglevelinfo[curgamelevel / 6]+=1000000;
			setlevel(curgamelevel / 6,biglevelinfo[curgamelevel / 6]);
		}
	}

	//保存宝箱获得信息
	public void setlevelbox(int index)
	{
		if(levelboxinfo[index]==1)
			return ;
		levelboxinfo[index]=1;
		PlayerPrefs.SetInt("levelbox"+index,1);
	}

	//保存关卡信息
	public void setlevel(int levelindex,int val)
	{
		biglevelinfo [levelindex] = val;
		PlayerPrefs.SetInt("biglevel"+levelindex,val);
	}

	//保存星星获得信息
	public int GetAllstar()
	{
		int star=0;
		for (int i = 0; i < biglevelinfo.Length; i++) {
			star+=callevel_star(biglevelinfo[i]);
		}
		return star;
	}

	/// <summary>
	/// Adds the unlock flag unconditionally; callers must check first that the group is still
	/// locked.
	/// </summary>
	public void Setlevelunlock()
	{
		biglevelinfo [curgamelevel / 6] += 1000000;
		setlevel(curgamelevel/6,biglevelinfo[curgamelevel/6]);
	}

	public int getlevel_star(int lv_ind)
	{
		return callevel_star(biglevelinfo [lv_ind]);
	}

	/// <summary>
	/// Removes the unlock flag and sums the remaining decimal digits. For example, 1000213 becomes
	/// 213, which gives 2 + 1 + 3 = 6 stars.
	/// </summary>
	public int callevel_star(int num)
	{
		num %= 1000000;
		if (num < 10) {
			return num;
		}
		int star=0;
		for (; num>0; num=num/10) {
			star+=num%10;
		}
		return star;
	}
	//经验
	//把经验转化为等级
	public expdata GetExp()
	{
		int curplayerexp = allexp;
		expdata data = new expdata();
		data.allexp=allexp;
		data.level = 0;
		int index = 0;
		for (int i = 0; i <playerExp.Length; i++) {
			if (curplayerexp -  playerExp[i] >= 0) {
				curplayerexp = curplayerexp - playerExp[i];
				index = (i+1);
			} else break;
		}
		data.level = index + 1;
		data.name = rankname [index];

		data.curexp = curplayerexp;
		
		if (index >= 18) {
			//满级
			data.maxexp = 0;
			data.nextname = null;
		}else {
			data.maxexp = playerExp[index];
			data.nextname = rankname [index + 1];
		}
		return data;
	}

	//获得当前等级
	public void SetExp()
	{
		int curplayerexp = allexp;
		int index = 0;
		for (int i = 0; i <playerExp.Length; i++) {
			if (curplayerexp -  playerExp[i] >= 0) {
				curplayerexp = curplayerexp - playerExp[i];
				index = (i+1);
			} else break;
		}
		curplayerexp = 0;
		if (index >= 18) {
			index = 18;
		}
		for(int j = 0; j < index + 1 && j < playerExp.Length; j++){
			curplayerexp += playerExp[j];
		}
		curplayerexp += 1;
		allexp = curplayerexp;
		PlayerPrefs.SetInt("exp",allexp);
	}

	public string getplayername(int nameindex)
	{
		return rankname[nameindex];
	}

	public List<int> GetUnlockPlane()
	{
		List<int> list=new List<int>();
		for (int i = 0; i < DS_Plane.Length; i++) {
			if(DS_Plane[i].islock==0)
				list.Add(i);
		}
		return list;
	}

	/// <summary>
	/// The fraction of the cap that energy fills; it can exceed 1 when energy is above the cap.
	/// </summary>
	public float GetEnergyrota()
	{
		return (float)allenergy/maxenergy;
	}
	public void DelAll()
	{
		PlayerPrefs.DeleteAll();
	}

	public int GetDelEnergy()
	{
		return maxenergy - allenergy;
	} 

	public void Setfirstmoregame()
	{
		firstshowgame = 1;
		PlayerPrefs.SetInt("firstshowgame",1);
	}

	/// <summary>
	/// Returns 1 until SetLevel_first has written 0 for that level.
	/// </summary>
	public int getlevel_first(int lv)
	{
		return PlayerPrefs.GetInt ("levelfirst_start" + lv, 1);
	}
	
	public void SetLevel_first(int lv)
	{
		PlayerPrefs.SetInt ("levelfirst_start" + lv, 0);
	}


	/// <summary>
	/// Clears the static reference whenever any instance is destroyed.
	/// </summary>
	void OnDestroy()
	{
		if (instance!=null) {
			instance=null;
		}
	}

	void OnApplicationQuit()
	{
		// Adds this session's play time in seconds to daily task 6, unless that task is -1.
		adddailytask (6, (int)Time.time);
		int delenergy = GetDelEnergy ();

		//19:00的时候恢复所有能量
		if (System.DateTime.Now.Hour < 19) {
			// Compares seconds left until 19:00 with 300 seconds per missing energy point. At
			// 17:30:00, 2*3600 - 30*60 = 5400 seconds remain; with 10 points missing, 3000 is not
			// more than 5400, so notification 1 is used. After 19:00, slot 0 is not scheduled.
			if ((19 - System.DateTime.Now.Hour) * 60 * 60 - System.DateTime.Now.Minute * 60 - System.DateTime.Now.Second >= delenergy * 300 && delenergy > 0) {
				Platform.setNotification (0, 1, 0, Platform.notification [1]);
			} else {
				Platform.setNotification (0, 1, 0, Platform.notification [0]);
			}
		} 
		Platform.setNotification (1, 1, 0, Platform.notification [2]);
		Platform.setNotification (2, 1, 0, Platform.notification [2]);
		Platform.setNotification (3, 1, 0, Platform.notification [1]);
		Platform.setNotification (4, 1, 0, Platform.notification [3]);
		Platform.setNotification (5, 1, 0, Platform.notification [3]);
		Platform.setNotification (6, 1, 0, Platform.notification [3]);
	}

	/// <summary>
	/// Losing focus saves PlayerPrefs and schedules the same notifications as quitting; regaining
	/// focus after any earlier loss cancels all notifications.
	/// </summary>
	void OnApplicationFocus(bool isfocus)
	{
		if (isfocus) {
				if (islostfocus) {
					Platform.cancleAllNotification();
				}
		} else {
			islostfocus=true;
			PlayerPrefs.Save ();
			int delenergy = GetDelEnergy ();

			//19:00的时候恢复所有能量
		if (System.DateTime.Now.Hour < 19) {
			if ((19 - System.DateTime.Now.Hour) * 60 * 60 - System.DateTime.Now.Minute * 60 - System.DateTime.Now.Second >= delenergy * 300 && delenergy > 0) {
				Platform.setNotification (0, 1, 0, Platform.notification [1]);
			} else {
				Platform.setNotification (0, 1, 0, Platform.notification [0]);
			}
		} 
			Platform.setNotification (1, 1, 0, Platform.notification [2]);
			Platform.setNotification (2, 1, 0, Platform.notification [2]);
			Platform.setNotification (3, 1, 0, Platform.notification [1]);
			Platform.setNotification (4, 1, 0, Platform.notification [3]);
			Platform.setNotification (5, 1, 0, Platform.notification [3]);
			Platform.setNotification (6, 1, 0, Platform.notification [3]);
		}
	}

}
