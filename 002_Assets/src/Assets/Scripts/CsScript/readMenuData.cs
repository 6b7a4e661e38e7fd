/*
 * Fills the lists on a MenuDataController from tables loaded through the ReadTXT base. Each public
 * readX method calls InitArray with one of the table-name fields and, except readlevel_flag,
 * clears its target list. It then walks rows from index 1 up to GetXlength()-2 and copies cells by
 * (row, column) into new record objects. Some tables hold one record per row; others spread a
 * record over a fixed block of rows (3, 5, 9, 10 or 20) and step the row index by that block size.
 * readlevel_flag writes into entries that readlevel created, so readlevel must run first.
 */
using UnityEngine;

[ExecuteInEditMode]
public class readMenuData : ReadTXT
{
    //是否读取表格
    public bool readflag;

    //表格名字
    public string levelname;
    public string levelflagname;
    public string levelboxname;
    public string starname;
    public string dtbname;
    public string tdmname;
    public string ffaname;
    public string surname;

    /// <summary>
    /// Each name field below is passed to InitArray by exactly one readX method: planename by
    /// readplane, armourname by readarmour, and so on.
    /// </summary>
    public string planename;
    public string armourname;
    public string gunname;
    public string longname;
    public string multiplename;
    public string missname;
    public string piecename;
    public string achievementname;
    public string dailyname;
    public string boxname;
    public string dailybonusname;
    //data
    public MenuDataController menudata;

    void Update()
    {
        if (readflag)
        {
            readflag = false;
        }
    }

    /// <summary>
    /// Shared scratch field. Each pass assigns a fresh BonusData before Add, so the list holds
    /// separate objects; reusing one instance would make every entry alias the last row read.
    /// </summary>
    BonusData tempbonus;
    /// <summary>
    /// Each row yields two entries: columns 1-2 go to firstbonusdata and columns 3-4 to bonusdata.
    /// Both lists therefore end with equal length, and index k in either comes from row k+1. Column
    /// 0 is not read.
    /// </summary>
    public void readdailybonus()
    {
        InitArray(dailybonusname);
        menudata.firstbonusdata.Clear();
        menudata.bonusdata.Clear();
        // Rows 1 to GetXlength()-2 are read. With GetXlength() of 12, rows 1 through 10 become
        // entries 0 through 9, and rows 0 and 11 are skipped.
        for (int i = 1; i < GetXlength()-1; i++)
        {
            tempbonus = null;
            tempbonus = new BonusData();
            tempbonus.type = GetInt(i, 1);
            tempbonus.num = GetInt(i, 2);
            menudata.firstbonusdata.Add(tempbonus);

            tempbonus = null;
            tempbonus = new BonusData();
            tempbonus.type = GetInt(i, 3);
            tempbonus.num = GetInt(i, 4);
            menudata.bonusdata.Add(tempbonus);
        }
    }

    BoxData tempbox;
    /// <summary>
    /// One BoxData per row, from columns 0-3 in order.
    /// </summary>
    public void readbox()
    {
        InitArray(boxname);
        menudata.Box_data.Clear();
        for (int i = 1; i < GetXlength()-1; i++)
        {
            tempbox = null;
            tempbox = new BoxData();
            tempbox.id = GetInt(i, 0);
            tempbox.minnum = GetInt(i, 1);
            tempbox.maxnum = GetInt(i, 2);
            tempbox.gailv = GetInt(i, 3);
            menudata.Box_data.Add(tempbox);
        }
    }

    DailyData tempday;
    /// <summary>
    /// One DailyData per row. Column 1 is skipped; columns 2-4 supply the text and the reward pair.
    /// </summary>
    public void readdaily()
    {
        InitArray(dailyname);
        menudata.DayData.Clear();
        for (int i = 1; i < GetXlength()-1; i++)
        {
            tempday = null;
            tempday = new DailyData();
            tempday.id = GetInt(i, 0);
            tempday.docstr = GetStr(i, 2);
            tempday.rewardtype = GetInt(i, 3);
            tempday.rewardnum = GetInt(i, 4);
            menudata.DayData.Add(tempday);
        }
    }

