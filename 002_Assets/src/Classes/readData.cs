/*
 * Fills DataController lists from CSV tables, one method per table. Each method calls the
 * inherited InitArray, clears its target list, then maps cell columns of each data row into a new
 * record. The loops start at row 1 and stop before GetXlength()-1, so row 0 and the last split
 * piece are never read. Empty int cells arrive as -1, which readstep treats as an end marker.
 * readDTB and readSur build one record from a fixed block of 9 or 20 rows.
 */
using UnityEngine;
[ExecuteInEditMode]
public class readData : ReadTXT {
	public bool readflag;
	public string gamelevelname;
	public string gamestepname;
	public string npcname;
	public string attributename;
	public string starname;
	public string dtbname;
	public string tdmname;
	public string ffaname;
	public string surname;
	public string piecename;
	GameLevel templevel;
	GameStep tempstep;
	Attribute tempatt;
	NPC_ID_num id_num;
	public DataController alldata;
	PieceData temppiece;
	weapon_att tempwea;
	heal_att tempheal;
	NpcData tempnpc;
	LevelStar tempstar;
	DTBData tempdtb;
	DropItem temp_drop;
	TDMData temptdm;
	FFAData tempffa;
	SurData tempsur;
	// Update is called once per frame
	void Update () {
		// Update only resets readflag and loads no table.
		if(readflag){
			readflag=false;
		}
	}

