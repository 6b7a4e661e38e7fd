/*
 * Runs the gacha box screen: boxes are bought with diamonds or earned from a rewarded video, then
 * all owned boxes are opened at once. Opening walks each box through weighted random draws over
 * Box_data. Entries 0–2 are fixed resource rewards (diamonds, money, energy), and later entries
 * are plane pieces, unless already collected. initcalinfo must run (through enable) before
 * openallfun, because it builds the weight totals the draws use. A free-box video icon cycles
 * between a cooldown icon and a claimable icon, driven by Adunion4Unity.lastIcon and cd.
 */
using System.Collections.Generic;
using UnityEngine;


public class BoxUI : MonoBehaviour
{
	//扭蛋界面
	public OpenBoxUI openbox_fun;
	public UIEventListener buyonebtn;
	public UIEventListener buyfivebtn;
	public UIEventListener buytenbtn;
	public UIEventListener openallbtn;
	public UIEventListener helpbtn;
	public UILabel shownumlabel;
	
	
	/// <summary>
	/// Paired by index with getboxnum: 10 diamonds buy 1 box, 45 buy 5, 85 buy 10.
	/// </summary>
	private int[] spendnum = new int[]{10, 45, 85};	//费用
	private int[] getboxnum = new int[]{1, 5, 10};	//箱子个数  
	private int curboxnum;							//当前拥有的箱子数
	/// <summary>
	/// Running total of boxes opened; every tenth opening gets a guaranteed piece draw.
	/// </summary>
	private int allopennum;							//开箱子总数

	//获得奖励  box_data 飞机部件 followage 不加入扭蛋池的随从及资源
	public List<BoxData> Box_data;
	/// <summary>
	/// Indexed by piece (Box_data index minus 3); 1 removes that piece from the pool.
	/// </summary>
	public int[] pieceflag;    //部件获得状态 超过五个为1
	//开箱子 奖励
	public OpenBoxUI openboxui;	//奖励界面
	public UIWidget[] fixitem;
	public UILabel[] fixlabel;
	public UIWidget[] pieceitemwi;
	public Piece_item[] pieceitem;
	public TweenPosition[] itemanimas;
	public UISprite boxbg;
	/// <summary>
	/// Sum of weights for all entries still in the pool; fixedodds is the part from entries 0–2.
	/// </summary>
	private int allodds;		//总概率
	private int fixedodds;		//固定项总概率
	private int oddsran;
	/// <summary>
	/// Amounts won this opening, for diamonds, money and energy in that order.
	/// </summary>
	private int[] getfixnum = new int[]{0,0,0};
	private List<BoxData> piecelist = new List<BoxData>();


	// Use this for initialization
	void Start ()
	{
		buyonebtn.onClick = buyonefun;
		buyfivebtn.onClick = buyfivefun;
		buytenbtn.onClick = buytenfun;
		openallbtn.onClick = openallfun;
		helpbtn.onClick = helpfun;

	}
	
	public void enable()
	{
		MenuPlayerprefs.instance.readbox();
		curboxnum = MenuPlayerprefs.instance.haveboxnum;
		allopennum =MenuPlayerprefs.instance.allopenboxnum;
		shownumlabel.text = "" + curboxnum;
		initcalinfo ();
		openboxui.SetFalseObj ();
	}

    