    AchievementData tempachi;
    /// <summary>
    /// Each achievement spans three consecutive rows. The id comes from the block's first row, and
    /// columns 4-6 of each of the three rows fill num, rewardtype and rewardnum at index 0-2. With
    /// a step of 3, rows 1-3 form the first record and rows 4-6 the second. The three arrays must
    /// already have at least three slots on a new AchievementData.
    /// </summary>
    public void readachievement()
    {
        InitArray(achievementname);
        menudata.AchiData.Clear();
        for (int i = 1; i < GetXlength()-1; i += 3)
        {
            tempachi = null;
            tempachi = new AchievementData();
            tempachi.id = GetInt(i, 0);
            for (int a = 0; a < 3; a++)
            {
                tempachi.num[a] = GetInt(i+a, 4);
                tempachi.rewardtype[a] = GetInt(i + a, 5);
                tempachi.rewardnum[a] = GetInt(i + a, 6);
            }
            menudata.AchiData.Add(tempachi);
        }
    }

    PieceData temppiece;
    /// <summary>
    /// One PieceData per row from columns 0-3; column 3 is read as text.
    /// </summary>
    public void readpiece()
    {
        InitArray(piecename);
        menudata.piecedata.Clear();
        for (int i = 1; i < GetXlength() - 1; i ++)
        {
            temppiece = null;
            temppiece = new PieceData();
            temppiece.id = GetInt(i, 0);
            temppiece.type = GetInt(i, 1);
            temppiece.templateid = GetInt(i, 2);
            temppiece.description = GetStr(i, 3);
            menudata.piecedata.Add(temppiece);
        }
    }

    plane_buy tempplane;
    /// <summary>
    /// One plane per row. Column 1 is the name, column 8 is read as a float for star, and the rest
    /// are integers.
    /// </summary>
    public void readplane()
    {
        InitArray(planename);
        menudata.PlaneData.Clear();
        for (int i = 1; i < GetXlength()-1; i++)
        {
            tempplane = null;
            tempplane = new plane_buy();
            tempplane.id = GetInt(i, 0);
            tempplane.name = GetStr(i, 1);
            tempplane.level = GetInt(i, 2);
            tempplane.hp = GetInt(i, 3);
            tempplane.unlocklevel = GetInt(i,4);
            tempplane.unlocktype = GetInt(i, 5);
            tempplane.unlocknum = GetInt(i, 6);
            tempplane.weapons = GetInt(i,7);
            tempplane.star = GetFloat(i, 8);
            menudata.PlaneData.Add(tempplane);
        }
    }

    weaopn_armour temparmour;
    /// <summary>
    /// Each armour spans ten rows, one per upgrade level. Columns 3-5 of rows i..i+9 fill hp, def
    /// and levelupgold at index 0-9, while id, name and columns 6-9 come only from the block's
    /// first row. Rows 1-10 give the first armour and rows 11-20 the second. Column 2 is not read.
    /// </summary>
    public void readarmour()
    {
        InitArray(armourname);
        menudata.ArmourData.Clear();
        for (int i = 1; i < GetXlength()-1; i+=10)
        {
            temparmour = null;
            temparmour = new weaopn_armour();
            temparmour.id = GetInt(i, 0);
            temparmour.name = GetStr(i, 1);
            for (int a = 0; a < 10; a++)
            {
                temparmour.hp[a] = GetInt(i + a, 3);
                temparmour.def[a] = GetInt(i + a, 4);
                temparmour.levelupgold[a] = GetInt(i + a, 5);
            }
            temparmour.unlocktype = GetInt(i, 6);
            temparmour.unlocknum = GetInt(i, 7);
            temparmour.planelevel = GetInt(i, 8);
            temparmour.star = GetFloat(i, 9);
            menudata.ArmourData.Add(temparmour);
        }
    }

