/*
 * Drives the game's data readers and layout tools from code. ReadMenuData and ReadGameData give
 * each reader its table names, call every read method, and then call the controller's join methods
 * after all reads. Layouts builds trees of named marker objects for each level, step, building set
 * and challenge mode. It adds the matching edit component with isrunflag set, has Run call Update
 * on the tree, and then destroys the tree.
 */
using System;
using UnityEngine;

// What the Unity editor put into DataController and MenuDataController: the game's own readers run on the
// TXT tables, then the joins, then the editor tools on placeholder layouts spread around the battle centre.
public static class Editor
{
	/// <summary>
	/// Indexed by a base id from level or challenge data; an id outside 0–5 adds no base object.
	/// </summary>
	static readonly string[] bases = { "AI_JD_1", "AI_JD_2", "Fri_JD_1", "Fri_JD_2", "AI_JD_3", "AI_JD_4" };
	/// <summary>
	/// Chosen by layout index modulo 3, so layout 4 gets qundao_single.
	/// </summary>
	static readonly string[] islands = { "bigisland_single", "qundao_single", "island_double" };
	/// <summary>
	/// Player start shared by every layout, at Z -1000 from the centre.
	/// </summary>
	public static readonly Vector3 Start = new Vector3(0, 0, -1000);

	public static void ReadMenuData(readMenuData r)
	{
		r.menudata = r.GetComponent<MenuDataController>();
		r.levelname = "level"; r.levelflagname = "levelflag"; r.levelboxname = "levelbox"; r.starname = "star";
		r.dtbname = "dtb"; r.tdmname = "tdm"; r.ffaname = "ffa"; r.surname = "sur"; r.planename = "plane";
		r.armourname = "armour"; r.gunname = "gun"; r.longname = "long"; r.multiplename = "multiple"; r.missname = "miss";
		r.piecename = "piece"; r.achievementname = "achievement"; r.dailyname = "daily"; r.boxname = "box"; r.dailybonusname = "dailybonus";
		r.readlevel(); r.readlevel_flag(); r.readlevel_box(); r.readlevelstar(); r.readDTB(); r.readTDM(); r.readFFA(); r.readSur();
		r.readplane(); r.readarmour(); r.readgun(); r.readlong(); r.readmultiple(); r.readmiss(); r.readpiece();
		r.readachievement(); r.readdaily(); r.readbox(); r.readdailybonus();
		r.menudata.list_join();
	}

	public static void ReadGameData(readData r)
	{
		DataController d = r.alldata = r.GetComponent<DataController>();
		r.gamelevelname = "level"; r.gamestepname = "step"; r.npcname = "npc"; r.attributename = "attribute"; r.starname = "star";
		r.dtbname = "dtb"; r.tdmname = "tdm"; r.ffaname = "ffa"; r.surname = "sur"; r.piecename = "piece";
		r.readpiece(); r.readlevel(); r.readstep(); r.readattribute(); r.readNPC(); r.readstar();
		r.readDTB(); r.readTDM(); r.readFFA(); r.readSur();
		d.join_level_step(); d.join_level_star(); d.list_join(); d.join_npc_att(); d.join_challenge_att();
	}

