using System;
using System.Collections.Generic;
using UnityEngine;

// The three scenes as Unity loads them (0 menu, 1 loading, 2 game), and the prefabs Resources.Load asks for.
public static class Scenes
{
	static readonly string[] planes = { "F22", "F2000" };
	static readonly string[] ships = { "smallship", "bigship", "mujian" };
	static readonly string[] buildings = { "hgtw", "bunker", "zhihuibu", "Xinhaota", "LeiDa", "fangzi1", "fangzi2", "seabuild1", "seabuild2" };

	public static void Register()
	{
		Filler.Skip.UnionWith(new[] { "MenuUIController.jikuobj", "MenuUIController.jikucam", "MenuUIController.battleui", "MenuUIController.levelui",
			"TasksController.CurTask" });
		// The status bar is up from the menu's start; its Start is the plugin's first call.
		Filler.Shown.Add("UplineUI");
		foreach (string f in new[] { "TasksController.TaskIDList", "TasksController.TaskIsSuccess", "TasksController.StarList" }) Filler.ArrayLengths[f] = 3;
		Engine.RegisterScene(0, Menu);
		Engine.RegisterScene(1, Loading);
		Engine.RegisterScene(2, Game);
		Prefab("obj/garage", typeof(JikuCamera));
		Prefab("UI/menuui/garageUI", typeof(GarageUI));
		Prefab("UI/menuui/BattleUI", typeof(BattleUI));
		Prefab("UI/menuui/LevelUI", typeof(LevelUI));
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
		foreach (string s in ships) { Prefab("Ships/" + s + "_AI", typeof(ShipController)); Prefab("Ships/" + s + "_Fri", typeof(Fri_ship)); }
		foreach (string b in buildings) { Prefab("Building/" + b + "_AI", typeof(BuildingAIController)); Prefab("Building/" + b + "_Fri", typeof(Fri_building)); }
	}

	static void Prefab(string path, params Type[] components)
	{
		GameObject go = Filler.Root(path.Substring(path.LastIndexOf('/') + 1), components);
		Filler.Fill(go);
		go.SetActive(true);
		Engine.RegisterPrefab(path, go);
	}

	static GameObject Camera()
	{
		GameObject cam = Filler.Root("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		return cam;
	}

	// The editor's work (data read and joined) is in the scene before anything in it wakes.
	static void Load(Action editor, params GameObject[] roots)
	{
		Filler.Fill(roots);
		if (editor != null) editor();
		foreach (GameObject r in roots) Engine.Activate(r);
	}

	public static void Menu()
	{
		GameObject data = Filler.Root("MenuDataController", typeof(MenuDataController), typeof(readMenuData));
		Load(() => Editor.ReadMenuData(data.GetComponent<readMenuData>()), Filler.Root("MenuUIController", typeof(MenuUIController)), Filler.Root("MenuBackController", typeof(MenuBackController)),
			Filler.Root("MenuPlayerprefs", typeof(MenuPlayerprefs)), data, Camera());
	}

	public static void Loading()
	{
		Load(null, Filler.Root("MidLoading", typeof(MidLoading)), Camera());
	}

	public static void Game()
	{
		GameObject data = Filler.Root("DataController", typeof(DataController), typeof(readData));
		GameObject ui = Filler.Root("UIController", typeof(UIController)), map = Filler.Root("minimapcontroller", typeof(minimapcontroller));
		Load(() => { Editor.ReadGameData(data.GetComponent<readData>()); Hud(ui.GetComponent<UIController>(), map.GetComponent<minimapcontroller>()); },
			data, Filler.Root("GameUIController", typeof(GameUIController)), Filler.Root("TasksController", typeof(TasksController)),
			Filler.Root("GamePlayerprefs", typeof(GamePlayerprefs)), ui,
			Filler.Root("AIPool", typeof(AIPool)), Filler.Root("FriendPool", typeof(FriendPool)),
			Filler.Root("bulletpool", typeof(bulletpool)), Filler.Root("missilepool", typeof(missilepool)),
			Filler.Root("NPCmissilepool", typeof(NPCmissilepool)), Filler.Root("NPCbulletpool", typeof(NPCbulletpool)),
			map, Filler.Root("gamebackctl", typeof(gamebackctl)),
			Filler.Root("EffectPool", typeof(EffectPool)), Filler.Root("plane_smothfollow", typeof(plane_smothfollow), typeof(PlaneMoveController)), Camera());
		Editor.Layouts(data.GetComponent<DataController>());
	}

	// The HUD's rows that init_list and findlist_init collect by child: one per AI / friend slot (TypeIndex, minimapindex).
	static void Hud(UIController ui, minimapcontroller map)
	{
		const int n = 20;
		Rows(ui.dirflag_parent, "dirflag", n, typeof(UISprite)); Rows(ui.dirflagfri_parent, "dirflag", n, typeof(UISprite));
		Rows(ui.hp_parent, "hp", n, typeof(UISprite)); Rows(ui.hpfri_parent, "hp", n, typeof(UISprite));
		Rows(ui.ai_name_parent, "name", n, typeof(UILabel)); Rows(ui.ai_name_parent, "name_fri", n, typeof(UILabel));
		foreach (Transform h in Rows(ui.holeparent, "hole", n, typeof(UIhole))) h.gameObject.SetActive(false);
		foreach (Transform f in Rows(ui.lockframe_parent, "bodyframe", n, typeof(UISprite))) Rows(f, "red", 1, typeof(UISprite), typeof(UIPlayTween));
		foreach (string k in new[] { "planeflag", "shipflag", "building", "planeflag_fri", "shipflag_fri", "building_fri" }) Rows(map.minimapObj, k, n);
	}

	static List<Transform> Rows(Transform parent, string name, int n, params Type[] components)
	{
		var l = new List<Transform>();
		for (int i = 0; i < n; i++) { Transform t = Filler.Root(name, components).transform; t.parent = parent; l.Add(t); }
		return l;
	}
}