    weapon_gun tempgun;
    /// <summary>
    /// Uses the same ten-row block layout as readarmour, with five per-level columns (3-7, time
    /// read as a float) and unlock data in columns 8-11 of the first row. readlong and readmultiple
    /// repeat this parse and reuse the tempgun field, differing only in table name and target list.
    /// </summary>
    public void readgun()
    {
        InitArray(gunname);
        menudata.MachineGunData.Clear();
        for (int i = 1; i < GetXlength()-1; i+=10)
        {
            tempgun = null;
            tempgun = new weapon_gun();
            tempgun.id = GetInt(i, 0);
            tempgun.name = GetStr(i, 1);
            for (int a = 0; a < 10; a++)
            {
                tempgun.att[a] = GetInt(i + a, 3);
                tempgun.pen[a] = GetInt(i + a, 4);
                tempgun.maxnum[a] = GetInt(i + a, 5);
                tempgun.time[a] = GetFloat(i + a, 6);
                tempgun.levelupgold[a] = GetInt(i + a, 7);
            }
            tempgun.unlocktype = GetInt(i, 8);
            tempgun.unlocknum = GetInt(i, 9);
            tempgun.planelevel = GetInt(i, 10);
            tempgun.star = GetFloat(i, 11);
            menudata.MachineGunData.Add(tempgun);
        }
    }

    /// <summary>
    /// Same parse as readgun, filling longmissileData from the longname table.
    /// </summary>
    public void readlong()
    {
        InitArray(longname);
        menudata.longmissileData.Clear();
        for (int i = 1; i < GetXlength()-1; i += 10)
        {
            tempgun = null;
            tempgun = new weapon_gun();
            tempgun.id = GetInt(i, 0);
            tempgun.name = GetStr(i, 1);
            for (int a = 0; a < 10; a++)
            {
                tempgun.att[a] = GetInt(i + a, 3);
                tempgun.pen[a] = GetInt(i + a, 4);
                tempgun.maxnum[a] = GetInt(i + a, 5);
                tempgun.time[a] = GetFloat(i + a, 6);
                tempgun.levelupgold[a] = GetInt(i + a, 7);
            }
            tempgun.unlocktype = GetInt(i, 8);
            tempgun.unlocknum = GetInt(i, 9);
            tempgun.planelevel = GetInt(i, 10);
            tempgun.star = GetFloat(i, 11);
            menudata.longmissileData.Add(tempgun);
        }
    }

    /// <summary>
    /// Same parse as readgun, filling MultipleData from the multiplename table.
    /// </summary>
    public void readmultiple()
    {
        InitArray(multiplename);
        menudata.MultipleData.Clear();
        for (int i = 1; i < GetXlength()-1; i += 10)
        {
            tempgun = null;
            tempgun = new weapon_gun();
            tempgun.id = GetInt(i, 0);
            tempgun.name = GetStr(i, 1);
            for (int a = 0; a < 10; a++)
            {
                tempgun.att[a] = GetInt(i + a, 3);
                tempgun.pen[a] = GetInt(i + a, 4);
                tempgun.maxnum[a] = GetInt(i + a, 5);
                tempgun.time[a] = GetFloat(i + a, 6);
                tempgun.levelupgold[a] = GetInt(i + a, 7);
            }
            tempgun.unlocktype = GetInt(i, 8);
            tempgun.unlocknum = GetInt(i, 9);
            tempgun.planelevel = GetInt(i, 10);
            tempgun.star = GetFloat(i, 11);
            menudata.MultipleData.Add(tempgun);
        }
    }

    weapon_miss tempmiss;
    /// <summary>
    /// One entry per row from columns 0-6; only star in column 6 is a float.
    /// </summary>
    public void readmiss()
    {
        InitArray(missname);
        menudata.YoudaodanData.Clear();
        for (int i = 1; i < GetXlength()-1; i++)
        {
            tempmiss = null;
            tempmiss = new weapon_miss();
            tempmiss.id = GetInt(i, 0);
            tempmiss.name = GetStr(i, 1);
            tempmiss.num = GetInt(i, 2);
            tempmiss.unlocktype = GetInt(i, 3);
            tempmiss.unlocknum = GetInt(i, 4);
            tempmiss.planelevel = GetInt(i, 5);
            tempmiss.star = GetFloat(i, 6);
            menudata.YoudaodanData.Add(tempmiss);
        }
    }

