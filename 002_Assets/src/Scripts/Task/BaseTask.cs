/*
 * Holds the shared state of one task step and the lifecycle hooks that TasksController drives.
 * MyStart resets the result flags, the four numbered flags and the timer, then loads cur_step;
 * MyUpdate runs each frame, and MyEnd clears FinishState and cur_step.
 */
using UnityEngine;

public class BaseTask : MonoBehaviour
{
    [HideInInspector]
    public bool isSuccess;
    public bool FinishState;//任务结束状态  
    [HideInInspector]
    public bool one;
    [HideInInspector]
    public bool two;
    [HideInInspector]
    public bool three;
    [HideInInspector]
    public bool four;
    /// <summary>
    /// 相关判断计时器
    /// </summary>
    [HideInInspector]
    public float stoptime;
    [HideInInspector]
    public bool timebegin;
    public float TimeCal = 300;
    public int stepid;
    public GameStep cur_step;

    public virtual void MyUpdate() { }

    public virtual void MyStart()
    {
        FinishState = false;
        timebegin = true;
        isSuccess = false;
        stoptime = 0;
        one = false;
        two = false;
        three = false;
        four = false;
        // stepid must be set before this call. TasksController.ChangeTask assigns it immediately
        // before calling MyStart.
        cur_step = DataController.instance.DataStep[stepid];
    }

    public virtual void MyEnd()
    {
        FinishState = false;
        cur_step = null;
    }

    public virtual void timeone()
    {
    }

    public virtual void timetwo()
    {
    }

    public virtual void timethree()
    {
    }

    public virtual void timefour()
    {
    }
    
}
