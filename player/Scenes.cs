using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// The three scenes as Unity loads them (0 menu, 1 loading, 2 game), and the prefabs Resources.Load asks for.
public static class Scenes
{
	static readonly string[] planes = { "F22", "F2000" };
	static readonly string[] ships = { "smallship", "bigship", "mujian" };
	static readonly string[] buildings = { "hgtw", "bunker", "zhihuibu", "Xinhaota", "LeiDa", "fangzi1", "fangzi2", "seabuild1", "seabuild2" };
	// Each building prefab's inspector kind (AIPool.init_build's comments: towers, the HQ bosses, the base's buildings and houses).
	static readonly AI_TYPE[] buildtypes = { AI_TYPE.aihgtw, AI_TYPE.aibunker, AI_TYPE.aiboss, AI_TYPE.aiboss, AI_TYPE.building, AI_TYPE.smallbuild, AI_TYPE.smallbuild, AI_TYPE.building, AI_TYPE.building };

	public static void Register()
	{
		Filler.Skip.UnionWith(new[] { "MenuUIController.jikuobj", "MenuUIController.jikucam", "MenuUIController.battleui", "MenuUIController.levelui",
			"TasksController.CurTask" });
		// The status bar is up from the menu's start; its Start is the plugin's first call.
		Filler.Shown.Add("UplineUI");
		foreach (string f in new[] { "TasksController.TaskIDList", "TasksController.TaskIsSuccess", "TasksController.StarList" }) Filler.ArrayLengths[f] = 3;
		// Story (w3): the first-flight guide's five steps; the pause screen's three star rows; the win screen's two drop slots.
		Filler.ArrayLengths["GuideTask.stepflag"] = Filler.ArrayLengths["GuideTask.showinfoflag"] = 5;
		Filler.ArrayLengths["PauseUI_level.taskstarlabel"] = 3;
		Filler.ArrayLengths["ResultUI_level_win.getobj"] = Filler.ArrayLengths["ResultUI_level_win.getpiece"] = 2;
		// Challenge pause and result screens: five rows a team (TDM, DTB), ten in the FFA ranking.
		foreach (string u in new[] { "ResultUITDM", "ResultUIDTB", "PauseUITDM", "PauseUIDTB" }) Filler.ArrayLengths[u + ".infoLabelsFri"] = Filler.ArrayLengths[u + ".infoLabelsAI"] = 5;
		Filler.ArrayLengths["ResultUIFFA.rateinfo"] = Filler.ArrayLengths["PauseUIFFA.rateinfo"] = 10;
		// Menu hub screens (m2): challenge cards and their 3 difficulties, box rewards (3 fixed + 10 pieces), achievements, daily tasks and bonus, ranks.
		foreach (string f in new[] { "Challenge_item.modebtn", "Challenge_item.lockwi", "Challenge_item.unlockwi", "Challenge_item.energylabel", "Challenge_item.locklabel",
			"Challenge_item.challdata", "Challenge_item.backhint", "Chall_infoUI.pieceitem", "Chall_infoUI.pieceobj", "Achi_item.stars", "RewardUI.selectflag", "RewardUI.itemobj",
			"BoxUI.fixitem", "BoxUI.fixlabel" }) Filler.ArrayLengths[f] = 3;
		foreach (string f in new[] { "BoxUI.itemanimas", "OpenBoxUI.itemwi", "OpenBoxUI.animaitemscales", "OpenBoxUI.animaitempos" }) Filler.ArrayLengths[f] = 13;
		Filler.ArrayLengths["ChallengeUI.challengeitem"] = 4;
		Filler.ArrayLengths["AchievementUI.items"] = 18;
		Filler.ArrayLengths["DailyUI.items"] = Filler.ArrayLengths["DailyBonusUI.bonusitems"] = 7;
		Filler.ArrayLengths["JunxianUI.selectflag"] = 19;
		// Panels that their screen shows (enable() only fills them); GetPieceUI's row is its prefab.
		Filler.Shown.UnionWith(new[] { "Challenge_item", "BoxUI", "AchievementUI", "DailyUI" });
		Filler.Prefabs.Add("GetPieceUI.orgitem");
		// Menu screens (m1): 10 planes, 5 weapons a plane, 3 shop tabs (6 coin and 6 diamond packs, 3 energy), 8 islands of 6 levels, 3 stars a level.
		foreach (string f in new[] { "GarageUI.PlanePrefab", "GarageUI.PlanePos", "GarageUI.planelock", "GarageUI.planebtn", "GarageUI.hintflags", "ShowController.planeobjs" }) Filler.ArrayLengths[f] = 10;
		foreach (string f in new[] { "GarageUI.weaponflags", "GarageUI.weaponbtn", "UpgradeUI.btnitemflag", "UpgradeUI.btnsprite", "UpgradeUI.itemobj", "UpgradeUI.weaponitem", "UpgradeUI.weaponname",
			"MainUI.forstars", "GarageUI.forstars", "WeaponItem.forstars" }) Filler.ArrayLengths[f] = 5;
		foreach (string f in new[] { "GarageUI.scrollsp", "GarageUI.valuelabel", "WeaponItem.Attslider", "WeaponItem.attdes" }) Filler.ArrayLengths[f] = 4;
		foreach (string f in new[] { "ChargeUI.selectfors", "ChargeUI.chargeitemobj", "ChargeUI.energyitems", "GetRewards.itemobjs", "GetRewards.rewardlabels",
			"StartUI.bigstar", "StartUI.smallstar", "StartUI.starinfo", "level_item_ui.starobj", "level_item_ui.startrueflag" }) Filler.ArrayLengths[f] = 3;
		foreach (string f in new[] { "BattleUI.islandbtns", "BattleUI.islandflags", "BattleUI.starwis", "BattleUI.starlabels", "BattleUI.requirewi", "BattleUI.requirelabel",
			"LevelUI.biglevels", "LevelUI.animaPos" }) Filler.ArrayLengths[f] = 8;
		Filler.ArrayLengths["LevelUI.levelitems"] = 48;
		Filler.ArrayLengths["ChargeUI.moneyitems"] = Filler.ArrayLengths["ChargeUI.diamonditems"] = 6;
		Filler.ArrayLengths["GarageUI.twoweaponflag"] = Filler.ArrayLengths["StartUI.getobj"] = Filler.ArrayLengths["StartUI.getpieceitem"] = 2;
		// The buttons the handlers know by name; the island pages and the effect layer are up while their screen is.
		Filler.Names["GarageUI.planebtn"] = "item{0}"; Filler.Names["GarageUI.weaponbtn"] = "weapon{0}"; Filler.Names["WeaponItem.itembtn"] = "item{1}";
		Filler.Names["BattleUI.islandbtns"] = "btn{1}"; Filler.Names["ChargeUI.moneyitems"] = "money{0}"; Filler.Names["ChargeUI.diamonditems"] = "diamond{0}"; Filler.Names["ChargeUI.energyitems"] = "energy{0}";
		Filler.Shown.UnionWith(new[] { "biglevel", "EffectUI" });
		// Combat (c1): one effect original per EFFECTTYPE; the pools' originals are prefabs, outside the scene.
		Filler.ArrayLengths["EffectPool.originaleffect"] = 6;
		// Targets the code picks at run time: empty in the scene and the prefabs.
		Filler.Skip.UnionWith(new[] { "AIController.targetTrans", "AIController.targetFri", "AIController.targetAI", "Fri_AIController.targetTra", "Fri_AIController.targetAI", "AIPool.curaimAI",
			"plane_smothfollow.curAI", "plane_smothfollow.missileCurAi", "missilemove.targetAI", "missilemove.targetai_fri", "missilemove.targetTra", "bulletmove.targetAI" });
		Filler.Prefabs.UnionWith(new[] { "bulletpool.originalbullet", "NPCbulletpool.originalbullet", "missilepool.originalmissile", "NPCmissilepool.originalmissile", "EffectPool.originaleffect" });
		// The player's gun (as the AI's 900) and missile (missilemove's own 400) speeds, its fight range (the allies' 2000); the HUD's missile locks are on.
		Filler.Values["plane_smothfollow.machinespeed"] = 900f; Filler.Values["plane_smothfollow.guidemissilespeed"] = 400f; Filler.Values["plane_smothfollow.fightdistance"] = 2000f;
		Filler.Values["UIController.ishavesingle"] = Filler.Values["UIController.ishavemultiple"] = true;
		// Buttons (and what they show) inside the container that the code hides them with, as the prefabs held them.
		foreach (var (owner, box, fields) in new[] {
			("WeaponItem", "lockwi", "unlockbtn piecebtn lockflag locknum"), ("WeaponItem", "unlockwi", "equipedbtn equipedbtnflag"), ("WeaponItem", "upgradewi", "upgradebtn upgradenum"),
			("WeaponItem", "salewi", "salebtn"), ("WeaponItem", "forbidewi", "forbidenum"), ("GarageUI", "buywi", "buybtn piecebtn buybtnflag buyflag buynumlabel"),
			("GarageUI", "upgradewi", "upgradebtn"), ("GarageUI", "hotsalewi", "hotsalebtn"), ("GarageUI", "confirmwi", "okbtn closebtn spendflag spendnumlabel"),
			("GarageUI", "weaponflags", "weaponbtn"), ("BattleUI", "confirmwi", "buybtn closebtn reqlabel spendnumlabel"), ("BattleUI", "islandflags", "islandbtns"),
			("GuideUI", "hintinfowi", "hintlabel"), ("LevelUI", "nextwi", "nextbtn"), ("LevelUI", "lastwi", "lastbtn"), ("Challenge_item", "area2wi", "modebtn closebtn"),
			("Achi_item", "notfinishwi", "claimbtn claimsp rewardflag rewardlabel"), ("daily_item", "notfinishwi", "claimbtn"), ("BoxUI", "pieceitemwi", "pieceitem"), ("BoxUI", "fixitem", "fixlabel"),
			("ResultUI_level_win", "ratewi", "rateyesbtn rateclosebtn"), ("ResultUI_level_win", "getobj", "getpiece"), ("ResultUITDM", "pieceobj", "pieceitem"),
			("ResultUIDTB", "pieceobj", "pieceitem"), ("ResultUIFFA", "pieceobj", "pieceitem"), ("ResultUISur", "pieceobj", "pieceitem") })
			foreach (string f in fields.Split(' ')) Filler.Inside[owner + "." + f] = box;
		// Windows that only a step of the code shows start hidden; the lure flag waits at 0.3 for a missile lock (UIController.planeisaim);
		// the daily bonus marks start off (DailyBonusItem.enable only switches them on).
		foreach (string f in new[] { "GarageUI.confirmwi", "BattleUI.confirmwi", "ResultUI_level_win.ratewi", "OpenBoxUI.GetRewardwi", "BoxUI.fixitem", "BoxUI.pieceitemwi", "UIController.missilelockwi",
			"GameGuideUI.dirwi", "ResultUI_level_lose.guidepanel" }) Filler.Alpha[f] = 0f;
		Filler.Alpha["UIController.youdaodan_flag"] = 0.3f;
		Filler.Off.UnionWith(new[] { "DailyBonusItem.selectsp", "DailyBonusItem.yessp" });
		// The enemies fight within 2000 m, as the allies' own FightDistance, and the planes turn at rotatediss; the towers (below) and the
		// warships carry weapons and fight.
		Filler.Values["AIController.FightDistance"] = 2000f;
		Filler.Values["AI_plane.rotatediss"] = Filler.Values["Fri_plane.rotatediss"] = 1f;
		Filler.Values["ShipController.canFight"] = Filler.Values["Fri_ship.canFight"] = true;
		Filler.ArrayLengths["ShipController.weaponlist"] = Filler.ArrayLengths["Fri_ship.weaponlist"] = 2;
		// Gravity control: a tilt maps to the stick's -1..1; the hide step's low route (below 200 m) from the runway.
		Filler.Values["Joystick.gravityCurve"] = new AnimationCurve(new Keyframe(-1, -1), new Keyframe(1, 1));
		Filler.Values["HideTask.taskpos"] = new List<Vector3> { new Vector3(0, 100, 0), new Vector3(400, 100, 1000), new Vector3(0, 100, 2000) };
		// The Filler tables above must be complete before the Prefab calls below, because Prefab
		// fills each prefab as it builds it.
		Engine.RegisterScene(0, Menu);
		Engine.RegisterScene(1, Loading);
		Engine.RegisterScene(2, Game);
		Prefab("obj/garage", typeof(JikuCamera));
		Prefab("UI/menuui/garageUI", typeof(GarageUI));
		Prefab("UI/menuui/BattleUI", typeof(BattleUI));
		// The LevelUI pages are arranged once, on the registered prefab. Flags later loads the
		// same prefab by this path.
		Islands(Prefab("UI/menuui/LevelUI", typeof(LevelUI)).GetComponent<LevelUI>());
		Prefab("UI/menuui/StartUI", typeof(StartUI));
		Prefab("UI/menuui/challengeUI", typeof(ChallengeUI));
		Prefab("UI/menuui/rewardUI", typeof(RewardUI));
		Prefab("UI/menuui/upgradeUI", typeof(UpgradeUI));
		Prefab("UI/menuui/ChargeUI", typeof(ChargeUI));
		Prefab("UI/menuui/PieceUI", typeof(ShowPieceUI));
		Prefab("UI/menuui/JunxianUI", typeof(JunxianUI));
		Prefab("UI/menuui/GetPieceUI", typeof(GetPieceUI));
		Prefab("UI/menuui/chall_infoUI", typeof(Chall_infoUI));
		foreach (string p in planes) { Prefab("Planes/" + p + "_AI", typeof(AI_plane)); Prefab("Planes/" + p + "_Fri", typeof(Fri_plane)); }
		// A ship's enemy and ally prefabs share one kind, aiship.
		foreach (string s in ships) Kind(Prefab("Ships/" + s + "_AI", typeof(ShipController)), Prefab("Ships/" + s + "_Fri", typeof(Fri_ship)), AI_TYPE.aiship);
		// buildings and buildtypes are read by the same index, so both arrays must keep the same
		// length and order.
		for (int i = 0; i < buildings.Length; i++)
		{
			BuildingAIController ai = Prefab("Building/" + buildings[i] + "_AI", typeof(BuildingAIController)).GetComponent<BuildingAIController>();
			Fri_building fri = Prefab("Building/" + buildings[i] + "_Fri", typeof(Fri_building)).GetComponent<Fri_building>();
			Kind(ai.gameObject, fri.gameObject, buildtypes[i]);
			// Only the towers and bunkers fight. The HQ bosses, base buildings and houses do not.
			ai.canFight = fri.canFight = buildtypes[i] == AI_TYPE.aihgtw || buildtypes[i] == AI_TYPE.aibunker;
			// the anti-aircraft tower's weapon is a gun
			ai.weapon.ismachinegun = fri.weapon.ismachinegun = buildtypes[i] == AI_TYPE.aihgtw;
		}
	}

