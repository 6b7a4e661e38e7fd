/*
 * Handles in-app purchase results that arrive as comma-separated text and turns them into an
 * ad-free flag and a one-shot string callback. handleResult parses the result, CheckADFree writes
 * NoAds to PlayerPrefs, and a callback registered through SetCallback receives the third field
 * once and is then cleared. Awake sets the static instance and keeps the object across scene
 * loads.
 */
using UnityEngine;
using System;

public class AdPayCallback : MonoBehaviour
{
	private Action<string> callback_Str;
	private Action<int> callback_Int;
	
	public static int payId = 0;
	public static string payStr = "";

    private static AdPayCallback mInstance;
	public static AdPayCallback Instance
	{
		get
		{
			return mInstance;
		}
	}

	void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;
		DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A result whose first field is "1" must carry an integer id and a third field. For example,
    /// "1,3,gold" sets NoAds through id 3 and passes "gold" to the string callback.
    /// </summary>
    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);
        
        if (!string.IsNullOrEmpty(result))
        {
            string[] results = result.Split(',');
            if (results[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : " + results[1]);
                Debug.Log("+++AdPayCallback payStr : " + results[2]);

                CheckADFree(int.Parse(results[1]));

                if (null != callback_Int || null != callback_Str)
                {
                    callback_Str(results[2]);
                    callback_Int = null;
                    callback_Str = null;
                }
            }
        }
    }
    
    /// <summary>
    /// When Adunion4Unity.debug is set, the action runs at once with the static payStr and no
    /// purchase is made.
    /// </summary>
    public void SetCallback(Action<string> action)
    {
        callback_Str = action;
        if (Adunion4Unity.debug)
        {
            action(payStr);
        }
    }
    
    public void SetCallback(Action<int> action)
    {
        callback_Int = action;
    }
    
    public void CheckADFree(int payID)
    {
		// Ids 0 and 6 leave the flag untouched; any other id stores NoAds = 1.
		if (!((payID == 0) || (payID == 6)))
		{
		   PlayerPrefs.SetInt("NoAds", 1);
		}
    }
}
