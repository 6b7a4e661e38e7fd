/*
 * Runs the in-game task sequence and ends the match. Awake copies mode and level settings from
 * GlobalInf; Start looks up the current GameLevel and fills three task types and three star rules
 * from DataController. Each Update dispatches to the guide, level or challenge routine. That
 * routine starts a task when CurTask is null; otherwise it adds frame time to alltime, calls
 * MyUpdate and reacts to FinishState. A level runs three tasks in order through ChangeTask, a
 * challenge runs the single task chosen by chanllengeid, and check_star grades the star rules
 * against the recorded results and counters.
 */
using UnityEngine;
using System.Collections.Generic;

public class TasksController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to Awake and cleared in OnDestroy.
    /// </summary>
    public static TasksController instance;
    #region 任务组件
    public TASKMODE taskmode;
    public int chanllengeid;
    public int challengemode;

    public GameLevel curgamelevel;
    public int curlevelnum;

    /// <summary>
    /// TaskIDList, TaskIsSuccess and StarList are indexed 0-2 by Start, level_update and onestar,
    /// so each must already hold at least three elements. Start assigns by index rather than
    /// adding.
    /// </summary>
    public List<int> TaskIDList;
    public List<bool> TaskIsSuccess;
    public List<LevelStar> StarList;

    /// <summary>
    /// Count of level tasks started so far. ChangeTask uses it as the index of the next task and
    /// then increments it, so while a task runs it equals that task's index plus one.
    /// </summary>
    private int curtaskindex;
    public BaseTask CurTask;
    #endregion

    #region 任务模块 
    /// <summary>
    /// 战斗
    /// </summary>
    public FightingTask fightingtask;
    /// <summary>
    /// 起飞
    /// </summary>
    public TakeoffTask takeofftask;
    /// <summary>
    /// 降落
    /// </summary>
    public LandingTask landingtask;
    /// <summary>
    /// 飞至任务点
    /// </summary>
    public FlyToTask flytotask;
    /// <summary>
    /// 生存
    /// </summary>
    public SurvivalTask survivaltask;
    /// <summary>
    /// 隐藏
    /// </summary>
    public HideTask hidetask;
    /// <summary>
    /// 新手引导
    /// </summary>
    public GuideTask guidetask;
    /// <summary>
    /// 生存挑战
    /// </summary>
    public SurvivalChanllenge survivalchanllenge;
    /// <summary>
    /// 团队死竞
    /// </summary>
    public TeamDeathmatch teamdeathmatch;
    /// <summary>
    /// 保卫机甲基地
    /// </summary>
    public DefendTheBase defendthebase;
    /// <summary>
    /// 全面混战
    /// </summary>
    public FreeForAll freeforall;
    #endregion

    /// <summary>
    /// 游戏结束标识
    /// </summary>
    public bool is_gameover;
    

    /// <summary>
    /// 隐藏是否发现
    /// </summary>
    public bool hide_find;

    //速度检测飞机状态
    public bool speed_rate_flag;

    /// <summary>
    /// Seconds of play, summed from Time.deltaTime while a task is updating; star rule type 5
    /// compares it against a limit.
    /// </summary>
    public float alltime = 0;
    public int curwave;

    /// <summary>
    /// Lets Update perform a single dispatch while loading or after game over.
    /// </summary>
    private bool initobjflag = false;

    /// <summary>
    /// A second controller does not replace instance, but it still copies the GlobalInf settings
    /// into its own fields.
    /// </summary>
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        curlevelnum = GlobalInf.CurrentLevel;
	    taskmode = GlobalInf.gamemode;
	    chanllengeid = GlobalInf.chanllengeid;
        challengemode = GlobalInf.chanllenge_mode;
    }

    private void Start()
    {
        // Indexes by GlobalInf.CurrentLevel directly. The level's gamestepid and starid must each
        // have at least three entries.
        curgamelevel = DataController.instance.DataLevel[GlobalInf.CurrentLevel];
        for (int i = 0; i < 3; i++)
        {
            // Stores each step's steptype, which ChangeTask maps to a task component.
            TaskIDList[i] = DataController.instance.DataStep[curgamelevel.gamestepid[i]].steptype;
        }
        for (int i = 0; i < 3; i++)
        {
            StarList[i] = DataController.instance.DataLevelstar[curgamelevel.starid[i]];
        }
        initobjflag = false;
    }

    /// <summary>
    /// While the game is over or still loading, only the first frame in that state dispatches once,
    /// and every later frame returns, because initobjflag is reset only in Start. During loading,
    /// that single dispatch starts the first task and, in level mode, pre-spawns the AI. Otherwise
    /// the guide takes priority over the mode switch whenever GlobalInf.gamefirst is set.
    /// </summary>
    private void Update()
    {
        if (is_gameover||!GlobalInf.loading_over)
        {
            if (initobjflag)
            {
                return;
            }
            else
            {
                initobjflag = true;
                if (GlobalInf.gamefirst)
                {
                    guide_update();
                    return;
                }
                if (taskmode == TASKMODE.level)
                {
                    level_update();
                }
                else
                {
                    chanllenge_update();
                }
                return;
            }
            
        }

        if (GlobalInf.gamefirst)
        {
            guide_update();
            return;
        }

        // Modes other than level and chanllenge do nothing here.
        switch (taskmode)
        {
            case TASKMODE.level:
                level_update();
                break;
            case TASKMODE.chanllenge:
                chanllenge_update();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// 任务刷新
    /// </summary>
    public void guide_update()
    {
        // The first call starts guidetask. Later calls update it and end the game as a success
        // once it reports FinishState.
        if (CurTask == null)
        {
            CurTask = guidetask;
            CurTask.MyStart();
        }
        else
        {
            alltime += Time.deltaTime;
            CurTask.MyUpdate();
            if (CurTask.FinishState)
            {
                plane_smothfollow.instance.cam_move.diedmove();
                gameover(true);
            }
        }
    }
    public void chanllenge_update()
    {
        // There is no task sequence here: once the chosen challenge finishes, the game ends with
        // true passed to gameover.
        if (CurTask == null)
        {
            changechanllenge();
        }
        else
        {
            alltime += Time.deltaTime;
            CurTask.MyUpdate();
            if (CurTask.FinishState)
            {
                plane_smothfollow.instance.cam_move.diedmove();
                gameover(true);
            }
        }
    }
    public void level_update()
    {
        // Runs on the first call only: it starts task 0 and pre-spawns the enemies and friends of
        // all three steps.
        if (CurTask == null)
        {
            ChangeTask();
            //生成生物
            Creat_obj_res();
        }
        else
        {
            alltime += Time.deltaTime;
            CurTask.MyUpdate();
            if (CurTask.FinishState)
            {
                // curtaskindex was incremented when this task started, so minus one is its slot.
                // For example, while the second task runs curtaskindex is 2 and its result goes to
                // TaskIsSuccess[1].
                TaskIsSuccess[curtaskindex -1] = CurTask.isSuccess;
                    // Fewer than three tasks started means another remains. After the third
                    // finishes, the game ends with true passed regardless of the tasks' isSuccess
                    // values.
                    if (curtaskindex < 3)
                    {
                        ChangeTask();
                    }
                    else
                    {
                        plane_smothfollow.instance.cam_move.diedmove();
                        gameover(true);
                    }
                
            }
        }
    }
    #region 机师信息生成
    /// <summary>
    /// For each of the level's three steps, asks the pools to create one AI per entry in
    /// enemy_id_num and fri_id_num. The disable calls sit inside the step loop, so they run after
    /// each step's spawns.
    /// </summary>
    public void Creat_obj_res()
    {
        GameStep tempstep = new GameStep();
        for (int i = 0; i < 3; i++)
        {
            tempstep = DataController.instance.DataStep[curgamelevel.gamestepid[i]];
            for (int j = 0; j < tempstep.enemy_id_num.Count; j++)
            {
                AIPool.instance.creat_AI(tempstep.enemy_id_num[j]);
            }
            for (int k = 0; k < tempstep.fri_id_num.Count; k++)
            {
                FriendPool.instance.creat_AI_Fri(tempstep.fri_id_num[k]);
            }
            //预生成飞机 并隐藏
            AIPool.instance.DisableAllAI();
            FriendPool.instance.DisableAllFri();
        }
    }

    #endregion
    /// <summary>
    /// Ends the running task, picks the component for TaskIDList[curtaskindex], gives it its step
    /// id and starts it. A steptype outside 0-5 matches no case and leaves CurTask as it was.
    /// </summary>
    public void ChangeTask()
    {
        if (CurTask != null)
        {
            CurTask.MyEnd();
        }

        
        switch (TaskIDList[curtaskindex])
        {        
            case 0:
                //起飞
                CurTask = takeofftask;
                break;
            case 1:
                //战斗——基础战斗 判断敌机是否击落 
                CurTask = fightingtask;
                break;
            case 2:
                //降落——基础降落 无敌人
                CurTask = landingtask;
                break;
            case 3:
                //飞向目标——类似降落机制 一段时间后准备降落
                CurTask = flytotask;
                break;
            case 4:
                //生存——生存一定的时间
                CurTask = survivaltask;
                break;
            case 5:
                //隐藏——隐藏类似生存 多加入干预事件 何时被敌方发现天敌方发现
                CurTask = hidetask;
                break; 
        }     
        // Must precede MyStart, which reads DataStep[stepid].
        CurTask.stepid = curgamelevel.gamestepid[curtaskindex];
        CurTask.MyStart();
        
        // Incremented only after starting, which is why level_update writes results at
        // curtaskindex - 1.
        curtaskindex += 1;
    }

    /// <summary>
    /// Maps chanllengeid 6-9 to a challenge component; any other id leaves CurTask as it was before
    /// MyStart is called.
    /// </summary>
    public void changechanllenge()
    {
        if (CurTask != null)
        {
            CurTask.MyEnd();
        }
        // Reset on every call so that only the FreeForAll case (id 9) leaves isInternalInjury
        // true.
        GlobalInf.isInternalInjury = false;
        switch (chanllengeid)
        {
                
            case 6:
                CurTask = survivalchanllenge;
                break;
            case 7:
                CurTask = teamdeathmatch;
                break;
            case 8:
                CurTask = defendthebase;
                break;
            case 9:
                CurTask = freeforall;
                GlobalInf.isInternalInjury = true;
                break;
            default:
                break;
        }
        CurTask.MyStart();
    }

    public void gameover(bool issucces)
    {
        // Stops the task, marks the player plane dead and raises both game-over flags; the flags
        // also stop further dispatch in Update.
        CurTask.MyEnd();
        PlaneMoveController.instance.isdied = true;
        is_gameover = true;
        GlobalInf.gameover = true;

        MonoInstance<AudioController>.instance.stopgamemusic();
        // Stored in a field because Invoke calls a method by name and cannot pass arguments.
        // Renaming UIgameover would silently break the delayed call.
        gamesucc = issucces;
        Invoke("UIgameover" ,3.5f);
    }

    /// <summary>
    /// 复活 游戏结束
    /// </summary>
    public void gameover_relive()
    {
        // Same teardown as gameover, but always a failure, and it shows the result UI at once
        // without the delay.
        CurTask.MyEnd();
        PlaneMoveController.instance.isdied = true;
        is_gameover = true;
        GlobalInf.gameover = true;

        MonoInstance<AudioController>.instance.stopgamemusic();
        gamesucc = false;
        UIgameover();
    }
    /// <summary>
    /// 结算动画 3S
    /// </summary>
    bool gamesucc = false;
    /// <summary>
    /// Reads GlobalInf.gamemode and GlobalInf.chanllengeid rather than this controller's copies.
    /// Only level mode uses gamesucc, and challenge ids outside 6-9 show nothing.
    /// </summary>
    public void UIgameover()
    {
        if (GlobalInf.gamemode == TASKMODE.level)
        {
            GameUIController.instance.enable_resultui_level(gamesucc);
        }
        else
        {
            switch (GlobalInf.chanllengeid)
            {
                
                case 6:
                    GameUIController.instance.enable_result_sur();
                    break;
                case 7:
                    GameUIController.instance.enable_result_tdm();
                    break;
                case 8:
                    GameUIController.instance.enable_result_dtb();
                    break;
                case 9:
                    GameUIController.instance.enable_result_ffa();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Returns the number of level tasks started so far, not the zero-based index of the current
    /// one.
    /// </summary>
    public int GetTasknum() { return curtaskindex; }

    /// <summary>
    /// Clears the static reference so that a later controller's Awake can register itself as
    /// instance.
    /// </summary>
    private void OnDestroy()
    {
        if (instance != null)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Evaluates each star rule in StarList, in order, into one result slot.
    /// </summary>
    public bool[] check_star()
    {
        bool[] result = new bool[3];
        for (int i = 0; i < 3; i++)
        {
            result[i] = onestar(StarList[i]);
        }
        return result;
    }

    public bool onestar(LevelStar ls)
    {
        switch (ls.type)
        {
            // Type 1 checks only the third task's result, TaskIsSuccess[2].
            case 1:
                if (TaskIsSuccess[2])
                    return true;
                break;
            case 2:
                // sontype is a percentage here. With sontype 80 the HP fraction must exceed 0.8,
                // and exactly 0.8 fails.
                if (plane_smothfollow.instance.GetHPpercent() > ls.sontype/100f)
                {
                    return true;
                }
                break;
            case 3:
                // Types 3 and 4 pass sontype to the pools' check_list_num and return its answer
                // directly.
                return AIPool.instance.check_list_num(ls.sontype);
            case 4:
                return FriendPool.instance.check_list_num(ls.sontype);
            case 5:
                // alltime is in seconds, so sontype 120 passes when the tasks took at most 120 s;
                // the comparison is inclusive.
                if (alltime <= (float)ls.sontype)
                {
                    return true;
                }
                break;
            case 6:
                // Passes as long as hide_find was never set.
                if (hide_find == false)
                {
                    return true;
                }
                break;
            case 7:
                if (speed_rate_flag)
                {
                    return true;
                }
                break;
            // Unknown types fall through to false.
            default:
                break;
        }
        return false;
    }
}