	static void Kind(GameObject ai, GameObject fri, AI_TYPE t)
	{
		ai.GetComponent<AIController>().ai_type = t;
		fri.GetComponent<Fri_AIController>().fri_type = t;
	}

	static GameObject Prefab(string path, params Type[] components)
	{
		// The root is named after the path's last segment, so "UI/menuui/LevelUI" gives "LevelUI".
		GameObject go = Filler.Root(path.Substring(path.LastIndexOf('/') + 1), components);
		Filler.Fill(go);
		go.SetActive(true);
		Engine.RegisterPrefab(path, go);
		return go;
	}

	static GameObject Camera()
	{
		GameObject cam = Filler.Root("Main Camera", typeof(Camera));
		// Unity's Camera.main finds a camera only by this tag.
		cam.tag = "MainCamera";
		return cam;
	}

	// What the editor logged stayed in the editor.
	static void Quiet(Action editor)
	{
		Action<string> log = Engine.Log;
		Engine.Log = s => { };
		editor();
		Engine.Log = log;
	}

	// The editor's work (data read and joined) is in the scene before anything in it wakes.
	static void Load(Action editor, params GameObject[] roots)
	{
		// Filling comes first so the editor work finds the references it sets. Activation comes
		// last and runs root by root in the order the roots are passed.
		Filler.Fill(roots);
		if (editor != null) Quiet(editor);
		foreach (GameObject r in roots) Engine.Activate(r);
	}

