/*
 * Wraps two Java classes reached through Unity's AndroidJavaClass, one for ads and one for
 * payment, behind a lazily built singleton. On first access, Init looks up both classes and the
 * current activity and calls their startup hooks. It also creates two GameObjects, hands their
 * names to the Java side as handle names, and attaches the AdVedioCallBack and AdPayCallback
 * components to them. Most public methods forward to static Java methods; banner and full-screen
 * calls are skipped when the PlayerPrefs key "NoAds" is non-zero. Daily-bonus bookkeeping lives in
 * PlayerPrefs, keyed on seconds counted from 1970.
 */
using UnityEngine;
using System;

public class Adunion4Unity
{
    
    private readonly string AndroidAdClassName = "com.offsdkcallaside.UnityCallOffAside";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    private readonly string AndroidPayClassName = "paycom.payasideoff.PayCallAsideOff";
    
    private static Adunion4Unity mInstance;
    private AndroidJavaClass mAndroidAdClass;
    private AndroidJavaClass mAndroidPayClass;
    private AndroidJavaObject mActivity;
    private AndroidJavaObject mWindow;

    public static readonly bool debug = false;
    
    public static Adunion4Unity Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Adunion4Unity();
                // Init runs only on the first Instance access, so the Java hooks and both callback
                // GameObjects are created once per app run.
                mInstance.Init();
            }
            return mInstance;
        }
    }

    private void Init()
    {
        if (null == mAndroidAdClass)
        {
            mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
        }
        if (null == mAndroidPayClass)
        {
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
        }
        if (null == mActivity)
        {
            // The using block releases only the UnityPlayer class reference; the currentActivity
            // object read from it stays in mActivity for every later call.
            using (var UnityClass = new AndroidJavaClass(UnityPlayerName))
            {
                mActivity = UnityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
        // Both startup hooks need the activity, so they are skipped if it could not be read.
        if (mAndroidAdClass != null && mActivity != null) {
            mAndroidAdClass.CallStatic("init", mActivity);
        }
        if (mAndroidPayClass != null && mActivity != null) {
            mAndroidPayClass.CallStatic("onCreate",mActivity);
        }
        if (mWindow == null && mActivity != null) {
            mWindow = mActivity.Call<AndroidJavaObject>("getWindow");
        }
        
        
        // Only the object's name is passed to the Java side; the component is added to the same
        // object right after.
        GameObject vedioCallBackGO = new GameObject();
        vedioCallBackGO.name = "AdVedioCallBack";
        SetHandleName(vedioCallBackGO.name);
        vedioCallBackGO.AddComponent<AdVedioCallBack>();
        
        GameObject payCallBackGO = new GameObject ();
        payCallBackGO.name = "PayCallback";
        if (mAndroidPayClass != null)
        {
         mAndroidPayClass.CallStatic("setHandleName", payCallBackGO.name);
        }
        
		payCallBackGO.AddComponent<AdPayCallback>();
    }

    void SetHandleName(string name)
    {
        // The ad class's setHandleName takes the activity as well as the name, while the pay
        // class's version in Init takes the name alone.
        mAndroidAdClass.CallStatic("setHandleName", mActivity,name);
    }

    /// <summary>
    /// Shows the banner.
    /// </summary>
    /// <param name="position">Position.</param>
    public void ShowBanner(string position)
    {
        // A missing key reads as 0, so banners show until "NoAds" is set to any non-zero value.
        int noads = PlayerPrefs.GetInt("NoAds", 0);
        if (noads != 0)
            return;

        Debug.Log("+++ ShowBanner: " + position);
        mAndroidAdClass.CallStatic("showBanner", mActivity, position);
    }

    public void CloseBanner()
    {
        mAndroidAdClass.CallStatic("closeBannerAd", mActivity);
    }
    
    /// <summary>
    /// Shows the full screen ad.
    /// </summary>
    public void ShowFullScreenAd(string type)
    {
        int noads = PlayerPrefs.GetInt("NoAds", 0);
        if (noads != 0)
            return;

        Debug.Log("+++ ShowFullScreenAd: " + type);

        // With debug set, the request stops after logging and never reaches Java.
        if (debug)
        {
            return;
        }
        
        mAndroidAdClass.CallStatic("showFullAd",mActivity,type);
    }
    
    /// <summary>
    /// Shows the video ad.
    /// </summary>
    public void ShowVideoAd(string type)
    {
        // Video ads do not check "NoAds", unlike banner and full-screen ads.
        Debug.Log("+++ ShowVideoAd: " + type);
        
        if (debug)
        {
            return;
        }
		
        mAndroidAdClass.CallStatic("showVideo",mActivity,type);
    }
    
    /// <summary>
    /// Mores the game.
    /// </summary>
    public void MoreGame()
    {
        mAndroidAdClass.CallStatic("MoreGame", mActivity, "moregame");
    }
    
    /// <summary>
    /// Exits the game.
    /// </summary>
    public void ExitGame()
    {
         // The full-screen ad "13" goes first and is still subject to "NoAds"; the exit dialog
         // with its fixed question follows whether or not that ad showed.
         ShowFullScreenAd("13");
         if (mAndroidAdClass != null)
             {
                 Debug.Log("+++ ExitGame: ");
                 mAndroidAdClass.CallStatic("showExitDialog", mActivity,"Are you sure exit game?");
             }
    }
    
    /// <summary>
    /// Toast the specified msg.
    /// </summary>
    /// <param name="msg">Message.</param>
    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        // showAlertDialog is called with the message only, without the activity.
        mAndroidAdClass.CallStatic("showAlertDialog",msg);
    }
    
    /// <summary>
    /// Pay the specified payid and payStr.
    /// </summary>
    /// <param name="payid">Payid.</param>
    /// <param name="payStr">PayStr.</param>
    public void Pay(int payid, string payStr)
    {
        Debug.Log("+++ pay id: " + payid);
        Debug.Log("+++ pay Str: " + payStr);

        if (debug)
        {
            // In debug mode the id and string are stored on AdPayCallback's static fields instead
            // of being sent to doCharge.
            AdPayCallback.payId = payid;
            AdPayCallback.payStr = payStr;
            return;
        }

        if (mAndroidPayClass != null)
        {
            mAndroidPayClass.CallStatic("doCharge",payid, payStr);
        }
    }
	
    public void ShowVideoRewardDlg (int coin, int diamond, int exp)
    {
        // Values are doubled before display, e.g. coin 50, diamond 10, exp 20 shows Coin: 100,
        // Diamond: 20, Exp:40.
        string msg = string.Format("Congratulations! Get a double rewards, Coin: {0}, Diamond: {1}, Exp:{2}", coin*2, diamond*2, exp*2);
        Toast(msg);
    }
    
    public void ShowVideoRewardDlg (int coin, int exp)
    {
        string msg = string.Format("Congratulations! Get a double rewards,  Coin: {0}, Exp:{1}", coin*2, exp*2);
        Toast(msg);
    }

    /// <summary>
    /// This overload shows the amount as given, not doubled, labelled as coins or diamonds by the
    /// flag.
    /// </summary>
    public void ShowVideoRewardDlg (int coin, bool ifCoin)
    {
        if (ifCoin)
        {
            string msg = string.Format ("Congratulations! Get rewards, Coin: {0}", coin);
            Toast (msg);
        }
        else
        {
            string msg = string.Format ("Congratulations! Get rewards, Diamon: {0}", coin);
            Toast (msg);
        }
    }

    /// <summary>
    /// Lets CheckInVideoIconArea return false without calling Java when no icon is up.
    /// </summary>
    private bool isShowVideoIcon = false;
	
    /// <summary>
    /// Static and read by CheckInVideoIconArea and ClickVideoByName to tell which icon a tap
    /// belongs to.
    /// </summary>
    public static string iconName="";

    public void ShowVideoIcon (string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        Debug.Log ("+++ showvideoicon: " + imgName);
        isShowVideoIcon = true;
        iconName = imgName;
        mAndroidAdClass.CallStatic ("showVideoIcon", imgName, position, x, y, w, h, animation);
    }
    
    public void HiddenVideoIcon()
    {
        // A pending delayed icon in AdVedioCallBack is cancelled first, so it cannot reappear
        // after this hide.
        AdVedioCallBack.Instance.CancelShowDelayIcon();
        isShowVideoIcon = false;
        iconName = "";
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }
    
    public void ShowVideoIcon()
    {
        ShowVideoIcon("doublereward_icon", "14", 50, 105, 226, 165, true);
    }
    
    public void ShowVideoIcon (string imgName)
    {
        // The layout is chosen by name, and the exact "quintplereward_icon" test runs before the
        // "piece" substring test. For example, "freeBox_icon" gets position "18" at 249x150 with
        // animation, a name like "gold_piece" gets "17" at 800x520 without animation, and any
        // other name gets "14".
        if (imgName.Equals ("freeBox_icon") || imgName.Equals ("boxInvalid_icon"))
        {
            //ios 320*480
            ShowVideoIcon (imgName, "18", 50, 100, 249, 150, true);
        }
        else if (imgName.Equals ("quintplereward_icon"))
        {
            ShowVideoIcon (imgName, "15", 50, 2, 800, 520, false);
        }
        else if (imgName.Contains ("piece"))
        {
            ShowVideoIcon (imgName, "17", 50, 50, 800, 520, false);
        }
        else
        {
            ShowVideoIcon (imgName, "14", 102, 35, 226, 165, true);
        }

    }
    
    public static readonly int cd = 60;
    public static float lastIcon = 0f;
    
    public bool CheckInVideoIconArea()
    {
        if (!isShowVideoIcon)
            return false;
            
        // Only the first touch in its Began phase is tested, so a held finger is checked once, not
        // every frame.
        if (Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began)
        {
            float x = Input.GetTouch (0).position.x;
            float y = Input.GetTouch (0).position.y;
            bool flag = mAndroidAdClass.CallStatic<bool> ("checkVideoIconClick", x, y);
            Debug.Log ("+++ CheckInVideoIconArea : x: " + x + " y: " + y+ "flag: " + flag);
            // A tap that misses hides only the large icons (quintplereward or any "piece" one);
            // other icons stay up.
            if (!flag && (iconName.Equals("quintplereward_icon") || iconName.Contains("piece")))
            {
                HiddenVideoIcon();
            }
            return flag;
        }
        return false;
    }
    
    public void ShowDelayFullScreen (string adNumber)
    {
        AdVedioCallBack.Instance.ShowDelayFullScreen (adNumber);
    }
    
    public void CancelPauseAd ()
    {
        AdVedioCallBack.Instance.CancelPauseAd ();
    }
    
    public string GetPayString(int payId)
    {
        return Platform.coinSkus[payId];
    }

    public long GetFakeServerTime()
    {
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime (new DateTime (1970, 1, 1, 0, 0, 0, 0));
        // Ticks are 100 ns units, so dividing by 10,000,000 gives whole seconds since the 1970
        // start time.
        long time = ((DateTime.Now.Ticks - startTime.Ticks) / 10000000);
        Debug.Log ("+++ Fake Server Time: " + time);
        return time;
    }

    public bool IsCanShowDailyBonus()
    {
        Debug.Log("+++  Enter IsCanShowDailyBonus");
        // Compares against one day (86,400 s). With no stored claim the key reads 0, so the first
        // check is true.
        return ((Instance.GetFakeServerTime() - PlayerPrefs.GetInt("LastBonusTimeTicks", 0)) > 86400);
    }

    public int GetDailyBonusDay()
    {
        Debug.Log("+++  Enter GetDailyBonusDay");
        // Counts claims made so far, starting at 0.
        int Bonusday = PlayerPrefs.GetInt("Bonusday", 0);
        return Bonusday;
    }

    public void SetDailyBonusDayAndTime ()
    {
        Debug.Log("+++  Enter SetDailyBonusDayAndTime");

        PlayerPrefs.SetInt ("LastBonusTimeTicks", (int)(Instance.GetFakeServerTime ()));
        int Bonusday = PlayerPrefs.GetInt ("Bonusday", 0);
        Bonusday++;
        PlayerPrefs.SetInt ("Bonusday", Bonusday);
    }
    
    public bool ClickVideoByName(string name)
    {
        // The tap must hit the icon, and the shown icon's name must contain the given text; for
        // example, "piece" matches any piece icon.
        return CheckInVideoIconArea() && iconName.Contains(name);
    }
}