    LevelBox templevelbox;
    RewardItem tempreitem;
    /// <summary>
    /// Each LevelBox spans five rows. Columns 3-4 of the first two rows become boxone's items and
    /// those of the next three rows become boxtwo's, so boxone gets 2 entries and boxtwo 3. Rows
    /// 1-5 give the first box and rows 6-10 the second. Both lists must already exist on a new
    /// LevelBox.
    /// </summary>
    public void readlevel_box()
    {
        InitArray(levelboxname);
        menudata.levelboxdata.Clear();
        for (int i = 1; i < GetXlength() - 1; i += 5)
        {
            templevelbox = null;
            templevelbox = new LevelBox();
            
            for (int a = 0; a < 2; a++)
            {
                tempreitem = null;
                tempreitem = new RewardItem();
                tempreitem.typeid = GetInt(i + a, 3);
                tempreitem.num = GetInt(i + a, 4);
                templevelbox.boxone.Add(tempreitem);
            }

            for (int b = 2; b < 5; b++)
            {
                tempreitem = null;
                tempreitem = new RewardItem();
                tempreitem.typeid = GetInt(i + b, 3);
                tempreitem.num = GetInt(i + b, 4);
                templevelbox.boxtwo.Add(tempreitem);
            }
            menudata.levelboxdata.Add(templevelbox);
        }
    }

    LevelStar tempstar;
    /// <summary>
    /// One LevelStar per row from columns 0-2; TasksController.onestar later reads type and
    /// sontype.
    /// </summary>
    public void readlevelstar()
    {
        InitArray(starname);
        menudata.starinfo.Clear();
        for (int i = 1; i < GetXlength()-1; i++)
        {
            tempstar = null;
            tempstar = new LevelStar();
            tempstar.ID = GetInt(i, 0);
            tempstar.type = GetInt(i, 1);
            tempstar.sontype = GetInt(i, 2);
            menudata.starinfo.Add(tempstar);
        }
    }

    DTBData tempdtb;
    DropItem temp_drop;
    /// <summary>
    /// Steps nine rows per record but reads only the block's first row, so records start at rows 1,
    /// 10, 19 and so on. planeatt is set on the DTBData itself; the rest goes into its challdata,
    /// which must exist after construction. Columns 4-9 are not read.
    /// </summary>
    public void readDTB()
    {
        InitArray(dtbname);
        menudata.dtbdata.Clear();
        for (int i = 1; i < GetXlength() - 1; i += 9)
        {
            tempdtb = null;
            tempdtb = new DTBData();
            tempdtb.challdata.openlevel = GetInt(i, 1);
            tempdtb.challdata.energy = GetInt(i, 2);
            tempdtb.planeatt = GetInt(i, 3);
            tempdtb.challdata.exp = GetInt(i, 10);
            tempdtb.challdata.money = GetInt(i, 11);
            tempdtb.challdata.diamond = GetInt(i, 12);
            temp_drop = null;
            temp_drop = new DropItem();
            temp_drop.dropid = GetInt(i, 13);
            temp_drop.gailv = GetInt(i, 14);
            tempdtb.challdata.dropitem = temp_drop;
            tempdtb.challdata.falseexp = GetInt(i, 15);
            tempdtb.challdata.falsemoney = GetInt(i, 16);
            menudata.dtbdata.Add(tempdtb);
        }
    }

    /// <summary>
    /// Adds one level_info per row: three star ids from columns 7-9, exp, gold and energy from
    /// columns 10-12, and two DropItem pairs from columns 13-14 and 15-16. Alongside, one levellock
    /// is added per six rows.
    /// </summary>
    public void readlevel()
    {
        InitArray(levelname);
        menudata.levelinfo.Clear();
        menudata.levellockinfo.Clear();
        level_info temp;
        levellock tempolock;
        for (int i = 1; i < GetXlength()-1; i++)
        {
            temp = null;
            temp = new level_info();
            
            temp.starid.Add(GetInt(i,7));
            temp.starid.Add(GetInt(i, 8));
            temp.starid.Add(GetInt(i, 9));
            temp.success_exp = GetInt(i, 10);
            temp.success_gold = GetInt(i,11);
            temp.energy = GetInt(i, 12);
            DropItem tempdrop = new DropItem();
            tempdrop.dropid = GetInt(i, 13);
            tempdrop.gailv = GetInt(i, 14);
            temp.dropitem.Add(tempdrop);
            tempdrop = null;
            tempdrop = new DropItem();
            tempdrop.dropid = GetInt(i, 15);
            tempdrop.gailv = GetInt(i, 16);
            temp.dropitem.Add(tempdrop);
            menudata.levelinfo.Add(temp);
            // True for rows 1, 7, 13 and so on, the first row of each six-level group. That row's
            // columns 17-18 supply the group's maxstar and moneybuy, so levellockinfo[k] belongs
            // to levels 6k through 6k+5.
            if(i%6 == 1)
            {
                tempolock = new levellock();
                tempolock.maxstar = GetInt(i,17);
                tempolock.moneybuy = GetInt(i, 18);
                menudata.levellockinfo.Add(tempolock);
            }
        } 
    }