	public static void Menu()
	{
		GameObject data = Filler.Root("MenuDataController", typeof(MenuDataController), typeof(readMenuData));
		GameObject ui = Filler.Root("MenuUIController", typeof(MenuUIController));
		Load(() => { Editor.ReadMenuData(data.GetComponent<readMenuData>()); Hub(ui.GetComponent<MenuUIController>()); Tabs(ui.GetComponent<MenuUIController>());
			Flags(data.GetComponent<MenuDataController>()); Fades(ui.GetComponent<MenuUIController>()); }, ui, Filler.Root("MenuBackController", typeof(MenuBackController)),
			Filler.Root("MenuPlayerprefs", typeof(MenuPlayerprefs)), data, Camera());
	}

	// The hub as the menu scene holds it: the challenge cards in page order (AutoGotoui: TDM, DTB, FFA, Survival), the reward tabs
	// over their panels, and the "where to get" row that GetPieceUI copies.
	static void Hub(MenuUIController m)
	{
		for (int i = 0; i < 4; i++)
		{
			// Cards 0..2 get IDs 7, 8 and 9; the fourth card (Survival) gets 6.
			m.challengeui.challengeitem[i].ID = i < 3 ? 7 + i : 6;
			// Button names follow the difficulty index 0..2.
			for (int j = 0; j < 3; j++) m.challengeui.challengeitem[i].modebtn[j].name = new[] { "easy", "medium", "hard" }[j];
		}
		// The index order matches the reward tabs: box, achievements, daily.
		m.rewardui.itemobj = new[] { m.rewardui.boxui.gameObject, m.rewardui.achiui.gameObject, m.rewardui.dailyui.gameObject };
		// The opened box shows the box screen's own reward slots: the 3 fixed rewards, then the 10 pieces.
		BoxUI box = m.rewardui.boxui;
		// k 0..2 take the fixed slots and k 3..12 take pieceitemwi[0..9]. The length of 13 for
		// itemwi is set in Register.
		for (int k = 0; k < 13; k++) box.openboxui.itemwi[k] = k < 3 ? box.fixitem[k] : box.pieceitemwi[k - 3];
		// Added before the Fill call, so that call covers the new component too.
		m.getpieceui.orgitem.AddComponent<GotoItem>();
		Filler.Fill(m.getpieceui.orgitem);
	}