	public void readpiece(){
		InitArray(piecename);
		alldata.piecedata.Clear();
		// Example: text split into 5 rows gives i = 1, 2, 3, so rows 0 and 4 are skipped.
		for (int i = 1; i < GetXlength()-1; i++) {
			temppiece = new PieceData();
			temppiece.id=GetInt (i, 0);
			temppiece.type=GetInt(i,1);
			temppiece.templateid=GetInt(i,2);
			temppiece.description=GetStr(i,3);
			alldata.piecedata.Add(temppiece);
		}
	}
	public void readlevel(){
		InitArray (gamelevelname);
		alldata.DataLevel.Clear ();
		for (int i = 1; i < GetXlength()-1; i++) {
			templevel=new GameLevel();
			templevel.jidi1id=GetInt(i,2);
			templevel.jidi2id=GetInt(i,3);
			// Columns 4-6 give three step ids and columns 7-9 give three star ids; columns 0 and 1
			// are not read.
			templevel.gamestepid.Add(GetInt(i,4));
			templevel.gamestepid.Add(GetInt(i,5));
			templevel.gamestepid.Add(GetInt(i,6));
			templevel.starid.Add(GetInt(i,7));
			templevel.starid.Add(GetInt(i,8));
			templevel.starid.Add(GetInt(i,9));
			templevel.success_exp=GetInt(i,10);
			templevel.success_gold=GetInt(i,11);
			templevel.energy=GetInt(i,12);
			// Two drops come from column pairs 13/14 and 15/16, and each gets its own DropItem
			// object.
			DropItem tempdrop = new DropItem();
			tempdrop.dropid=GetInt(i,13);
			tempdrop.gailv = GetInt(i,14);
			templevel.dropitem.Add(tempdrop);
			tempdrop=null;
			tempdrop = new DropItem();
			tempdrop.dropid=GetInt(i,15);
			tempdrop.gailv=GetInt(i,16);
			templevel.dropitem.Add(tempdrop);
			alldata.DataLevel.Add(templevel);
		}
	}
	public void readstep(){
		InitArray (gamestepname);
		alldata.DataStep.Clear ();
		for (int i = 1; i < GetXlength()-1; i++) {
			tempstep=new GameStep();
			tempstep.ID=GetInt(i,0);
			tempstep.hitinfo=GetStr(i,1);
			tempstep.steptype=GetInt(i,2);
			tempstep.enemy_id_num.Clear();
			// Up to six enemy (ID, count) pairs sit in columns 5-16, with pair j at 5+2j and 6+2j.
			// An empty ID cell (-1) ends the list early. Example: j = 2 reads columns 9 and 10.
			for(int j = 0;j<6;j++){
				if(GetInt(i,5+j*2)==-1)
					break;
				id_num = new NPC_ID_num();
				id_num.ID=GetInt(i,5+j*2);
				id_num.num=GetInt(i,6+j*2);
				tempstep.enemy_id_num.Add(id_num);
			}
			tempstep.fri_id_num.Clear();
			// Friendly pairs follow the same rule in columns 17-28, with pair j at 17+2j and
			// 18+2j.
			for(int j = 0;j<6;j++){
				if(GetInt(i,17+j*2)==-1)
					break;
				id_num = new NPC_ID_num();
				id_num.ID=GetInt(i,17+j*2);
				id_num.num=GetInt(i,18+j*2);
				tempstep.fri_id_num.Add(id_num);
			}
			tempstep.timelimit=GetFloat(i,29);
			alldata.DataStep.Add(tempstep);
		}
	}
	public void readattribute(){
		InitArray (attributename);
		alldata.DataAttribute.Clear ();
		for (int i = 1; i < GetXlength()-1; i++) {
			tempatt=new Attribute();
			tempatt.ID=GetInt(i,0);
			tempatt.maxspeed=GetInt(i,3);
			tempwea=new weapon_att();
			tempwea.machgun=GetInt(i,4);
			tempwea.machgun_pen=GetInt(i,5);
			tempwea.missile=GetInt(i,6);
			tempwea.missile_pen=GetInt(i,7);
			// Only the value 1 sets havemiss, so any other value, including an empty cell (-1),
			// gives false.
			if(GetInt(i,8)==1){
				tempwea.havemiss=true;
			}else{
				tempwea.havemiss=false;
			}
			tempatt.curweapon=tempwea;
			tempheal=new heal_att();
			// Health values come from columns 1 and 2, ahead of the speed and weapon columns.
			tempheal.maxhp=GetInt(i,1);
			tempheal.def=GetInt(i,2);
			tempatt.curhealatt=tempheal;
			alldata.DataAttribute.Add(tempatt);
		}
	}
	public void readNPC(){
		InitArray (npcname);
		alldata.DataNPC.Clear ();
		for (int i = 1; i < GetXlength()-1; i++) {
			tempnpc = new NpcData();
			tempnpc.ID=GetInt(i,0);
			tempnpc.npctype=GetInt(i,1);
			tempnpc.npcmode=GetInt(i,2);
			tempnpc.attribute_id=GetInt(i,3);
			alldata.DataNPC.Add(tempnpc);
		}
	}
	public void readstar(){
		InitArray (starname);
		alldata.DataLevelstar.Clear ();
		for (int i = 1; i < GetXlength()-1; i++) {
			tempstar = new LevelStar();
			tempstar.ID=GetInt(i,0);
			tempstar.type=GetInt(i,1);
			tempstar.sontype=GetInt(i,2);
			alldata.DataLevelstar.Add(tempstar);
		}
	}
	public void readDTB(){
		InitArray (dtbname);
		alldata.dtbdata.Clear ();
		// Each record spans nine rows starting at i. Scalar fields come from the first row, column
		// 6 of all nine rows fills buildatt, and column 9 of the first three rows fills shipatt.
		// Example: i = 1 covers rows 1-9 and the next record starts at row 10. Only the start row
		// is checked against the bound, so a trailing block shorter than nine rows indexes past
		// the array.
		for (int i = 1; i < GetXlength()-1; i+=9) {
			tempdtb=new DTBData();
			tempdtb.challdata.openlevel=GetInt(i,1);
			tempdtb.challdata.energy=GetInt(i,2);
			tempdtb.planeatt=GetInt(i,3);
			tempdtb.challdata.exp=GetInt(i,10);
			tempdtb.challdata.money=GetInt(i,11);
			tempdtb.challdata.diamond=GetInt(i,12);
			temp_drop=new DropItem();
			temp_drop.dropid=GetInt(i,13);
			temp_drop.gailv=GetInt(i,14);
			tempdtb.challdata.dropitem=temp_drop;
			tempdtb.challdata.falseexp=GetInt(i,15);
			tempdtb.challdata.falsemoney=GetInt(i,16);
			for(int j = 0;j<9;j++){
				tempdtb.buildatt.Add(GetInt(i+j,6));
			}
			for(int j = 0; j<3;j++){
				tempdtb.shipatt.Add(GetInt(i+j,9));
			}
			alldata.dtbdata.Add(tempdtb);
		}
	}
	public void readTDM(){
		InitArray (tdmname);
		alldata.tdmdata.Clear ();
		for (int i = 1; i < GetXlength()-1; i++) {
			temptdm=new TDMData();
			temptdm.challdata.openlevel=GetInt(i,1);
			temptdm.challdata.energy=GetInt(i,2);
			temptdm.planeatt=GetInt(i,3);
			temptdm.challdata.exp=GetInt(i,4);
			temptdm.challdata.money=GetInt(i,5);
			temptdm.challdata.diamond=GetInt(i,6);
			temp_drop=new DropItem();
			temp_drop.dropid=GetInt(i,7);
			temp_drop.gailv=GetInt(i,8);
			temptdm.challdata.dropitem=temp_drop;
			temptdm.challdata.falseexp=GetInt(i,9);
			temptdm.challdata.falsemoney=GetInt(i,10);
			alldata.tdmdata.Add(temptdm);
		}
	}
	public void readFFA(){
		InitArray (ffaname);
		alldata.ffadata.Clear ();
		for (int i = 1; i < GetXlength()-1; i++) {
			// Uses the same column layout as readTDM up to the drop pair, but has no falseexp or
			// falsemoney columns.
			tempffa=new FFAData();
			tempffa.challdata.openlevel=GetInt(i,1);
			tempffa.challdata.energy=GetInt(i,2);
			tempffa.planeatt=GetInt(i,3);
			tempffa.challdata.exp=GetInt(i,4);
			tempffa.challdata.money=GetInt(i,5);
			tempffa.challdata.diamond=GetInt(i,6);
			temp_drop=new DropItem();
			temp_drop.dropid=GetInt(i,7);
			temp_drop.gailv=GetInt(i,8);
			tempffa.challdata.dropitem=temp_drop;
			alldata.ffadata.Add(tempffa);
		}
	}
	public void readSur(){
		InitArray (surname);
		alldata.surdata.Clear ();
		// Each record spans 20 rows. Columns 4-10 of every row in the block fill the seven per-row
		// lists, and column 2 and 3 of the first row give openlevel and energy.
		for (int i = 1; i < GetXlength()-1; i+=20) {
			tempsur = new SurData();
			tempsur.challdata.openlevel = GetInt(i,2);
			tempsur.challdata.energy = GetInt(i,3);
			for(int j = 0 ; j < 20;j++){
				tempsur.enemynum.Add(GetInt(i+j,4));
				tempsur.enemyatt.Add(GetInt(i+j,5));
				tempsur.explist.Add(GetInt(i+j,6));
				tempsur.moneylist.Add(GetInt(i+j,7));
				tempsur.gemlist.Add(GetInt(i+j,8));
				tempsur.piecelist.Add(GetInt(i+j,9));
				tempsur.gailvlist.Add(GetInt(i+j,10));
			}
			// These reward fields repeat the first row's values from the columns 6-10 already
			// copied into the lists.
			tempsur.challdata.exp = GetInt (i, 6);
			tempsur.challdata.money=GetInt(i,7);
			tempsur.challdata.diamond=GetInt(i,8);
			temp_drop=new DropItem();
			temp_drop.dropid=GetInt(i,9);
			temp_drop.gailv=GetInt(i,10);
			tempsur.challdata.dropitem=temp_drop;
			alldata.surdata.Add(tempsur);
		}
	}
}