    /// <summary>
    /// Neither clears nor adds entries. Row i writes column 1 into levelinfo[i-1], so readlevel
    /// must have run first and produced at least as many levels as this table has data rows, or the
    /// index throws.
    /// </summary>
    public void readlevel_flag()
    {
        InitArray(levelflagname);
        for (int i = 1; i < GetXlength()-1; i++)
        {
            menudata.levelinfo[i - 1].levelflag = GetInt(i, 1);
        }
    }


    TDMData temptdm;
    /// <summary>
    /// One record per row, shaped like readDTB but with consecutive columns 1-10 and no row blocks.
    /// </summary>
    public void readTDM()
    {
        InitArray(tdmname);
        menudata.tdmdata.Clear();
        for (int i = 1; i < GetXlength() - 1; i ++)
        {
            temptdm = null;
            temptdm = new TDMData();
            temptdm.challdata.openlevel = GetInt(i, 1);
            temptdm.challdata.energy = GetInt(i, 2);
            temptdm.planeatt = GetInt(i, 3);
            temptdm.challdata.exp = GetInt(i, 4);
            temptdm.challdata.money = GetInt(i, 5);
            temptdm.challdata.diamond = GetInt(i, 6);
            temp_drop = null;
            temp_drop = new DropItem();
            temp_drop.dropid = GetInt(i, 7);
            temp_drop.gailv = GetInt(i, 8);
            temptdm.challdata.dropitem = temp_drop;
            temptdm.challdata.falseexp = GetInt(i, 9);
            temptdm.challdata.falsemoney = GetInt(i, 10);
            menudata.tdmdata.Add(temptdm);
        }
    }

    FFAData tempffa;
    /// <summary>
    /// Same as readTDM through column 8, but falseexp and falsemoney are not read and keep whatever
    /// value a new FFAData gives them.
    /// </summary>
    public void readFFA()
    {
        InitArray( ffaname);
        menudata.ffadata.Clear();
        for (int i = 1; i < GetXlength()-1; i++)
        {
            tempffa = null;
            tempffa = new FFAData();
            tempffa.challdata.openlevel = GetInt(i, 1);
            tempffa.challdata.energy = GetInt(i, 2);
            tempffa.planeatt = GetInt(i, 3);
            tempffa.challdata.exp = GetInt(i, 4);
            tempffa.challdata.money = GetInt(i, 5);
            tempffa.challdata.diamond = GetInt(i, 6);
            temp_drop = null;
            temp_drop = new DropItem();
            temp_drop.dropid = GetInt( i, 7);
            temp_drop.gailv = GetInt( i, 8);
            tempffa.challdata.dropitem = temp_drop;
            menudata.ffadata.Add(tempffa);
        }
    }
    SurData tempsur;
    /// <summary>
    /// Steps twenty rows per record and reads only the block's first row. It takes openlevel and
    /// energy from columns 2-3 and the drop pair from columns 9-10; the other challdata fields are
    /// left as constructed.
    /// </summary>
    public void readSur()
    {
        InitArray( surname);
        menudata.surdata.Clear();
        for (int i = 1; i < GetXlength()-1; i+=20)
        {
            tempsur = null;
            tempsur = new SurData();
            tempsur.challdata.openlevel = GetInt(i, 2);
            tempsur.challdata.energy = GetInt(i, 3);
            temp_drop = null;
            temp_drop = new DropItem();
            temp_drop.dropid = GetInt( i, 9);
            temp_drop.gailv = GetInt( i, 10);
            tempsur.challdata.dropitem = temp_drop;
            menudata.surdata.Add(tempsur);
        }
    }
}