	// The menu's fades: the main screen's middle area fades in on the first show; the hint pop-up (its panel) fades in and out;
	// the garage's plane view (a drag on the plane) fades in its back button.
	static void Fades(MenuUIController m)
	{
		m.mainui.midareaanima = Fade(m.mainui.midareawi, 0f, 1f);
		// The hint screen gets its own UIPanel here to carry the fade.
		m.hitinfoui.planeanima = Fade(m.hitinfoui.gameObject.AddComponent<UIPanel>(), 0f, 1f);
		m.garageui.showAnima = Fade(m.garageui.backshowbtn.gameObject.AddComponent<UISprite>(), 0f, 1f);
	}

	// A fade that the scripts play, as the scene held it: on the widget it fades, switched off until played, the widget at its start.
	static TweenAlpha Fade(UIRect w, float from, float to)
	{
		TweenAlpha t = w.gameObject.AddComponent<TweenAlpha>();
		// Disabled so it waits to be played. The widget starts at the from alpha, so a fade-in
		// starts hidden.
		t.from = from; t.to = to; t.enabled = false; w.alpha = from;
		return t;
	}

	// The tabs as the screens hold them: each upgrade tab's panel is its WeaponItem (in UpgradeUI's tab order); the shop's packs sit on their tab.
	static void Tabs(MenuUIController m)
	{
		weapontype[] tabs = { weapontype.armour, weapontype.gun, weapontype.multiple, weapontype.longrange, weapontype.miss };
		// weaponitem[i] gets tabs[i]. The count of 5 matches the array lengths set in Register.
		for (int i = 0; i < 5; i++) { m.upgradeui.itemobj[i] = m.upgradeui.weaponitem[i].gameObject; m.upgradeui.weaponitem[i].curtype = tabs[i]; }
		ChargeUI c = m.chargeui;
		// Money packs go under tab 0, diamond packs under tab 1, and energy under tab 2.
		foreach (var (items, tab) in new[] { (c.moneyitems, 0), (c.diamonditems, 1), (c.energyitems, 2) }) foreach (UIEventListener b in items) b.transform.parent = c.chargeitemobj[tab].transform;
	}

