/*
 * Links rewarded-video ads to in-game rewards. Each LateUpdate it asks Adunion4Unity whether a
 * named video icon was clicked, then shows the matching video and registers that reward method as
 * the single pending callback. handleResult runs that callback when the native result parses to 1.
 * Coroutines started by name delay full-screen ads and icon display. Awake loads the free-plane
 * video counter from PlayerPrefs, and each plane reward saves it back.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AdVedioCallBack : MonoBehaviour
{
    /// <summary>
    /// Only one reward is pending at a time, and each SetCallback replaces it. It is not cleared
    /// after it runs, so a later result of 1 invokes it again.
    /// </summary>
    private Action callback;

    private static AdVedioCallBack mInstance;

	public static AdVedioCallBack Instance
	{
		get
		{
			return mInstance;
		}
	}

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;
        DontDestroyOnLoad(gameObject);
        InitFreePlaneState();
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        
        if (!String.IsNullOrEmpty(result))
        {
            // int.Parse throws on non-numeric text, and any number other than 1 is ignored.
            int error = int.Parse(result);
            if (error == 1)
            {
                Debug.Log("+++AdVedioCallBack");
                if (callback != null)
                {
                    callback();
                }
            }
        }
    }
    
    public void SetCallback(Action action)
    {
        callback = action;
        // In debug mode the reward is granted immediately without a video.
        if (Adunion4Unity.debug)
        {
            callback();
        }
    }

    /// <summary>
    /// Counts real time, so the wait still elapses while Time.timeScale is 0. "11" waits 3 s, "12"
    /// waits 3.6 s, and any other id waits 0.2 s.
    /// </summary>
    IEnumerator IEShowDelay(string adNumber)
    {
        Debug.Log("+++ IEnumerator IEShowDelay()");
        float delay;
        if (adNumber == "11")
        {
            delay = 3f;
        }
        else if (adNumber == "12")
        {
            delay = 3.6f;
        }
        else
        {
            delay = 0.2f;
        }
        float endTime = Time.realtimeSinceStartup +  delay;
        while (Time.realtimeSinceStartup < endTime)
        {
            yield return 0;
        }
        Adunion4Unity.Instance.ShowFullScreenAd(adNumber);
        Debug.Log("+++ Show Delay Ad after "+delay+" seconds");
    }

    public void ShowDelayFullScreen(string adNumber)
    {
         Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        // Started by string name so that CancelPauseAd can stop it by the same name. StopCoroutine
        // with that name stops every IEShowDelay running on this behaviour.
        StartCoroutine("IEShowDelay", adNumber);
    }

    public void CancelPauseAd()
    {
         Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine("IEShowDelay");
    }
	
	public bool needFreeBox = false;
	public bool needFreePlane = false;
	public bool needFreeCoin = false;
	public bool canRelive = true;
	
	public bool isfreeBoxReady = true;
	
	/// <summary>
	/// The aliases share values with the five base members, so IconType.coin and
	/// IconType.UpgradeIcon both reach the goldCoin case.
	/// </summary>
	public enum IconType
	{
		freeBox,
		goldCoin,
		timesReward,
		relive,
		freePlane,
		box = freeBox,
		ICON_BOX = freeBox,
		coin = goldCoin,
		UpgradeIcon = goldCoin,
		plane = freePlane,
		RELIVE = relive,
		Level = timesReward,
		GETREWARD = timesReward,
		Icon_2 = timesReward
	}
	
	/// <summary>
	/// An else-if chain, so at most one video is requested per frame, and the earlier checks win if
	/// several icons report a click.
	/// </summary>
	public void LateUpdate()
	{
		if(Adunion4Unity.Instance.ClickVideoByName("coin_icon"))
        {
            Adunion4Unity.Instance.ShowVideoAd("18");//coin
            SetCallback(VideoReward_500Coins);
        }
        else if(Adunion4Unity.Instance.ClickVideoByName("quintplereward_icon"))		
        {
            Adunion4Unity.Instance.ShowVideoAd("15");//五倍奖励
            SetCallback(VideoReward_Quintuple);
        }
		else if(Adunion4Unity.Instance.ClickVideoByName("doublereward_icon"))		
        {
            Adunion4Unity.Instance.ShowVideoAd("18");//双倍奖励
            SetCallback(VideoReward_Double);
        }
		else if(Adunion4Unity.Instance.ClickVideoByName("Gryphon_icon") || Adunion4Unity.Instance.ClickVideoByName("Flanker_icon") || Adunion4Unity.Instance.ClickVideoByName("coinAndDiamond_icon"))		
        {
            Adunion4Unity.Instance.ShowVideoAd("19");//战机免费解锁
            SetCallback(VideoReward_Plane);
        }
	}
	
	public void ShowDelayIcon(IconType type)
    {
        StartCoroutine("IEShowDelayIcon", type);
    }
	
	public void CancelShowDelayIcon()
    {
        StopCoroutine("IEShowDelayIcon");
    }

/////返回游戏前显示视频icon
    IEnumerator IEShowDelayIcon(IconType type)
    {
        // Defers the icon by one frame.
        yield return null;
        {
			switch(type)
			{
				case IconType.freeBox:
						if (isfreeBoxReady)
						{
							Adunion4Unity.Instance.ShowVideoIcon("freeBox_icon");
						}
						break;
						
				case IconType.goldCoin:
						Adunion4Unity.Instance.ShowVideoIcon("coin_icon","14",92, 87, 182, 210,true);
						break;
						
				case IconType.timesReward://英雄遇难界面
						// Range over ints yields 0–99, so 59 of 100 draws show the double-reward
						// icon and 41 show the quintuple one.
						if (UnityEngine.Random.Range(0,100) > 40)
						{
							Adunion4Unity.Instance.ShowVideoIcon("doublereward_icon","14",50, 99, 226, 92,true);
						}
						else
						{
							Adunion4Unity.Instance.ShowVideoIcon("quintplereward_icon");
						}
						break;
						
				case IconType.relive:
						if(canRelive == false)
						{
							break;
						}
						Adunion4Unity.Instance.ShowVideoIcon("relive_icon","21",50, 70, 298, 89,true);//复活
						break;
						
				case IconType.freePlane:
						// Checks plane 1 before plane 2. The icon name carries the current video
						// count, for example "Gryphon_icon1" after one watched video.
						if(MenuPlayerprefs.instance.DS_Plane[1].islock != 0)
						{
							Adunion4Unity.Instance.ShowVideoIcon("Gryphon_icon" + curPlaneState,"19",99, 20, 318, 191,true);
						}
						else if(MenuPlayerprefs.instance.DS_Plane[2].islock != 0)
						{
							Adunion4Unity.Instance.ShowVideoIcon("Flanker_icon" + curPlaneState,"19",99, 20, 318, 191,true);
						}
						else
						{
							Adunion4Unity.Instance.ShowVideoIcon("coinAndDiamond_icon","19",99, 20, 318, 191,true);
						}
						break;

			}
        }
    }
	
	/// <summary>
	/// Each launch hides the free-box icon option and restores it after 300 seconds of scaled game
	/// time.
	/// </summary>
	IEnumerator Freezer()//fr可以可用此类方法冻结物品，产生可重复任务
	{
		isfreeBoxReady = false;
		yield return new WaitForSeconds(300f);
		isfreeBoxReady = true;
	}
	
	public void FreezerLauncher()
	{
		StartCoroutine("Freezer");
	}
	
	public void VideoReward_500Coins(){
            MenuPlayerprefs.instance.AddMoney(500,false);
            string msg = "Congratulations!Get reward: Gold X"+500+".";
            Adunion4Unity.Instance.Toast(msg);
	}
	/// <summary>
	/// Adds each mission amount once more, and the toast reports the doubled totals.
	/// </summary>
	public void VideoReward_Double()
	{
		Adunion4Unity.Instance.HiddenVideoIcon();
		GamePlayerprefs.instance.add_diamond(mission_diamonds);
		GamePlayerprefs.instance.add_money(mission_coins);
		GamePlayerprefs.instance.add_exp(mission_exp);
		string msg = string.Format("Congratulations! Get a double rewards, Coin: {0}, Diamond: {1}, Exp:{2}", mission_coins*2, mission_diamonds*2, mission_exp*2);
		Adunion4Unity.Instance.Toast(msg);
	}
	/// <summary>
	/// Adds four more of each mission amount. With mission_coins = 100, add_money receives 400 and
	/// the toast reports 500.
	/// </summary>
	public void VideoReward_Quintuple()
	{
		Adunion4Unity.Instance.HiddenVideoIcon();
		GamePlayerprefs.instance.add_diamond(mission_diamonds*4);
		GamePlayerprefs.instance.add_money(mission_coins*4);
		GamePlayerprefs.instance.add_exp(mission_exp*4);
		string msg = string.Format("Congratulations! Get a quintple rewards, Coin: {0}, Diamond: {1}, Exp:{2}", mission_coins*5, mission_diamonds*5, mission_exp*5);
		Adunion4Unity.Instance.Toast(msg);
	}
	
	/// <summary>
	/// Videos watched toward the next locked plane, persisted under "curPlaneState".
	/// </summary>
	public int curPlaneState = 0;
	public void InitFreePlaneState()
	{
		curPlaneState = PlayerPrefs.GetInt("curPlaneState",0);
	}
	/// <summary>
	/// Plane 1 needs three videos and plane 2 needs five. Each call increments the counter; for
	/// plane 1, the second video leaves a toast saying 1 more. Reaching the threshold unlocks the
	/// plane and resets the counter to 0. Once both planes are unlocked, each video gives 1000
	/// coins and 2 diamonds.
	/// </summary>
	public void VideoReward_Plane()//关卡免费解锁战机
	{
		if(MenuPlayerprefs.instance.DS_Plane[1].islock != 0)//无法解锁格莱菲恩
		{
			curPlaneState ++;
			if(curPlaneState>=3)
			{
				VideoReward_Plane1();
				curPlaneState = 0;
			}
			else
			{
				string msg = "You need watch " + (3-curPlaneState) + " more videos!";
				Adunion4Unity.Instance.Toast(msg);
			}
		}
		else if(MenuPlayerprefs.instance.DS_Plane[2].islock != 0)//无法解锁X
		{
			curPlaneState ++;
			if(curPlaneState>=5)
			{
				VideoReward_Plane2();
				curPlaneState = 0;
			}
			else
			{
				string msg = "You need watch " + (5-curPlaneState) + " more videos!";
				Adunion4Unity.Instance.Toast(msg);
			}
		}
		else//2个飞机都解锁了
		{
			MenuPlayerprefs.instance.AddMoney(1000,false);
            MenuPlayerprefs.instance.AddDiamod(2,false);
            string msg = string.Format("Congratulations! Get reward, Coin: {0}, Diamond: {1}", 1000, 2);
			Adunion4Unity.Instance.Toast(msg);
		}
		PlayerPrefs.SetInt("curPlaneState",curPlaneState);
		// Re-shows the plane icon so that its name reflects the new count.
		ShowDelayIcon(IconType.freePlane);
	}
	public void VideoReward_Plane1()
	{
		MenuPlayerprefs.instance.save_plane_lock (1);
        GarageUI.instance.planelock[1].enabled=false;
        GarageUI.instance.planeinfo_show(1);
        string msg = "Congratulations!Get Gryphon.Enjoy now!";
		Adunion4Unity.Instance.Toast(msg);
	}
	public void VideoReward_Plane2()
	{
		MenuPlayerprefs.instance.save_plane_lock (2);
        GarageUI.instance.planelock[2].enabled=false;
        GarageUI.instance.planeinfo_show(2);
        string msg = "Congratulations!Get Flanker-X.Enjoy now!";
		Adunion4Unity.Instance.Toast(msg);
	}

	/// <summary>
	/// Base amounts for the double and quintuple rewards; while they are 0, those rewards add
	/// nothing.
	/// </summary>
	public int mission_coins = 0;
	public int mission_diamonds = 0;
	public int mission_exp = 0;
}