	public void buyonefun(GameObject btn)
	{
		if (MenuPlayerprefs.instance.DecDiamond(spendnum[0])) {

			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0);
			curboxnum += getboxnum[0];
			MenuPlayerprefs.instance.savebox(getboxnum[0]);
			// The on-screen count refreshes only below quality level0; curboxnum and the saved
			// count update either way.
			if (GlobalInf.CurrentQuality < SetQuality.level0) {
				shownumlabel.text = "" + curboxnum;
			}
			MenuUIController.instance.enable_effectui(buyonebtn.transform.position,3);
			Platform.flurryEvent_box(1);
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
			MenuUIController.instance.enable_chargeui(1);
		}
	}

	public void buyfivefun(GameObject btn)
	{
		if (MenuPlayerprefs.instance.DecDiamond(spendnum[1])) {

			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0);
			curboxnum += getboxnum[1];
			MenuPlayerprefs.instance.savebox(getboxnum[1]);
			if (GlobalInf.CurrentQuality < SetQuality.level0) {
				shownumlabel.text = "" + curboxnum;
			}
			MenuUIController.instance.enable_effectui(buyfivebtn.transform.position,3);
			Platform.flurryEvent_box(5);
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
			MenuUIController.instance.enable_chargeui(1);
		}
	}

	public void buytenfun(GameObject btn)
	{
		if (MenuPlayerprefs.instance.DecDiamond(spendnum[2])) {

			MonoInstance<AudioController>.instance.play(AudioType.UI_BUY, 0);
			curboxnum += getboxnum[2];
			MenuPlayerprefs.instance.savebox(getboxnum[2]);
			if (GlobalInf.CurrentQuality < SetQuality.level0) {
				shownumlabel.text = "" + curboxnum;
			}
			MenuUIController.instance.enable_effectui(buytenbtn.transform.position,3);
			Platform.flurryEvent_box(10);
		} else {
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1, 0);
			MenuUIController.instance.enable_chargeui(1);
		}
	}

	//刷新界面
	public void refershbox()
	{
		shownumlabel.text = "" + curboxnum;
	}

	public void initcalinfo()
	{
		Box_data = MenuDataController.instance.Getboxdata();
		pieceflag = MenuPlayerprefs.instance.pieceflag;
		// Excluded pieces get id -1, so both weight sums and the draw loops skip them.
		for (int i = 3; i < Box_data.Count; i ++) {
			if (pieceflag[i-3] == 1) {
				Box_data[i].id = -1;
			}
		}
		allodds = 0;
		fixedodds = 0;
		for (int i = 0; i < Box_data.Count; i ++) {
			if (Box_data[i].id != -1) {
				allodds = allodds + Box_data[i].gailv;
				if (i<3)
					fixedodds = fixedodds + Box_data[i].gailv;
			}
		}
	}

	public void openallfun(GameObject btn)
	{
		for (int i = 0; i < 3; i++) {
			getfixnum[i] = 0;
		}
		piecelist.Clear();
		if (curboxnum <= 0) {
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit, 0);
			MenuUIController.instance.enable_hitinfoui (hitinfoid.boxnull, null);
			return ;
		}
		// Each box first rolls a 50% coin. Heads awards one fixed reward chosen by weight. Tails
		// awards the chosen one plus the next of the three, wrapping from energy to diamonds.
		// Example: weights 50,30,20 and roll 60: 60-50=10, then 10-30<0, so money wins (plus
		// energy on tails).
		for (int i = 0; i < curboxnum; i++) {
			allopennum++;
			if (Random.Range (0, 10) < 5) {
				//随机固定项
				oddsran = Random.Range (0, fixedodds);
				for (int j = 0; j < 3; j++) {
					oddsran -= Box_data [j].gailv;
					if(oddsran<0){
						// Random.Range with ints excludes the upper bound, so maxnum+1 makes
						// maxnum reachable.
						getfixnum[j] += Random.Range(Box_data[j].minnum, Box_data[j].maxnum+1);
						break;
					}
				}
			} else {
				//随机随从及资源
				oddsran = Random.Range (0, fixedodds);
				for (int j = 0; j < 3; j++) {
					oddsran -= Box_data [j].gailv;
					if(oddsran<0){
						getfixnum[j] += Random.Range(Box_data[j].minnum, Box_data[j].maxnum+1);
						j = (j+1)%3;
						getfixnum[j] += Random.Range(Box_data[j].minnum, Box_data[j].maxnum+1);
						break;
					}
				}
			}
			// With no pieces left in the pool, the piece draw is skipped.
			if (allodds == fixedodds) {
                continue;
			}
			// When the running count ends in 9, the roll covers piece weights only, so a piece is
			// always drawn.
			if(allopennum%10 == 9){
				//9保底必出
				oddsran = Random.Range (0, allodds-fixedodds);
				for (int j = 3; j < Box_data.Count; j++) {
					if (Box_data [j].id != -1) {
						oddsran -= Box_data [j].gailv;
						if (oddsran < 0) {
							
							//加入抽中队列
							piecelist.Add(Box_data[j]);
							break;
						}
					}
				}
			}else{
				//普通抽取
				oddsran = Random.Range (0, allodds);
				if(oddsran>=fixedodds){
					oddsran -= fixedodds;
					for (int j = 3; j < Box_data.Count; j++) {
						if (Box_data [j].id != -1) {
							oddsran -= Box_data [j].gailv;
							if (oddsran < 0) {
								
								//加入抽中队列
								piecelist.Add(Box_data[j]);
								break;
							}
						}
					}
				}
			}
		}
		

		saveGetreward ();
		ShowReward ();
		//显示奖励
		openboxui.enable ();
	}

	public void saveGetreward()
	{
		//随从金钱及钻石
		if (getfixnum [0] > 0) {
			MenuPlayerprefs.instance.AddDiamod(getfixnum [0], false);
		}
		if (getfixnum [1] > 0) {
			MenuPlayerprefs.instance.AddMoney(getfixnum [1], false);
		}
		if (getfixnum [2] > 0) {
			MenuPlayerprefs.instance.AddEnergy(getfixnum [2], false);
		}
		PieceData tmppiece = new PieceData();
		for (int i = 0; i < piecelist.Count; i++) {
			tmppiece = MenuDataController.instance.Getpiece(piecelist[i].id);
			MenuPlayerprefs.instance.addpiece (tmppiece.id, 1);
		}
		// Subtracts every owned box from the save, since openallfun opens them all.
		MenuPlayerprefs.instance.savebox(-curboxnum);
		curboxnum = 0;
		shownumlabel.text = "0";
		MenuPlayerprefs.instance.savedailytask(4);
	}

	public void ShowReward()
	{
		openbox_fun.clearlist ();
		int tmpnum = 0;
		if (getfixnum [0] > 0) {
			fixitem [0].alpha = 0;
			fixlabel [0].text = "" + getfixnum [0];
			// Each shown reward takes the next slot, 70 units apart from x = -200. The fixed
			// rewards start the first row at y = 34.
			fixitem [0].transform.localPosition = new Vector3 (-200f + 70*tmpnum, 34, 0);
			itemanimas [0].to = new Vector3 (-200f + 70*tmpnum, 34, 0);
			tmpnum++;
			openbox_fun.Additem (0);
		} else {
			fixitem [0].alpha = 0;
		}
		if (getfixnum [1] > 0) {
			fixitem [1].alpha = 0;
			fixlabel [1].text = "" + getfixnum [1];
			fixitem [1].transform.localPosition = new Vector3 (-200f + 70*tmpnum, 34, 0);
			itemanimas [1].to = new Vector3 (-200f + 70*tmpnum, 34, 0);
			tmpnum++;
			openbox_fun.Additem (1);
		} else {
			fixitem [1].alpha = 0;
		}
		if (getfixnum [2] > 0) {
			fixitem [2].alpha = 0;
			fixlabel [2].text = "" + getfixnum [2];
			fixitem [2].transform.localPosition = new Vector3 (-200f + 70*tmpnum, 34, 0);
			itemanimas [2].to = new Vector3 (-200f + 70*tmpnum, 34, 0);
			tmpnum++;
			openbox_fun.Additem (2);
		} else {
			fixitem [2].alpha = 0;
		}
		
		// Counts how many of each piece were drawn by matching piecedata[i].templateid against the
		// drawn ids. Its icon and tween use index i+3, after the three fixed rewards.
		for (int i = 0; i < pieceitem.Length; i ++) {
			int getpinum=0;
			for(int j=0; j<piecelist.Count; j++){
				if(MenuDataController.instance.piecedata[i].templateid == piecelist[j].id){
					getpinum++;
				}
			}
			if(getpinum > 0){
				Debug.Log("+++ plane piece:" + i+"\n number:"+getpinum);
				pieceitem[i].enable(MenuDataController.instance.piecedata[i],getpinum);
				// Slots 0–6 fill the top row; later slots wrap to y = -34. Example: three
				// resources and five piece kinds use slots 0–7, and the eighth lands at x = -200
				// on the lower row.
				if(tmpnum<7){
					pieceitem[i].transform.localPosition = new Vector3 (-200f + 70*tmpnum, 34, 0);
					itemanimas[i+3].to = new Vector3 (-200f + 70*tmpnum, 34, 0);
					openbox_fun.Additem (i+3);
				}else{
					pieceitem[i].transform.localPosition = new Vector3 (-200f + 70*(tmpnum-7), -34, 0);
					itemanimas[i+3].to = new Vector3 (-200f + 70*(tmpnum-7), -34, 0);
					openbox_fun.Additem (i+3);
				}
				tmpnum++;
				pieceitemwi[i].alpha = 0;
			}else{
				pieceitemwi[i].alpha = 0;
			}
		}
		// The background is one row high (72, centred on the top row) for up to seven items, and
		// two rows (144) otherwise.
		if (tmpnum <= 7) {
			boxbg.SetDimensions (boxbg.width, 72);
			boxbg.transform.localPosition = new Vector3 (0, 34, 0);
		} else {
			boxbg.SetDimensions (boxbg.width, 144);
			boxbg.transform.localPosition = Vector3.zero;
		}
	}

	
	//扭蛋帮助界面
	public void helpfun(GameObject btn)
	{
		MenuUIController.instance.enable_boxinfoui ();
	}
	
	public void OnDisable()
	{
		Debug.Log ("+++ boxui.ondisable");
		Adunion4Unity.Instance.HiddenVideoIcon();
		AdVedioCallBack.Instance.needFreeBox=false;
	}
	
	public void OnEnable()
	{
		Debug.Log ("+++ boxui.onenable");

		AdVedioCallBack.Instance.needFreeBox=true;

		// Shows the claimable free-box icon if the cooldown has passed or no video has been
		// claimed yet; otherwise it shows the cooldown icon.
		if(Time.realtimeSinceStartup - Adunion4Unity.lastIcon >= Adunion4Unity.cd || Adunion4Unity.lastIcon == 0)
		{
			AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.ICON_BOX);
		}
		else
		{	
			Adunion4Unity.Instance.ShowVideoIcon("boxInvalid_icon");
		}
	
	}
	
	
	//视频广告奖励
	public void VideoReward_Box(){
		// Grants one box the same way buyonefun does, without spending diamonds. It then records
		// the time and shows the cooldown icon, which restarts the cooldown.
		curboxnum += getboxnum[0];
		MenuPlayerprefs.instance.savebox(getboxnum[0]);
		if (GlobalInf.CurrentQuality < SetQuality.level0) {
			shownumlabel.text = "" + curboxnum;
		}
		MenuUIController.instance.enable_effectui(buyonebtn.transform.position,3);
		Platform.flurryEvent_box(1);
		
		string ts = "Congratulations!Get a box!";
		Adunion4Unity.Instance.Toast(ts);
		
		Adunion4Unity.lastIcon = Time.realtimeSinceStartup;
		
		//显示失效按钮
		Adunion4Unity.Instance.ShowVideoIcon("boxInvalid_icon");
	}
	
	public void Update(){
		if(Adunion4Unity.Instance.ClickVideoByName("boxInvalid_icon")){
			FreeBoxInCD();
		}
		if(Adunion4Unity.Instance.ClickVideoByName("freeBox_icon")){
			Adunion4Unity.Instance.ShowVideoAd("18");
			AdVedioCallBack.Instance.SetCallback(VideoReward_Box);
		}
		
		
		//赠送抽奖箱
		if(Adunion4Unity.iconName.Equals("boxInvalid_icon")){
			if(Time.realtimeSinceStartup - Adunion4Unity.lastIcon >= Adunion4Unity.cd){
				Adunion4Unity.Instance.ShowVideoIcon("freeBox_icon");
			}
		}
	}
	
	
	public void FreeBoxInCD(){
		if(Time.realtimeSinceStartup - Adunion4Unity.lastIcon < Adunion4Unity.cd){
			// The seconds shown are 60 minus the elapsed time, truncated to an int.
			Adunion4Unity.Instance.Toast("\tPlease try in :" + (int)(60 - (Time.realtimeSinceStartup - Adunion4Unity.lastIcon)) + " seconds !");
		}
	}
}