	// Each level row's icon (plane, building, ship) as the editor set it from the level flags.
	static void Flags(MenuDataController d)
	{
		// levelinfo needs at least as many entries as the 48 level rows, or the loop runs past its
		// end.
		LevelUI l = ((GameObject)Resources.Load("UI/menuui/LevelUI")).GetComponent<LevelUI>();
		for (int i = 0; i < l.levelitems.Count; i++) l.levelitems[i].battletype = d.levelinfo[i].levelflag;
	}

	// The island pages: each shows its chests and its six level rows (levels 0..47).
	static void Islands(LevelUI l)
	{
		for (int i = 0; i < 8; i++)
		{
			biglevel b = l.biglevels[i];
			b.levelindex = i;
			// The children are copied to a list first, because moving them changes the collection
			// being walked. Every child except uiobj moves under uiobj.
			foreach (Transform t in b.transform.Cast<Transform>().ToList()) if (t != b.uiobj.transform) t.parent = b.uiobj.transform;
			// Island i holds levels i*6 to i*6+5; for example, island 2 holds levels 12..17.
			for (int j = i * 6; j < i * 6 + 6; j++) { l.levelitems[j].levelnum = j; l.levelitems[j].transform.parent = b.uiobj.transform; }
		}
	}

	public static void Loading()
	{
		Load(null, Filler.Root("MidLoading", typeof(MidLoading)), Camera());
	}

