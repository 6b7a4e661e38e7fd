/*
 * Keeps the player's persistent progress: currency, energy, experience, daily tasks, achievements,
 * pieces, survival best waves, level stars and sale state. Everything is read from and written
 * straight back to PlayerPrefs. One shared instance is reached through the static field. Start
 * allocates the arrays and FirstRead loads the scalar values after a short delay. Most lists are
 * loaded on demand by the read methods, and each add or save call updates the in-memory value and
 * writes it out at once.
 */
using UnityEngine;
using System;
using System.Collections;

public class GamePlayerprefs : MonoBehaviour
{
    public static GamePlayerprefs instance;
    /// <summary>
    /// Experience needed to pass each of the 18 ranks in turn, one entry fewer than rankname.
    /// GetExp subtracts these thresholds one after another from the total.
    /// </summary>
    int[] playerExp = { 160, 307, 1010, 1502, 1983, 3866, 4892, 5882, 6837, 10549, 15364, 13926, 15291, 16573, 22399, 19154, 20167, 21095 };
    string[] rankname = new string[]
		{
			"Airman Basic",  "Airman", "Airman First Class",  "Senior Airman", "Staff Sergeant", "Technical Sergeant",  "Master Sergeant", "Chief Master Sergeant", 
			"Second Lieutenant",  "First Lieutenant", "Captain", "Major",  "Lieutenant Colonel", "Colonel",  "Brigadier General", "Major General", 
			"Lieutenant General", "General",  "General of the Air Force"
		};
    [HideInInspector]
    public int allmoney;
    [HideInInspector]
    public int alldiamond;
    [HideInInspector]
    public int allexp;
    [HideInInspector]
    public int allenergy;
    [HideInInspector]
    public int maxenergy;
    [HideInInspector]
    public int showrate;
    [HideInInspector]
    public int levelfirst_win;
    [HideInInspector]
    public int levelfirst_lose;
    [HideInInspector]
    public int falsefirst;
    [HideInInspector]
    public int saleid;
    [HideInInspector]
    public string SaleStartTime;

    public int[] piecenum;
    public int[] ds_item_achi;
    public int[] daytask_item;
    public int[] surbestwave;

    /// <summary>
    /// One flag per survival mode, set once that mode's best wave has been loaded, so each mode
    /// reads PlayerPrefs only once.
    /// </summary>
    bool[] bestwaveflag = new bool[3];
    bool readlandachi = false;
    bool pieceflag = false;
    bool islostfocus = false;

