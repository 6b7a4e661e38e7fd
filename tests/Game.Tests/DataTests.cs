/*
 * Checks the game's data reading and its in-scene layout editors. One test loads the game scene
 * and then the menu scene, and checks three things: each table's row count, that ids pointing into
 * other tables stay inside those tables, and that positions were filled in. Another writes a small
 * text file and runs readstep on it to pin down how rows and cells are split. The rest build named
 * GameObjects under an editor component, set isrunflag, send one Update and read back what the
 * editor wrote into the DataController made by Data().
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class DataTests
{
	/// <summary>
	/// Fails only on errors whose stack trace has a frame starting with edit or Edit, read,
	/// ReadTXT, DataController or MenuDataController, so errors thrown elsewhere in the scene do
	/// not fail these tests; a null trace is matched as empty and never fails.
	/// </summary>
	static void NoDataErrors()
	{
		Assert.DoesNotContain(Engine.Errors, e => Regex.IsMatch(e.StackTrace ?? "", @"at ([Ee]dit|read|ReadTXT|DataController|MenuDataController)"));
	}

	/// <summary>
	/// Each id must be a valid index into a table of n rows, 0 to n-1; an empty sequence passes.
	/// </summary>
	static void In(int n, IEnumerable<int> ids) { Assert.All(ids, i => Assert.InRange(i, 0, n - 1)); }

	[Fact]
	public void ShippedTablesReadIntoTheCountsTheGameIndexesWithJoinsApplied()
	{
		GlobalInf.gamemode = TASKMODE.level; GlobalInf.CurrentLevel = 0;
		World.Start(2);
		NoDataErrors();
		DataController d = World.Find<DataController>();
		// These counts are the bounds the In checks below use: 21 steps, 19 NPCs, 13 attributes,
		// 15 star rows.
		Assert.Equal(new[] { 48, 21, 19, 13, 15, 10 }, new[] { d.DataLevel.Count, d.DataStep.Count, d.DataNPC.Count, d.DataAttribute.Count, d.DataLevelstar.Count, d.piecedata.Count });
		// Level 0's step ids stay in file order, not sorted.
		Assert.Equal(new[] { 0, 2, 1 }, d.DataLevel[0].gamestepid);
		Assert.All(d.DataLevel, l => { In(21, l.gamestepid); In(15, l.starid); Assert.Equal(Editor.Start, l.start_pr.pos); Assert.InRange(l.island, 0, 2); });
		Assert.All(d.DataStep, s =>
		{
			// Group ids must index the 19 NPC rows, and each group needs at least num recorded
			// points to place num units.
			Assert.All(s.enemy_id_num.Concat(s.fri_id_num), g => { Assert.InRange(g.ID, 0, 18); Assert.True(g.pos_rot.Count >= g.num); });
			// A zero vector counts as no destination, which step types 2 and 3 may not have.
			if (s.steptype == 2 || s.steptype == 3) Assert.NotEqual(Vector3.zero, s.despos);
		});
		In(13, d.DataNPC.Select(n => n.attribute_id));
		Assert.True(d.AIStartPos.Count >= 9);
		// Nine buildings per side on land and at sea, and three ships per side.
		Assert.Equal(new[] { 9, 9, 9, 9, 3, 3 }, new[] { d.DataBuild_AI, d.DataBuild_Fri, d.DataBuild_AI_sea, d.DataBuild_Fri_sea, d.sea_ship_AI, d.sea_ship_Fri }.Select(l => l.Count));
		Assert.All(new[] { d.tdmdata.Count, d.dtbdata.Count, d.ffadata.Count, d.surdata.Count }, n => Assert.Equal(3, n));
		// Every plane, building and ship attribute id of the challenge rows indexes the 13
		// attribute rows.
		In(13, d.tdmdata.Select(t => t.planeatt).Concat(d.ffadata.Select(t => t.planeatt)).Concat(d.dtbdata.SelectMany(t => t.buildatt.Concat(t.shipatt).Append(t.planeatt))));
		// One enemy attribute per wave, twenty waves; -1 entries are left out of the range check.
		Assert.All(d.surdata, s => { Assert.Equal(20, s.enemyatt.Count); In(13, s.enemyatt.Where(a => a != -1)); });
		// The survival row's challdata money and diamond are the first entries of its moneylist
		// and gemlist.
		Assert.All(d.surdata, s => Assert.Equal(new[] { s.moneylist[0], s.gemlist[0] }, new[] { s.challdata.money, s.challdata.diamond }));
		Assert.All(d.tdmdata.Select(t => t.gcinfo).Concat(d.dtbdata.Select(t => t.gcinfo)).Concat(d.ffadata.Select(t => t.gcinfo)).Concat(d.surdata.Select(t => t.gcinfo)),
			g => Assert.Equal(Editor.Start, g.start_pr.pos));

		// The menu scene reads its own copies; the counts are listed in field order.
		World.Start(0);
		NoDataErrors();
		MenuDataController m = World.Find<MenuDataController>();
		Assert.Equal(new[] { 48, 8, 15, 10, 8, 10, 8, 8, 2, 10, 18, 7, 13, 7, 7, 8, 3, 3, 3, 3 }, new[] { m.levelinfo.Count, m.levellockinfo.Count, m.starinfo.Count,
			m.PlaneData.Count, m.ArmourData.Count, m.MachineGunData.Count, m.longmissileData.Count, m.MultipleData.Count, m.YoudaodanData.Count, m.piecedata.Count,
			m.AchiData.Count, m.DayData.Count, m.Box_data.Count, m.firstbonusdata.Count, m.bonusdata.Count, m.levelboxdata.Count,
			m.tdmdata.Count, m.dtbdata.Count, m.ffadata.Count, m.surdata.Count });
		Assert.All(m.levelinfo, l => In(15, l.starid));
	}

	[Fact]
	public void ReadTxtSkipsHeaderAndLastLineSplitsOnCrAndReadsEmptyCells()
	{
		Engine.Reset();
		// The file goes where readstep finds it by gamestepname, under Resources/TXT beside the
		// test binaries; finally deletes it even when an assertion fails.
		string dir = Path.Combine(AppContext.BaseDirectory, "Resources", "TXT"), file = Path.Combine(dir, "w6test.txt");
		// Ten commas, ten empty cells, pad row 205 out so that its last cell, 9, lands in the
		// timelimit column.
		string empty = string.Concat(Enumerable.Repeat(",", 10));
		GameObject go = new GameObject("DataController");
		readData r = go.AddComponent<readData>();
		r.alldata = go.AddComponent<DataController>();
		r.alldata.DataStep = new List<GameStep>();
		r.gamestepname = "w6test";
		try
		{
			// The header row and the empty piece after the final line break are not read as data,
			// leaving two rows.
			File.WriteAllText(file, "ID,hitinfo,type\r\n205,,1,,,301,2,,3" + empty + empty + ",9\r\n206,Go,3,,,,,,," + empty + empty + "\r\n");
			r.readstep();
			Assert.Equal(2, r.alldata.DataStep.Count);
			GameStep a = r.alldata.DataStep[0], b = r.alldata.DataStep[1];
			Assert.Equal(new[] { 205, 206 }, new[] { a.ID, b.ID });
			// An empty text cell reads back as a single space.
			Assert.Equal(" ", a.hitinfo);
			Assert.Equal("Go", b.hitinfo);
			Assert.Equal(new[] { 301 }, a.enemy_id_num.Select(g => g.ID));
			Assert.Equal(2, a.enemy_id_num[0].num);
			// Empty group cells give empty lists, not a group with id 0.
			Assert.Empty(a.fri_id_num);
			Assert.Empty(b.enemy_id_num);
			Assert.Equal(9f, a.timelimit);
			// An empty timelimit cell reads as -1.
			Assert.Equal(-1f, b.timelimit);

			// With only \n breaks, a split on \r gives one line, which is both header and last
			// line, so no rows are read; the two rows from the first read are gone too.
			File.WriteAllText(file, "ID\n205,,1\n206,,1\n");
			r.readstep();
			Assert.Empty(r.alldata.DataStep);
		}
		finally { File.Delete(file); }
	}

	/// <summary>
	/// Two levels, with level 0 holding jidi1id 2. Two steps, 205 and 206. Step 206 has an enemy
	/// group (ID 3, num 2, one zero point) and a friend group (ID 4, num 1, no points). There is
	/// one AI start point, the building lists are empty, and there are two TDM rows and one DTB
	/// row. The editor tests check what gets overwritten and what is kept.
	/// </summary>
	static DataController Data()
	{
		Engine.Reset();
		DataController d = new GameObject("DataController").AddComponent<DataController>();
		d.DataLevel = new List<GameLevel> { new GameLevel { start_pr = new PosRot(), jidi1id = 2 }, new GameLevel { start_pr = new PosRot() } };
		d.DataStep = new List<GameStep> { new GameStep { ID = 205 }, new GameStep { ID = 206 } };
		d.DataStep[1].enemy_id_num.Add(new NPC_ID_num { ID = 3, num = 2, pos_rot = { new PosRot() } });
		d.DataStep[1].fri_id_num.Add(new NPC_ID_num { ID = 4, num = 1 });
		d.AIStartPos = new List<PosRot> { new PosRot() };
		d.DataBuild_AI = new List<NPC_ID_num>(); d.DataBuild_Fri = new List<NPC_ID_num>(); d.DataBuild_AI_sea = new List<NPC_ID_num>();
		d.DataBuild_Fri_sea = new List<NPC_ID_num>(); d.sea_ship_AI = new List<NPC_ID_num>(); d.sea_ship_Fri = new List<NPC_ID_num>();
		d.tdmdata = new List<TDMData> { new TDMData(), new TDMData() };
		d.dtbdata = new List<DTBData> { new DTBData() };
		return d;
	}

	/// <summary>
	/// Fixing y at 1 and z at 2 lets the tests compare whole positions while varying only x and
	/// yaw.
	/// </summary>
	static Transform Obj(string name, Transform parent, float x = 0, float yaw = 0)
	{
		Transform t = new GameObject(name).transform;
		t.parent = parent;
		t.position = new Vector3(x, 1, 2);
		t.eulerAngles = new Vector3(0, yaw, 0);
		return t;
	}

	/// <summary>
	/// Only the root and its direct children get Update, since iterating a Transform yields its
	/// immediate children; deeper markers are read by their parent's editor.
	/// </summary>
	static void Tick(Transform root)
	{
		root.gameObject.SendMessage("Update");
		foreach (Transform t in root) t.gameObject.SendMessage("Update");
	}

	[Fact]
	public void EditLevelRecordsStartCentreBasesAndIsland()
	{
		DataController d = Data();
		Transform root = Obj("levels", null);
		EditAllLevel all = root.gameObject.AddComponent<EditAllLevel>();
		all.alllevel = new List<editlevel>();
		Transform lv = Obj("x", root);
		lv.gameObject.AddComponent<editlevel>().level = 1;
		// From these markers, level 1 gets start (5,1,2) at yaw 90, centre (7,1,2), and jidi1id,
		// jidi2id and island of 3, 1 and 1; tree is an extra child.
		Obj("00_player", lv, 5, 90); Obj("center", lv, 7); Obj("AI_JD_2", lv); Obj("Fri_JD_2", lv); Obj("qundao_single", lv); Obj("tree", lv);
		// Level 0's object has only a centre, so its base and island fields end at -1, replacing
		// the jidi1id 2 it held before.
		Obj("center", Obj("y", root)).parent.gameObject.AddComponent<editlevel>().level = 0;
		all.isrunflag = true;
		Tick(root);
		Assert.Empty(Engine.Errors);
		GameLevel l = d.DataLevel[1];
		// The editor renames its object after its level number.
		Assert.Equal("level1", lv.name);
		Assert.Equal(new Vector3(5, 1, 2), l.start_pr.pos);
		Assert.Equal(90f, l.start_pr.rot.y, 3);
		Assert.Equal(new Vector3(7, 1, 2), l.center);
		Assert.Equal(new[] { 3, 1, 1 }, new[] { l.jidi1id, l.jidi2id, l.island });
		Assert.Equal(new[] { -1, -1, -1 }, new[] { d.DataLevel[0].jidi1id, d.DataLevel[0].jidi2id, d.DataLevel[0].island });
	}

	[Fact]
	public void EditStepPosRecordsDestinationAndGroupPoints()
	{
		DataController d = Data();
		Transform root = Obj("steps", null);
		EditAllStep all = root.gameObject.AddComponent<EditAllStep>();
		all.allsteps = new List<editsteppos>();
		Transform st = Obj("x", root);
		// stepid is matched against GameStep.ID, so 206 edits DataStep[1].
		st.gameObject.AddComponent<editsteppos>().stepid = 206;
		// The first child of despos, at x 9, is the destination.
		Obj("p", Obj("despos", st), 9);
		Transform e1 = Obj("enemy1", st), f1 = Obj("fri1", st);
		Obj("a", e1, 1); Obj("b", e1, 2, 45); Obj("c", f1, 3); Obj("d", Obj("enemy2", st), 4);
		all.isrunflag = true;
		Tick(root);
		Assert.Empty(Engine.Errors);
		GameStep s = d.DataStep[1];
		Assert.Equal("step206", st.name);
		Assert.Equal(new Vector3(9, 1, 2), s.despos);
		Assert.Equal(new[] { 1f, 2f }, s.enemy_id_num[0].pos_rot.Select(p => p.pos.x));
		Assert.Equal(45f, s.enemy_id_num[0].pos_rot[1].rot.y, 3);
		// enemy2 adds no second group. The one enemy group from Data() now holds exactly the
		// points at x 1 and 2, so its old zero point was replaced, not appended to.
		Assert.Single(s.enemy_id_num);
		Assert.Equal(3f, s.fri_id_num[0].pos_rot.Single().pos.x);
		// Step 205 has no editor and keeps a zero destination.
		Assert.Equal(Vector3.zero, d.DataStep[0].despos);
	}

	[Fact]
	public void EditBuildRecordsRootsByIndexSkippingEmptyOnesAndStartPoints()
	{
		DataController d = Data();
		foreach (bool sea in new[] { false, true })
		{
			Editbuild b = Obj("build", null).gameObject.AddComponent<Editbuild>();
			b.issea = sea;
			List<Transform> roots = new List<Transform> { Obj("r0", b.transform), Obj("r1", b.transform), Obj("r2", b.transform) };
			Obj("a", roots[0], 1); Obj("b", roots[0], 2); Obj("c", roots[2], 3);
			// All four root lists share the same three roots, so every output list below must come
			// out the same.
			b.roots = b.roots_fri = b.roots_ship = b.roots_ship_fri = roots;
			b.root_start = Obj("start", b.transform);
			Obj("s0", b.root_start, 4); Obj("s1", b.root_start, 5, 30);
			b.isrunflag = true;
			b.gameObject.SendMessage("Update");
			if (!sea) { b.readinfo(); b.readinfo_fri(); }
		}
		Assert.Empty(Engine.Errors);
		// Start points are read in child order and replace the single point from Data(); two
		// passes still leave only two.
		Assert.Equal(new[] { 4f, 5f }, d.AIStartPos.Select(p => p.pos.x));
		Assert.Equal(30f, d.AIStartPos[1].rot.y, 3);
		Assert.All(new[] { d.DataBuild_AI, d.DataBuild_Fri, d.DataBuild_AI_sea, d.DataBuild_Fri_sea, d.sea_ship_AI, d.sea_ship_Fri }, l =>
		{
			// A root's index becomes the ID and its child count becomes num. r1 has no children
			// and is skipped, giving IDs 0 and 2 with 2 and 1 points.
			Assert.Equal(new[] { 0, 2 }, l.Select(n => n.ID));
			Assert.Equal(new[] { 2, 1 }, l.Select(n => n.num));
			Assert.Equal(new[] { 1f, 2f, 3f }, l.SelectMany(n => n.pos_rot).Select(p => p.pos.x));
		});
	}

	[Fact]
	public void EditChaModeRecordsTheLayoutIntoItsModeAndType()
	{
		DataController d = Data();
		Transform root = Obj("cha", null);
		EditAllcha all = root.gameObject.AddComponent<EditAllcha>();
		Transform tdm = Obj("m0", root), dtb = Obj("m1", root);
		all.allchamode = new[] { tdm.gameObject.AddComponent<EditChaMode>(), dtb.gameObject.AddComponent<EditChaMode>() };
		// challmode 0 with modetype 1 writes tdmdata[1]; challmode 2 with modetype left at 0
		// writes dtbdata[0].
		all.allchamode[0].challmode = 0; all.allchamode[0].modetype = 1; all.allchamode[1].challmode = 2;
		Obj("00_player", tdm, 5, 90); Obj("center", tdm, 7); Obj("AI_JD_4", tdm); Obj("Fri_JD_1", tdm); Obj("island_double", tdm);
		Obj("center", dtb, 8);
		all.isrunflag = true;
		Tick(root);
		Assert.Empty(Engine.Errors);
		GameChaInfo g = d.tdmdata[1].gcinfo, h = d.dtbdata[0].gcinfo;
		Assert.Equal(new Vector3(5, 1, 2), g.start_pr.pos);
		Assert.Equal(90f, g.start_pr.rot.y, 3);
		Assert.Equal(new Vector3(7, 1, 2), g.center);
		// AI_JD_4, Fri_JD_1 and island_double give 2, 5 and 2 here.
		Assert.Equal(new[] { 2, 5, 2 }, new[] { g.jidi1id, g.jidi2id, g.island });
		Assert.Equal(new Vector3(8, 1, 2), h.center);
		Assert.Equal(new[] { -1, -1, -1 }, new[] { h.jidi1id, h.jidi2id, h.island });
		// Row 0 had no editor, so its start_pr is still the null it was made with.
		Assert.Null(d.tdmdata[0].gcinfo.start_pr);
	}
}