	public static void Game()
	{
		GameObject data = Filler.Root("DataController", typeof(DataController), typeof(readData));
		GameObject ui = Filler.Root("UIController", typeof(UIController)), map = Filler.Root("minimapcontroller", typeof(minimapcontroller));
		GameObject plane = Filler.Root("plane_smothfollow", typeof(plane_smothfollow), typeof(PlaneMoveController));
		GameObject screens = Filler.Root("GameUIController", typeof(GameUIController)), stick = Filler.Root("Joystick", typeof(Joystick), typeof(BoxCollider));
		Load(() => { Editor.ReadGameData(data.GetComponent<readData>()); Hud(ui.GetComponent<UIController>(), map.GetComponent<minimapcontroller>()); Cockpit(plane.GetComponent<plane_smothfollow>());
			Groups(screens.GetComponent<GameUIController>(), ui.GetComponent<UIController>(), map.GetComponent<minimapcontroller>(), stick.GetComponent<Joystick>()); },
			data, screens, Filler.Root("TasksController", typeof(TasksController)),
			Filler.Root("GamePlayerprefs", typeof(GamePlayerprefs)),
			Filler.Root("AIPool", typeof(AIPool)), Filler.Root("FriendPool", typeof(FriendPool)), ui,
			Filler.Root("bulletpool", typeof(bulletpool)), Filler.Root("missilepool", typeof(missilepool)),
			Filler.Root("NPCmissilepool", typeof(NPCmissilepool)), Filler.Root("NPCbulletpool", typeof(NPCbulletpool)),
			map, Filler.Root("gamebackctl", typeof(gamebackctl)),
			Filler.Root("EffectPool", typeof(EffectPool)), plane, stick);
		// The layouts run after every root is active, and their logging is silenced as well.
		Quiet(() => Editor.Layouts(data.GetComponent<DataController>()));
	}

