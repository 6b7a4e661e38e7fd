/*
 * Runs the garage screen of the main menu. It shows one of ten planes as a 3D model with its
 * stats, weapon icons, star rating, the rank it needs and either a buy or an upgrade panel, and
 * lets the player page through the plane list and buy planes with diamonds, coins or pieces.
 * enable(num) is the entry point: it activates the object, fixes curselect, refreshes rank, save
 * data and lock icons through init_ui_info, then draws the plane with planeinfo_show. Update runs
 * the eased list scroll and fills the stat bars. disable hides the screen and destroys the model.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarageUI : MonoBehaviour {

	public static GarageUI instance;
	/// <summary>
	/// One press of the last or next button moves the list scroll bar by this much. Update also
	/// stops a move if the value drifts further than this from its target.
	/// </summary>
	private float scrollstep=0.2f;

	private GameObject uiobj;
	public GameObject[] PlanePrefab;
	public PosRot[] PlanePos;
	private GameObject planeobj;
	public UIEventListener rankbtn;
	public UISprite currankflag;
	public UILabel currankname;
	public UILabel planenamelabel;
	public List<UISprite> scrollsp;
	public List<UILabel> valuelabel;
	public UISprite needrankflag;
	public UIEventListener needrankbtn;
	public UISprite[] weaponflags;
	public UIEventListener[] weaponbtn;
	public UISprite[] twoweaponflag;

	/// <summary>
	/// curplanedata is the saved record for the shown plane, read for islock. planebuydata is its
	/// table entry, with price, unlock type and level, stats, weapon count and stars.
	/// planeinfo_show sets both, and the buy handlers read them.
	/// </summary>
	DataSave_Plane curplanedata;
	plane_buy planebuydata;
	public UIWidget buywi;
	public UIWidget upgradewi;
	public UISprite buyflag;
	public UISprite lockflag;
	public UISprite buybtnflag;
	public UILabel buynumlabel;
	public UIEventListener buybtn;
	public UIEventListener upgradebtn;
	public UIEventListener piecebtn;
	
	public TweenPosition downlineAnima;
	public TweenPosition leftAnima;
	public TweenPosition rightAnima;
	public TweenAlpha showAnima;
	public UIEventListener showArea;
	public UIEventListener backshowbtn;
	
	public UIEventListener lastbtn;
	public UIWidget lastwi;
	public UIEventListener nextbtn;
	public UIWidget nextwi;
	// 滚动条
	public UIScrollBar planescroll;
	public UIScrollView planescrollview;
	// 锁
	public List<UISprite> planelock;
	// scroll button
	public List<UIEventListener > planebtn;
	// select while 
	public Transform selecttra;
	
	// scroll the plane
	bool scrollmoveflag=false;
	
	/// <summary>
	/// Button scroll state: start time, duration, target value and rate per second of scroll bar
	/// value.
	/// </summary>
	float starttime;
	float intaltime;
	float endval;
	float scrollrate;
	
	// plane info
	bool showinfoscroll=false;
	float time_showinfo;
	
	/// <summary>
	/// The piece type needed by a plane whose unlocktype is 2. It is only set when such a plane is
	/// shown, so its users check unlocktype first.
	/// </summary>
	PieceData curpiece;
	public UIWidget confirmwi;
	public Animation confirmani;
	public UIEventListener okbtn;
	public UIEventListener closebtn;
	public UISprite spendflag;
	public UILabel spendnumlabel;
	
	public UISprite[] hintflags;

	public UIWidget hotsalewi;
	public UIEventListener hotsalebtn;
	public UISprite[] forstars;
	expdata curexpdata;
	/// <summary>
	/// True while the buy confirmation popup is open, so the close button acts only once during the
	/// closing animation.
	/// </summary>
	bool isshowconform=false;
	
	/// <summary>
	/// Per-plane display tables indexed by plane index 0 to 9. Speed is shown times 3.6, so plane 0
	/// shows 576. The four scroll arrays are the target fill amounts for the stat bars.
	/// </summary>
	private int[] speed={160,172,176,180,186,188,192,194,198,200};
	private int[] steer={20,26,34,39,46,54,59,64,70,76};
	private int[] handing={30,32,35,39,41,46,52,58,65,70};
	private float[] hpscroll={0.3f,0.35f,0.4f,0.45f,0.5f,0.55f,0.65f,0.75f,0.85f,0.95f};
	private float[] speedscroll={0.2f,0.3f,0.4f,0.45f,0.52f,0.6f,0.75f,0.8f,0.85f,0.9f};
	private float[] steeringscroll={0.5f,0.55f,0.6f,0.65f,0.7f,0.75f,0.8f,0.85f,0.9f,0.95f};
	private float[] handingscroll={0.3f,0.4f,0.45f,0.48f,0.52f,0.55f,0.6f,0.65f,0.7f,0.8f};
	
	/// <summary>
	/// Hint text for weapon buttons, indexed by the digit in the button names weapon0 to weapon4.
	/// </summary>
	string[] weapoonname={
		"Plate Armour",
		"Machine Gun",
		"Long-Range Missile",
		"Multiple Target Missile",
		"Missile lure"
	};
	
	/// <summary>
	/// -1 means no plane chosen yet. enable replaces it with its argument, and disable(true) sets
	/// it back.
	/// </summary>
	int curselect=-1;
	
	// Use this for initialization
	void Start () {
		instance=this;
		
		// Plane buttons and the upgrade button add their handler with +=. The other buttons
		// replace any handler already set.
		for(int i=0;i<planebtn.Count;i++){
			planebtn[i].onClick+=this.OnClickPlaneBtn;
		}
		rankbtn.onClick=OnClickjunxianBtn;
		lastbtn.onClick=OnClicklastBtn;
		nextbtn.onClick=OnClicknextBtn;
		buybtn.onClick=OnClickBuyBtn;
		upgradebtn.onClick+=OnClickupgradeBtn;
		okbtn.onClick=OnClickBuyOKbtn;
		closebtn.onClick=OnClickclosebtn;
		
		showArea.onDrag=OnDragshowarea;
		backshowbtn.onClick=backshowarea;
		
		piecebtn.onClick=OnClickpiecebtn;
		needrankbtn.onClick=OnClikneedrankbtn;
		
		for(int i=0;i<weaponbtn.Length;i++){
			weaponbtn[i].onClick=OnClickweaponBtn;
		}
		
		hotsalebtn.onClick=OnClickhotsalebtn;
	}
	
	// infomation
	public void init_ui_info(){
		personinfo_show();
		MenuPlayerprefs.instance.readStoreData();
		initscroll();

		if(MenuPlayerprefs.instance.getmultipleisunlock())
		{
			twoweaponflag[0].color=Color.white;
		}
		else
		{
			twoweaponflag[0].color=Color.black;
		}
		if(MenuPlayerprefs.instance.getmissisunlock())
		{
			twoweaponflag[1].color=Color.white;
		}
		else
		{
			twoweaponflag[1].color=Color.black;
		}
		
		if(MenuPlayerprefs.instance.menufirst==2){
			MenuUIController.instance.enable_guideui(false);
		}
		show_hintflag(curexpdata.level);


	}
	
	// Update is called once per frame
	void Update () {
		// automatic move the scroll
		if(scrollmoveflag){
			// A press on the scroll view by the player cancels the button scroll and leaves the
			// value where it is.
			if(planescrollview.isbepress){
				scrollmoveflag=false;
				return;
			}
			// Moves linearly until the duration passes, then snaps to the target. At rate 0.4 for
			// 0.5 s the move covers 0.2, exactly one scrollstep.
			if(Time.time-starttime<intaltime){
				planescroll.value+=Time.deltaTime*scrollrate;
				if(Mathf.Abs(planescroll.value-endval)>scrollstep){
					scrollmoveflag=false;
				}
			}
			else{
				planescroll.value=endval;
				scrollmoveflag=false;
			}
		}
		// show info
		if(showinfoscroll){
			time_showinfo+=Time.deltaTime;
			// For one second after planeinfo_show, each bar eases toward its target for curselect
			// with factor 5 times the frame time, then stops wherever it reached.
			scrollsp[0].fillAmount=Mathf.Lerp(scrollsp[0].fillAmount,hpscroll[curselect],5*Time.deltaTime);
			scrollsp[1].fillAmount=Mathf.Lerp(scrollsp[1].fillAmount,speedscroll[curselect],5*Time.deltaTime);
			scrollsp[2].fillAmount=Mathf.Lerp(scrollsp[2].fillAmount,steeringscroll[curselect],5*Time.deltaTime);
			scrollsp[3].fillAmount=Mathf.Lerp(scrollsp[3].fillAmount,handingscroll[curselect],5*Time.deltaTime);
			if(time_showinfo>1){
				showinfoscroll=false;
				time_showinfo=0;
			}
		}
	}
	
	// every time enter ,check once for show the hint flag
	public bool show_hintflag(int ranklevel){
		bool isexist=false;
		// i<10 plane has 10
		for(int i=0;i<10;i++){
			plane_buy planedata=MenuDataController.instance.PlaneData[i];
			if(ranklevel>=planedata.unlocklevel && MenuPlayerprefs.instance.planehint[i]==1){
				hintflags[i].enabled=true;
				isexist=true;
			}
			else{
				hintflags[i].enabled=false;
			}
		}
		return isexist;
	}
	
	// show the plane on the screen ,0~9
	public void planeinfo_show(int planeindex){
		// Loads the saved and table records, then replaces the shown model, destroying the
		// previous one, placed by PlanePos for that index.
		curplanedata=MenuPlayerprefs.instance.DS_Plane[planeindex];
		planebuydata=MenuDataController.instance.PlaneData[planeindex];

		planenamelabel.text=planebuydata.name;
		if(planeobj!=null){
			Object.DestroyObject(planeobj);
		}
		//生成飞机
		planeobj=Instantiate(PlanePrefab[planeindex])as GameObject;
		planeobj.transform.position= PlanePos[planeindex].pos;
		planeobj.transform.rotation=Quaternion.Euler(PlanePos[planeindex].rot);
		//飞机属性
		if(curplanedata.islock==0){
			buywi.alpha=0;
			upgradewi.alpha=1;
			hotsalewi.alpha=0;
		}
		else{
			if(curexpdata.level>=planebuydata.unlocklevel){
				buybtnflag.spriteName="JS_anNiu";
				lockflag.enabled=false;
			}
			else{
				buybtnflag.spriteName="JS_anNiuHui";
				lockflag.enabled=true;
			}
			buywi.alpha=1;
			upgradewi.alpha=0;
			// Unlock type 0 is paid with diamonds and 1 with coins, matching DecDiamond and
			// DecMoney in OnClickBuyOKbtn. Type 2 uses pieces and shows owned/needed, for example
			// 3/10.
			switch(planebuydata.unlocktype){
				case 0:
					buyflag.spriteName="GY_zuanShi_01";
					buyflag.SetDimensions(32,24);
					spendflag.spriteName="GY_zuanShi_01";
					spendflag.SetDimensions(32,24);
					buynumlabel.text=""+planebuydata.unlocknum;
					spendnumlabel.text=""+planebuydata.unlocknum;
					break;
				case 1:
					buyflag.spriteName="CZ_jinBi_02";
					buyflag.SetDimensions(32,25);
					spendflag.spriteName="CZ_jinBi_02";
					spendflag.SetDimensions(32,25);
					buynumlabel.text=""+planebuydata.unlocknum;
					spendnumlabel.text=""+planebuydata.unlocknum;
					break;
				
				case 2:
					curpiece=MenuDataController.instance.Getpiece(planebuydata.id);
					buyflag.spriteName="GY_SP_"+curpiece.id;
					buyflag.SetDimensions(36,33);
					spendflag.spriteName="GY_SP_"+curpiece.id;
					spendflag.SetDimensions(36,33);
					Debug.Log("+++ ================ GARAGE UI buynumlabel:"+MenuPlayerprefs.instance.piecenum[curpiece.id]+"  id:"+curpiece.id+"\nspendnumlabel text:"+MenuPlayerprefs.instance.piecenum[curpiece.id]+"   iid:"+curpiece.id);
					buynumlabel.text= MenuPlayerprefs.instance.piecenum[curpiece.id] + "/" + planebuydata.unlocknum;
					spendnumlabel.text=MenuPlayerprefs.instance.piecenum[curpiece.id]+"/"+planebuydata.unlocknum;
					break;
			}
			// The hot sale badge only appears on plane 2 when saleid is 0, or on plane 5 when
			// saleid is 2.
			if((planeindex==2 && MenuPlayerprefs.instance.saleid==0)||(planeindex==5 && MenuPlayerprefs.instance.saleid==2) ){
				hotsalewi.alpha=1;
			}
			else{
				hotsalewi.alpha=0;
			}
		}
		valuelabel[0].text=""+planebuydata.hp;
		valuelabel[1].text=""+(int)(speed[planeindex]*3.6f);
		valuelabel[2].text=""+steer[planeindex];
		valuelabel[3].text=""+handing[planeindex];
		// scroll
		showinfoscroll=true;
		time_showinfo=0;
		
		// weapons
		for(int i=0;i<5;i++){
			if((i+1)<= planebuydata.weapons){
				weaponflags[i].alpha=1;
			}
			else{
				weaponflags[i].alpha=0;
			}
		}
		// about ranklevel
		if(planebuydata.unlocklevel==-1){
			needrankflag.spriteName="1."+MenuPlayerprefs.instance.getplayername(0);
			// add 3 unit for show 
			needrankflag.SetDimensions(30,33);
		}
		else{
			needrankflag.spriteName=planebuydata.unlocklevel+"."+MenuPlayerprefs.instance.getplayername(planebuydata.unlocklevel-1);
			if(planebuydata.unlocklevel>=15){
				needrankflag.SetDimensions(40,34);
			}
			else{
				needrankflag.SetDimensions(30,33);
			}
		}
		show_star();
	}
	
	public void show_star(){
		// Works in tenths. Star 3.5 gives 35: three full stars, a half star at index 3, the rest
		// hidden. Any non-zero remainder, such as 3.2, also gives a half star.
		int all=(int)(planebuydata.star*10);
		int full=all/10;
		bool isharlf=(all%10==0)?false:true;
		for(int i=0,n=forstars.Length;i<n;i++){
			if(i<full){
				forstars[i].spriteName="JS_xing2";
				forstars[i].enabled=true;
			}
			else if(i==full && isharlf){
				forstars[i].spriteName="JS_banXing";
				forstars[i].enabled=true;
			}
			else{
				forstars[i].enabled=false;
			}
		}
	}
	
	public void initscroll(){
		for(int i=0;i<10;i++){
			// islock 1 shows the lock icon on that plane's list button.
			if(MenuPlayerprefs.instance.DS_Plane[i].islock==1){
				planelock[i].enabled=true;
			}
			else{
				planelock[i].enabled=false;
			}
		}
		// Scrolls so the selected button has two before it across seven steps. curselect 5 gives
		// 3/7, about 0.43, and 9 gives 1. 0 and 1 give negative values.
		planescroll.value=(curselect-2)/ 7.0f;
	}
	
	public void personinfo_show(){
		curexpdata=MenuPlayerprefs.instance.GetExp();
		// The rank is capped at 19 for display. The cap is written into curexpdata, so later
		// unlock checks in this class also see 19. Ranks 15 and up use the larger flag size.
		if(curexpdata.level>=19){
			curexpdata.level=19;
			currankflag.spriteName="19."+curexpdata.name;
			currankname.text=curexpdata.name;
			currankflag.SetDimensions(56,48);
		}
		else{
			currankflag.spriteName=""+curexpdata.level+"."+curexpdata.name;
			currankname.text=curexpdata.name;
			if(curexpdata.level>=15){
				currankflag.SetDimensions(56,48);
			}
			else{
				currankflag.SetDimensions(40,44);
			}
		}
	}
	
    // change the scroll button
	public void ChangeScroll(){
		// Hides the last arrow near the start and the next arrow near the end of the scroll range.
		if(planescroll.value<0.01f){
			lastwi.alpha=0;
		}
		else if(lastwi.alpha!=1){
			lastwi.alpha=1;
		}
		
		if(planescroll.value>0.99f){
			nextwi.alpha=0;
		}
		else if(nextwi.alpha!=1){
			nextwi.alpha=1;
		}
	}
	
    // garage upgrade
	public void OnClickupgradeBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);

		// Hides this screen but keeps curselect, then opens the upgrade screen for the same plane.
		disable(false);
		MenuUIController.instance.enable_upgradeui(curselect);
	}
	
    // buy
	public void OnClickBuyBtn(GameObject btn){
		Debug.Log("+++ select : "+curselect);
		// With enough rank, the confirmation popup plays from its start and the menu state becomes
		// confirm_buyplane for back handling. Otherwise a hint names the rank needed.
		if(curexpdata.level>=planebuydata.unlocklevel){
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);

			isshowconform=true;
			confirmwi.alpha=1;
			confirmani["PopWinAnimation"].time=0;
			confirmani["PopWinAnimation"].speed=1;
			confirmani.Play();
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.confirm_buyplane);
		}
		else{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit,0);

			MenuUIController.instance.enable_hitinfoui(hitinfoid.rank,MenuPlayerprefs.instance.getplayername(planebuydata.unlocklevel-1));
		}
	}
	
    // lock
	public void OnClikneedrankbtn(GameObject btn){
		if(planebuydata.unlocklevel==-1){
			MenuUIController.instance.enable_hitinfoui(hitinfoid.rank,MenuPlayerprefs.instance.getplayername(0));
		}
		else{
			MenuUIController.instance.enable_hitinfoui(hitinfoid.rank,MenuPlayerprefs.instance.getplayername(planebuydata.unlocklevel-1));
		}
	}
	
    // weapon
	public void OnClickweaponBtn(GameObject btn){
		switch(btn.name){
			case "weapon0":
				MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon,weapoonname[0]);
				break;
			case "weapon1":
				MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon,weapoonname[1]);
				break;
			case "weapon2":
				MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon,weapoonname[2]);
				break;
			case "weapon3":
				MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon,weapoonname[3]);
				break;
			case "weapon4":
				MenuUIController.instance.enable_hitinfoui(hitinfoid.garageweapon,weapoonname[4]);
				break;
		}
	}
	
    // buy plane - Gem or coin
	public void OnClickBuyOKbtn(GameObject btn){
		// On a successful payment it saves the unlock, hides the list lock icon, redraws the plane
		// and pops the menu state. On failure it opens the top-up screen (1 for diamonds, 0 for
		// coins) or the piece source popup. Either way the popup is hidden at once.
		switch(planebuydata.unlocktype){
			case 0:
				if(MenuPlayerprefs.instance.DecDiamond(planebuydata.unlocknum)){
					MonoInstance<AudioController>.instance.play(AudioType.UI_BUY,0);

					MenuPlayerprefs.instance.save_plane_lock(curselect);
					planelock[curselect].enabled=false;
					planeinfo_show(curselect);
					MenuBackController.instance.BackMenuUIstate();
				}
				else{
					MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1,0);

					MenuUIController.instance.enable_chargeui(1);
				}
				break;
			case 1:
				if(MenuPlayerprefs.instance.DecMoney(planebuydata.unlocknum)){
					MonoInstance<AudioController>.instance.play(AudioType.UI_BUY,0);

					MenuPlayerprefs.instance.save_plane_lock(curselect);
					planelock[curselect].enabled=false;
					planeinfo_show(curselect);
					MenuBackController.instance.BackMenuUIstate();
				}
				else{
					MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1,0);

					MenuUIController.instance.enable_chargeui(0);
				}
				break;
			
			case 2:
				if(MenuPlayerprefs.instance.DecPiece(curpiece.id,planebuydata.unlocknum)){
					MonoInstance<AudioController>.instance.play(AudioType.UI_BUY,0);

					MenuPlayerprefs.instance.save_plane_lock(curselect);
					// Piece purchases also record a flag for the spent piece type.
					MenuPlayerprefs.instance.savepieceflag(curpiece.id);
					planelock[curselect].enabled=false;
					planeinfo_show(curselect);
					MenuBackController.instance.BackMenuUIstate();
				}
				else{
					MonoInstance<AudioController>.instance.play(AudioType.UI_pophit,0);

					MenuUIController.instance.enable_getpieceui(curpiece);
				}
				break;
		}
		confirmwi.alpha=0;
		isshowconform=false;
	}
	
    // get piece
	public void OnClickpiecebtn(GameObject btn){
		// Only planes unlocked with pieces open the piece source popup, since curpiece is only set
		// for them.
		if(planebuydata.unlocktype==2){
			MenuUIController.instance.enable_getpieceui(curpiece);
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);

		}
	}
	
    // close buy info
	public void OnClickclosebtn(GameObject btn){
		Debug.Log("+++ OnClickclosebtn ----------");
		// Plays the popup animation backward from its end, and confirmClose hides it and pops the
		// menu state once the clip length has passed.
		if(!isshowconform){
			return;
		}
		isshowconform=false;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		confirmani["PopWinAnimation"].time=confirmani.clip.length;
		confirmani["PopWinAnimation"].speed=-1;
		confirmani.Play();
		Invoke("confirmClose",confirmani.clip.length);
	}
	public void confirmClose(){
		Debug.Log("+++ confirmClose ---------");
		confirmwi.alpha=0;
		MenuBackController.instance.BackMenuUIstate();
	}
	
    // last plane botton 
	public void OnClicklastBtn(GameObject btn){
		// Ignored while a move runs or at the start. Near the start the move is shortened: at
		// value 0.1 the duration becomes 0.1/0.2*0.5 = 0.25 s and the target 0, which rate 0.4
		// covers.
		if(scrollmoveflag || planescroll.value==0){
			return;
		}
		scrollmoveflag=true;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1,0);

		starttime=Time.time;
		intaltime=0.5f;
		scrollrate=-0.4f;
		endval=planescroll.value-scrollstep;
		if(planescroll.value<scrollstep){
			intaltime=planescroll.value/scrollstep*intaltime;
			endval=0;
		}
	}
	
    // next plane button
	public void OnClicknextBtn(GameObject btn){
		// Mirror of OnClicklastBtn: at value 0.9 the duration becomes 0.25 s and the target 1.
		if(scrollmoveflag || planescroll.value==1){
			return;
		}
		scrollmoveflag=true;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1,0);

		starttime=Time.time;
		intaltime=0.5f;
		scrollrate=0.4f;
		endval=planescroll.value+scrollstep;
		if((1-planescroll.value)<scrollstep){
			intaltime=(1-planescroll.value)/scrollstep*intaltime;
			endval=1;
		}
	}
	
    // click plane to show , 0~9
	public void OnClickPlaneBtn(GameObject btn){
		// List buttons are named item0 to item9, and the digit gives the plane index.
		for(int i=0;i<planebtn.Count;i++){
			if(btn.name.Equals("item"+i)){
				clickplaneitem(i);
				return;
			}
		}
	}
	
	public void clickplaneitem(int index){
		// Clicking the shown plane again does nothing. Otherwise the highlight moves under the
		// button, the plane is drawn, and its hint dot is cleared and saved as seen.
		if(curselect==index){
			return;
		}
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);

		selecttra.parent=planebtn[index].transform;
		selecttra.localPosition=Vector3.zero;
		curselect=index;
		planeinfo_show(index);
		if(hintflags[index].enabled){
			hintflags[index].enabled=false;
			MenuPlayerprefs.instance.set_planehint(index);
		}
	}
	
	public void OnDragshowarea(GameObject btn,Vector2 delta){
		if(MenuBackController.instance.curstate==MenuUIState.showplaneui){
			return;
		}
		// Enters the model view on a drag whose squared length reaches 64 times
		// GlobalInf.ratioReltoUI, about 8 units at ratio 1. The tweens play forward and the camera
		// starts. backshowarea plays them in reverse and resets the camera rotation.
		if(Vector2.SqrMagnitude(delta)>=64*GlobalInf.ratioReltoUI){
			MenuBackController.instance.ChangeMenuUIstate(MenuUIState.showplaneui);
			MenuUIController.instance.uplineui.AnimaPlayF();
			downlineAnima.PlayForward();
			leftAnima.PlayForward();
			rightAnima.PlayForward();
			showAnima.PlayForward();
			MenuUIController.instance.jikucam.startfun();

		}
	}
	public void backshowarea(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN1,0);

		MenuBackController.instance.BackMenuUIstate();
		MenuUIController.instance.uplineui.AnimaPlayR();
		downlineAnima.PlayReverse();
		leftAnima.PlayReverse();
		rightAnima.PlayReverse();
		showAnima.PlayReverse();
		MenuUIController.instance.jikucam.ResetRotate();
	}
	
    // rank ui
	public void OnClickjunxianBtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);

		MenuUIController.instance.enable_junxianui();
	}
	
	public void OnClickhotsalebtn(GameObject btn){
		MenuUIController.instance.AutoSaleui();
	}

	// base
	public void enable(int num){
		Debug.Log("+++ GarageUI.enable");
		if(uiobj==null){
			uiobj=this.gameObject;
		}
		
		NGUITools.SetActive(uiobj,true);

		// Keeps the earlier choice unless it was reset, so num only applies on a fresh entry. It
		// must be set before init_ui_info, whose initscroll reads it.
		if(curselect==-1){
			curselect=num;
		}
		init_ui_info();
		planeinfo_show(curselect);
		selecttra.parent=planebtn[curselect].transform;
		selecttra.localPosition=Vector3.zero;
		
		AdVedioCallBack.Instance.needFreePlane=true;
		AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.plane);
	}
	/// <summary>
	/// isreset true forgets the selection, so the next enable uses its argument.
	/// </summary>
	public void disable(bool isreset){
		AdVedioCallBack.Instance.needFreePlane=false;
		Adunion4Unity.Instance.HiddenVideoIcon();
		Debug.Log("+++ GarageUI.disable");
		if(isreset){
			curselect=-1;
		}
		NGUITools.SetActive(uiobj,false);
		if(planeobj!=null){
			Object.DestroyObject(planeobj);
		}
	}
}