	// The editor tools, on the live DataController (they find it by name); empty lists and PosRot as Unity's serializer holds them.
	public static void Layouts(DataController d)
	{
		GameObject levels = Obj("levels", null, Vector3.zero);
		EditAllLevel all = levels.AddComponent<EditAllLevel>();
		all.alllevel = new System.Collections.Generic.List<editlevel>();
		for (int i = 0; i < d.DataLevel.Count; i++)
		{
			editlevel e = Obj("level", levels.transform, Vector3.zero).AddComponent<editlevel>();
			e.level = i;
			// Each level's start record is replaced by a fresh PosRot before its layout is run.
			d.DataLevel[i].start_pr = new PosRot();
			// Friendly base from jidi1id at Z -600, enemy base from jidi2id at Z +600.
			Site(e.transform, d.DataLevel[i].jidi1id, d.DataLevel[i].jidi2id, i);
		}
		// Set before Run, since Run gives the tool its only Update call before the tree is
		// destroyed.
		all.isrunflag = true;
		Run(levels);

		GameObject steps = Obj("steps", null, Vector3.zero);
		EditAllStep allstep = steps.AddComponent<EditAllStep>();
		allstep.allsteps = new System.Collections.Generic.List<editsteppos>();
		foreach (GameStep s in d.DataStep)
		{
			editsteppos e = Obj("step", steps.transform, Vector3.zero).AddComponent<editsteppos>();
			e.stepid = s.ID;
			// One destination point at radius 1500. Enemy groups sit at radius 800 from angles 0°,
			// 40°, 80°…; friendly groups sit at radius 600 from group 3, which is 120°.
			Points(Obj("despos", e.transform, Vector3.zero).transform, 1, 1500, 0);
			for (int k = 0; k < s.enemy_id_num.Count; k++) Points(Obj("enemy" + (k + 1), e.transform, Vector3.zero).transform, s.enemy_id_num[k].num, 800, k);
			for (int k = 0; k < s.fri_id_num.Count; k++) Points(Obj("fri" + (k + 1), e.transform, Vector3.zero).transform, s.fri_id_num[k].num, 600, k + 3);
		}
		allstep.isrunflag = true;
		Run(steps);

		// Runs the building tool twice, sea first and then land; readinfo and readinfo_fri are
		// called only after the land pass.
		foreach (bool sea in new[] { true, false })
		{
			Editbuild b = Obj("build", null, Vector3.zero).AddComponent<Editbuild>();
			b.issea = sea;
			// Nine building roots and three ship roots per side, each holding one point, with root
			// i at 40·i degrees.
			b.roots = Roots(b.transform, "roots", buildings, 1200); b.roots_fri = Roots(b.transform, "roots_fri", buildings, 900);
			b.roots_ship = Roots(b.transform, "roots_ship", 3, 1000); b.roots_ship_fri = Roots(b.transform, "roots_ship_fri", 3, 700);
			b.root_start = Obj("root_start", b.transform, Vector3.zero).transform;
			// Ten start points at radius 700, spaced 15° apart from 0°.
			Points(b.root_start, 10, 700, 0);
			b.isrunflag = true;
			Run(b.gameObject);
			if (!sea) { b.readinfo(); b.readinfo_fri(); }
		}

		GameObject cha = Obj("challenges", null, Vector3.zero);
		EditAllcha allcha = cha.AddComponent<EditAllcha>();
		allcha.allchamode = new EditChaMode[12];
		for (int i = 0; i < 12; i++)
		{
			EditChaMode m = allcha.allchamode[i] = Obj("mode", cha.transform, Vector3.zero).AddComponent<EditChaMode>();
			// With i = 7, challmode is 2 and modetype is 1.
			m.challmode = i / 3; m.modetype = i % 3;
			// Every challenge layout puts base 2 on the friendly side and base 0 on the enemy
			// side, with island i mod 3.
			Site(m.transform, 2, 0, i);
		}
		allcha.isrunflag = true;
		Run(cha);
	}

	const int buildings = 9;

	// Runs an editor tool's Update on the object and its children, as ticking isrunflag in the editor did, then removes the layout.
	static void Run(GameObject root)
	{
		// SendMessage reaches every component on an object. Only the root and its direct children
		// get Update, not deeper descendants.
		root.SendMessage("Update");
		foreach (Transform t in root.transform) t.gameObject.SendMessage("Update");
		// Destroy takes effect at the end of the frame, so the tree still exists for the rest of
		// the calling code.
		UnityEngine.Object.Destroy(root);
	}

	static GameObject Obj(string name, Transform parent, Vector3 pos)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		// Set after parenting, so pos is a world position whatever the parent.
		go.transform.position = pos;
		return go;
	}

	// A level or challenge layout: the player's start, the centre, the bases, the island.
	static void Site(Transform t, int fri, int ai, int island)
	{
		Obj("00_player", t, Start);
		Obj("center", t, Vector3.zero);
		if (fri >= 0 && fri < bases.Length) Obj(bases[fri], t, new Vector3(0, 0, -600));
		if (ai >= 0 && ai < bases.Length) Obj(bases[ai], t, new Vector3(0, 0, 600));
		Obj(islands[island % islands.Length], t, Vector3.zero);
	}

	static System.Collections.Generic.List<Transform> Roots(Transform parent, string name, int n, float radius)
	{
		var l = new System.Collections.Generic.List<Transform>();
		// Each root's name ends in its index, as in roots_ship2.
		for (int i = 0; i < n; i++) { Transform r = Obj(name + i, parent, Vector3.zero).transform; Points(r, 1, radius, i); l.Add(r); }
		return l;
	}

	// n points on a circle of the radius around the centre, at 200 m, the group's own angle first.
	static void Points(Transform parent, int n, float radius, int group)
	{
		for (int i = 0; i < n; i++)
		{
			// Group g starts at 40·g degrees and each point adds 15°. Group 1, point 2 sits at
			// 70°: x ≈ 940 and z ≈ 342 at radius 1000.
			float a = (group * 40 + i * 15) * Mathf.Deg2Rad;
			Obj("p" + i, parent, new Vector3(Mathf.Sin(a) * radius, 200, Mathf.Cos(a) * radius));
		}
	}
}