	// Story (w3): the player's far camera rides on its plane and is the main camera (screen flags, aim "in front").
	// The HUD updates after the AI pool (its aim check turns the flag red after AIPool's setAIaim turned it green).
	// Combat (c1): it chases from behind and above, where the HUD's aim flag is shown.
	static void Cockpit(plane_smothfollow p) { p.mainCam.tag = "MainCamera"; p.mainCam.transform.localPosition = new Vector3(0f, 5f, -20f); }

	// The HUD's groups, which the first-flight guide hides and shows one by one, on the 2D HUD that is hidden while the level loads;
	// each holds its buttons; the joystick sits in the stick's widget, which the gravity control hides.
	static void Groups(GameUIController screens, UIController ui, minimapcontroller map, Joystick stick)
	{
		GameGuideUI g = screens.gameguideui;
		// The stick moves under its widget, so hiding joystickwi also hides the stick.
		stick.transform.parent = ui.joystickwi.transform;
		// numlabels needs at least four entries: 0 for the gun and 1..3 for the missile buttons.
		UILabel[] n = ui.weaponUIcon.numlabels;
		foreach (var (group, parts) in new[] { (g.speedobj, new Component[] { ui.accflagBtn, ui.decflagBtn, ui.speedwi }), (g.gunweaponobj, new Component[] { ui.machinegunbtn, n[0] }),
			(g.missileobj, new Component[] { ui.singlemissilebtn, ui.missilebtn, ui.youdaodanbtn, n[1], n[2], n[3] }), (g.joystickobj, new Component[] { ui.joystickwi }),
			(g.pauseobj, new Component[] { ui.pausebtn }), (g.setobj, new Component[] { ui.setbtn }), (g.minimapobj, new Component[] { map.minimapObj }) })
		{
			// Each group goes under the 2D HUD first, then its parts go under the group, so hiding
			// a group hides its buttons.
			group.transform.parent = screens.mainui2d.transform;
			foreach (Component c in parts) c.transform.parent = group.transform;
		}
	}

	// The HUD's rows that init_list and findlist_init collect by child: one per AI / friend slot (TypeIndex, minimapindex).
	static void Hud(UIController ui, minimapcontroller map)
	{
		// 20 rows per list, one for each AI or friend slot.
		const int n = 20;
		Rows(ui.dirflag_parent, "dirflag", n, typeof(UISprite)); Rows(ui.dirflagfri_parent, "dirflag", n, typeof(UISprite));
		Rows(ui.hp_parent, "hp", n, typeof(UISprite)); Rows(ui.hpfri_parent, "hp", n, typeof(UISprite));
		// Both name lists share one parent, which gets 20 "name" and 20 "name_fri" rows, 40 in
		// all.
		Rows(ui.ai_name_parent, "name", n, typeof(UILabel)); Rows(ui.ai_name_parent, "name_fri", n, typeof(UILabel));
		// The holes start inactive.
		foreach (Transform h in Rows(ui.holeparent, "hole", n, typeof(UIhole))) h.gameObject.SetActive(false);
		// Each lock frame gets a single "red" child that carries its tween.
		foreach (Transform f in Rows(ui.lockframe_parent, "bodyframe", n, typeof(UISprite))) Rows(f, "red", 1, typeof(UISprite), typeof(UIPlayTween));
		// Six marker kinds of 20 rows each make 120 minimap rows with no components.
		foreach (string k in new[] { "planeflag", "shipflag", "building", "planeflag_fri", "shipflag_fri", "building_fri" }) Rows(map.minimapObj, k, n);
		// The centre message fades in and out; the low-height mark blinks.
		ui.hitinfo_anim = Fade(ui.hitinfo_label, 0f, 1f);
		// Starts fully shown and ping-pongs between 1 and 0, so it blinks once played.
		ui.heightanima = Fade(ui.heightsp, 1f, 0f);
		ui.heightanima.style = UITweener.Style.PingPong;
	}

	static List<Transform> Rows(Transform parent, string name, int n, params Type[] components)
	{
		var l = new List<Transform>();
		// Setting the parent puts each row last, so the returned list matches the sibling order
		// under parent.
		for (int i = 0; i < n; i++) { Transform t = Filler.Root(name, components).transform; t.parent = parent; l.Add(t); }
		return l;
	}
}