    void Awake()
    {
        // Only the first object becomes the shared instance; later ones do not replace it.
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {
        // The arrays are null until Start runs, so no read or add method may be called before
        // then.
        piecenum = new int[10];
        ds_item_achi = new int[18];
        daytask_item = new int[7];
        surbestwave = new int[3];


        StartCoroutine(FirstRead());
    }

    IEnumerator FirstRead()
    {
        // Waits about one second of frame time before loading. Until then the scalar fields keep
        // their zero defaults, and GlobalInf.gamemode is checked only after the wait.
        float i = 0;
        while (i < 1.0f)
        {
            yield return 0;
            i += Time.deltaTime;
        }

        allmoney = PlayerPrefs.GetInt("coin", 200);
        alldiamond = PlayerPrefs.GetInt("diamond", 20);
        allenergy = PlayerPrefs.GetInt("energy", 30);
        allexp = PlayerPrefs.GetInt("exp", 0);
        maxenergy = PlayerPrefs.GetInt("maxenergy", 30);
        showrate = PlayerPrefs.GetInt("showrate", 0);

        // Index 6 of the daily tasks is loaded here because readdailytask stops before the last
        // index.
        daytask_item[6] = PlayerPrefs.GetInt("daytask" + 6);
        saleid = PlayerPrefs.GetInt("saleid", 0);
        SaleStartTime = PlayerPrefs.GetString("salestarttime", "1");

        if (GlobalInf.gamemode == TASKMODE.level)
        {
            levelfirst_win = getlevel_first_win(GlobalInf.CurrentLevel);
            levelfirst_lose = getlevel_first_lose(GlobalInf.CurrentLevel);
            falsefirst = PlayerPrefs.GetInt("falsefirst", 1);
        }
    }

    public void setmenufirst()
    {
        falsefirst = 0;
        PlayerPrefs.SetInt("falsefirst", 0);
        PlayerPrefs.SetInt("menufirst", 2);
    }

    public void save_sale(int id)
    {
        saleid = id;
        SaleStartTime = System.DateTime.Now.Ticks.ToString();
        PlayerPrefs.SetInt("saleid", saleid);
        PlayerPrefs.SetString("salestarttime", SaleStartTime);
        PlayerPrefs.SetInt("popsaleflag", 1);
    }

    public void set_popsaleflag()
    {
        PlayerPrefs.SetInt("popsaleflag", 1);
    }

    public void setgamefirst()
    {
        PlayerPrefs.SetInt("gamefirst", 0);
    }

    public void setrate()
    {
        showrate = 1;
        PlayerPrefs.SetInt("showrate", 1);
    }

    /// <summary>
    /// 读取生存模式的最佳波数
    /// </summary>
    public int readsurbestwave(int mode)
    {		
        // Returns the cached value once this mode has been read. mode must be 0, 1 or 2.
        if (bestwaveflag[mode])
        {
            return surbestwave[mode];
        }
        bestwaveflag[mode] = true;
        surbestwave[mode] = PlayerPrefs.GetInt("surbestwave" + mode, 0);
        return surbestwave[mode];
    }

    public void setsurbestwave(int mode, int wave)
    {
        // Stores the wave only if it beats the saved best, so the best never goes down.
        if (readsurbestwave(mode) < wave)
        {
            surbestwave[mode] = wave;
            PlayerPrefs.SetInt("surbestwave" + mode, wave);
        }
    }

    public int GetDelEnergy()
    {
        // Energy still missing to reach the maximum; negative if energy is above the cap.
        return maxenergy - allenergy;
    }


    public void readdailytask()
    {
        // Reads indices 0 to 5; index 6 is loaded in FirstRead.
        for (int i = 0; i < daytask_item.Length-1; i++)
        {
            daytask_item[i] = PlayerPrefs.GetInt("daytask" + i, 0);
        }
    }

    public void savedailytask(int index, int num = 1)
    {
        // An entry of -1 marks a finished task, which is never changed again.
        if(daytask_item[index]==-1)///////已经完成的！！！！
        {
            return;
        }
        daytask_item[index] += num;
        PlayerPrefs.SetInt("daytask" + index, daytask_item[index]);
    }

    public void adddailytask(int index, int num)
    {
        // Like savedailytask, but a zero amount is also skipped, so nothing is written.
        if (num == 0||daytask_item[index] == -1)///////已经完成的！！！！
	    {
		    return;
	    }
        daytask_item[index] += num;
        PlayerPrefs.SetInt("daytask" + index, daytask_item[index]);
    }



    public void readachievement()
    {
        // Reads indices 0 to 16; index 17 is loaded lazily by saveLandachi. Entries 2 to 4 are
        // then raised to at least 1.
        for (int i = 0; i < ds_item_achi.Length-1; i++)
        {
            ds_item_achi[i] = PlayerPrefs.GetInt("item_achi" + i, 0);
        }
        if (ds_item_achi[2] == 0)
        {
            ds_item_achi[2] = 1;
        }
        if (ds_item_achi[3] == 0)
        {
            ds_item_achi[3] = 1;
        }
        if (ds_item_achi[4] == 0)
        {
            ds_item_achi[4] = 1;
        }

    }

    public void additemachi(int index, int num)
    {
        // Adds to the in-memory count and writes it back, so the saved total only grows correctly
        // after readachievement has loaded it.
        ds_item_achi[index] += num;
        PlayerPrefs.SetInt("item_achi" + index, ds_item_achi[index]);
    }

    /// <summary>
    /// if value>old value,save it
    /// </summary>
    public void saveitemachi(int index, int num)
    {
        if (ds_item_achi[index] < num)
        {
            ds_item_achi[index] = num;
            PlayerPrefs.SetInt("item_achi" + index, ds_item_achi[index]);
        }
    }

    public void saveFinishlevel(int curl)
    {
        // Uses the number of whole groups of six levels; for example, curl 13 gives 2. Entries 0
        // and 1 always get the same value, and only an increase is saved.
        if (ds_item_achi[0] < curl / 6)
        {
            ds_item_achi[0] = curl / 6;
            ds_item_achi[1] = curl / 6;
            PlayerPrefs.SetInt("item_achi0", ds_item_achi[0]);
            PlayerPrefs.SetInt("item_achi1", ds_item_achi[1]);
        }
    }

    public void saveLandachi()
    {
        // Entry 17 is loaded here on first use, because readachievement does not read it.
        if (!readlandachi)
        {
            ds_item_achi[17] = PlayerPrefs.GetInt("item_achi" + 17, 0);
            readlandachi = true;
        }
        ds_item_achi[17]++;
        PlayerPrefs.SetInt("item_achi17", ds_item_achi[17]);
    }

    public void savefightinfo()
    {
        // Takes the counters from the follow camera's fight info. Zero counts are skipped, and
        // plane kills also count toward daily task 5.
        FightInfo info = plane_smothfollow.instance.fightinfo;
        if (info.killnum_plane != 0)
        {
            additemachi(6, info.killnum_plane);
            savedailytask(5, info.killnum_plane);
        }
        if (info.killnum_ship != 0)
        {
            additemachi(7, info.killnum_ship);
        }
        if (info.killnum_build != 0)
        {
            additemachi(8, info.killnum_build);
        }
        if (info.diednum != 0)
        {
            additemachi(9, info.diednum);
        }
    }

    public void readpiece()
    {
        // Loads the pieces only once; later calls keep the in-memory values.
        if (pieceflag)
        {
            return;
        }
        pieceflag = true;
        for (int i = 0; i < piecenum.Length; i++)
        {
            piecenum[i] = PlayerPrefs.GetInt("piecenum" + i, 0);
        }
    }

    public void addpiece(int index, int num)
    {
        Debug.Log("+++ index:" + index + "\n num:" + num);
        if (num == 0)
        {
            return;
        }
        piecenum[index] += num;
        PlayerPrefs.SetInt("piecenum" + index, piecenum[index]);
    }

    public bool DecEnergy(int num)
    {
        // Spends only when the balance covers the cost; otherwise nothing changes and false is
        // returned.
        if (allenergy >= num)
        {
            allenergy -= num;
            PlayerPrefs.SetInt("energy", allenergy);
            return true;
        }
        else
        {
            return false;
        }
    }

    public bool DecDiamond(int num)
    {
        if (alldiamond >= num)
        {
            alldiamond -= num;
            PlayerPrefs.SetInt("diamond", alldiamond);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Adds with no upper or lower limit, so a negative amount lowers the balance.
    /// </summary>
    public void add_money(int num)
    {
        allmoney += num;
        PlayerPrefs.SetInt("coin", allmoney);
    }

    public void add_exp(int num)
    {
        allexp += num;
        PlayerPrefs.SetInt("exp", allexp);
    }

    public void add_diamond(int num)
    {
        alldiamond += num;
        PlayerPrefs.SetInt("diamond", alldiamond);
    }

    public void save_level_info(bool[] star)
    {
        int starnum = 0;
        int levelstar = 0;
        int unit = 1;
        // Turns the three star flags into a count and a decimal pattern. For example, stars {true,
        // false, true} give starnum 2 and levelstar 101.
        for (int n = 0; n < 3; n++)
        {
            if (star[n])
            {
                starnum++;
                levelstar += unit;
            }
            unit *= 10;
        }

        int curlevel = PlayerPrefs.GetInt("curlevel");

        // Each group of six levels is stored as one int, with one decimal digit per level holding
        // its best star count. The 1000000 digit is set once a result has been saved.
        int biglevelinfo = PlayerPrefs.GetInt("biglevel" + GlobalInf.CurrentLevel / 6);



        if (GlobalInf.CurrentLevel == curlevel)
        {
            saveFinishlevel(curlevel);
        }
        // Worked example: level 8 is position 2 in group 1, so levelunit is 100. A stored 1000013
        // becomes 13; its hundreds digit is 0, which is less than 2×100. The new value is
        // (0×10+2)×100+13 = 213, then 1000213.
        biglevelinfo = biglevelinfo % 1000000;
        int levelpos = GlobalInf.CurrentLevel % 6;
        int levelunit = 1;
        while (levelpos > 0)
        {
            levelpos--;
            levelunit *= 10;
        }
        if (biglevelinfo % (levelunit * 10) < starnum * levelunit)
        {
            biglevelinfo = (biglevelinfo / (levelunit * 10) * 10 + starnum) * levelunit + biglevelinfo % levelunit;
            biglevelinfo += 1000000;
            // Progress advances only when the level just played is the furthest unlocked one. It
            // is capped at 47, may switch sale 1 to sale 2 from level 17 on, and raises the sale
            // pop-up flag at each multiple of six.
            if (GlobalInf.CurrentLevel == curlevel)
            {
                if (curlevel + 1 > 47)
                {
                    PlayerPrefs.SetInt("curlevel", 47);
                }
                else
                {
                    PlayerPrefs.SetInt("curlevel", curlevel + 1);
                }
                if (curlevel + 1 >= 17 && saleid == 1)
                {
                    save_sale(2);///////设置打折中level的保存！！！！
                }
                if ((curlevel + 1) % 6 == 0)
                {
                    instance.set_popsaleflag();
                }
            }
            PlayerPrefs.SetInt("biglevel" + GlobalInf.CurrentLevel / 6, biglevelinfo);
            PlayerPrefs.SetInt("levelstar" + GlobalInf.CurrentLevel, levelstar);
        }
        // nextlevel is written on every call, even when no better star count was saved.
        if ((GlobalInf.CurrentLevel + 1) > 47)
        {
            PlayerPrefs.SetInt("nextlevel", 47);
        }
        else
        {
            PlayerPrefs.SetInt("nextlevel", GlobalInf.CurrentLevel + 1);
        }
    }

    public expdata GetExp(int expnum)
    {
        if (expnum < 0)
            expnum = allexp;
        expdata exp = new expdata();
        exp.allexp = expnum;
        exp.level = 0;
        int temlv = 0;
        // Example: 500 exp takes off 160 and 307, leaving 33, which is less than 1010. That gives
        // temlv 2, level 3, curexp 33 and maxexp 1010.
        for (int i = 0; i < 18; i++)
        {
            if ((expnum - playerExp[i]) >= 0)
            {
                expnum -= playerExp[i];
                temlv = i + 1;
            }
            else
            {
                break;
            }
        }
        exp.level = temlv + 1;
        exp.name = rankname[temlv];
        exp.curexp = expnum;
        // At the top rank, temlv is 18 and rankname[18] exists, but there is no next threshold or
        // next name.
        if (temlv >= 18)
        {
            exp.maxexp = 0;
            exp.nextname = null;
        }
        else
        {
            exp.maxexp = playerExp[temlv];
            exp.nextname = rankname[temlv + 1];
        }

        return exp;
    }

    public int getlevel_first_win(int lv)
    {
        // Returns 1 until setlevel_first_win stores 0 for that level; getlevel_first_lose works
        // the same way.
        return PlayerPrefs.GetInt("levelfirst_win" + lv, 1);
    }

    public void setlevel_first_win(int lv)
    {
        PlayerPrefs.SetInt("levelfirst_win" + lv, 0);
    }

    public int getlevel_first_lose(int lv)
    {
        return PlayerPrefs.GetInt("levelfirst_lose" + lv, 1);
    }

    public void setlevel_first_lose(int lv)
    {
        PlayerPrefs.SetInt("levelfirst_lose" + lv, 0);
    }


    void OnDestroy()
    {
        // Clears the shared reference on destruction, so instance must be checked for null
        // afterwards.
        if (instance != null)
        {
            instance = null;
        }
    }

    void OnApplicationQuit()
    {
        // Adds the whole seconds since startup to daily task 6, unless that task is marked
        // finished with -1.
        adddailytask(6, (int)Time.time);
    }

    void OnApplicationFocus(bool isfocus)
    {
        if (isfocus)
        {
            // Pending notifications are cancelled only if focus was lost earlier in this run.
            if (islostfocus)
                Platform.cancleAllNotification();
        }
        else
        {
            islostfocus = true;
            int energy = GetDelEnergy();
            if (DateTime.Now.Hour < 19)
            {
                // Compares the seconds left until 19:00 with 300 seconds per missing energy point.
                // For example, at 17:30 with 4 missing there are 5400 seconds, which is at least
                // 1200, so notification[1] is used. At 19:00 or later, no entry is scheduled with
                // first argument 0.
                if ((19 - DateTime.Now.Hour) * 60 * 60 - DateTime.Now.Minute * 60 - DateTime.Now.Second >= energy * 300 && energy > 0)
                    Platform.setNotification(0, 1, 0, Platform.notification[1]);
                else
                    Platform.setNotification(0, 1, 0, Platform.notification[0]);
            }


            // The rest are scheduled every time focus is lost; only the first argument and the
            // chosen entry differ between them.
            Platform.setNotification(1, 1, 0, Platform.notification[2]);
            Platform.setNotification(2, 1, 0, Platform.notification[2]);
            Platform.setNotification(3, 1, 0, Platform.notification[1]);
            Platform.setNotification(4, 1, 0, Platform.notification[3]);
            Platform.setNotification(5, 1, 0, Platform.notification[3]);
            Platform.setNotification(6, 1, 0, Platform.notification[3]);


        }
    }
}
