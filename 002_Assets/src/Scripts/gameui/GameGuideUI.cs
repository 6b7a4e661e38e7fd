/*
 * Drives the tutorial overlay. stepstart hides the battle HUD controls. Each step method then
 * shows one or more of them again and moves a pointing finger next to the control being taught;
 * for the joystick it also places a direction arrow. The markers are re-parented under the
 * highlighted control's parent, so their offsets are in that control's local space.
 * disappear_finger and disappear_dir fade the markers out and return them to panelparent. enable
 * caches the root object that disable later hides.
 */
using UnityEngine;

public class GameGuideUI : MonoBehaviour {
	
	//新手引导的界面
	
	public UIPanel curpanel;
	public Transform fingerflag;
	public UIWidget fingerwi;
	public Transform panelparent;
	public Transform dirflag;//方向箭头
	public UIWidget dirwi;//箭头的透明度
	public Transform curshow;//当前要显示的位置
	public Transform oldparent;
	public int curstepindex;
	
	GameObject uiobj;
	
	public GameObject gunweaponobj;
	public GameObject missileobj;
	public GameObject minimapobj;
	public GameObject joystickobj;
	public GameObject speedobj;
	public GameObject pauseobj;
	public GameObject midviewobj;
	public GameObject setobj;
	
	public TweenPosition fingeranima;
	
	public void stepstart()
	{
		NGUITools.SetActive(gunweaponobj,false);
		NGUITools.SetActive(missileobj,false);
		NGUITools.SetActive(minimapobj,false);
		NGUITools.SetActive(joystickobj,false);
		NGUITools.SetActive(speedobj,false);
		NGUITools.SetActive(pauseobj,false);
		NGUITools.SetActive(midviewobj,false);
		NGUITools.SetActive(setobj,false);
	}
	
	public void step1()
	{
		enable();
		NGUITools.SetActive(speedobj,true);
		NGUITools.SetActive(midviewobj,true);
		curshow = speedobj.transform;
		fingerflag.parent = curshow.parent;
		// The offset is in the speed control's local units: 30 up and 10 right of it, tilted 36
		// degrees about z.
		fingerflag.localPosition = curshow.localPosition + Vector3.up*30+Vector3.right*10;
		fingerflag.localRotation = Quaternion.Euler(new Vector3(0,0,36));
		fingerwi.alpha = 1;
		
	}
	
	public void step2()
	{
		
		NGUITools.SetActive(joystickobj,true);
		curshow = joystickobj.transform;
		dirflag.parent = curshow.parent;
		// The arrow sits 32 units above the finger (132 against 100). Both are 125 to the right of
		// the joystick.
		dirflag.localPosition = curshow.localPosition + new Vector3(125,132,0);
		
		fingerflag.parent = curshow.parent;
		fingerflag.localPosition = curshow.localPosition + new Vector3(125,100,0);
		fingerflag.localRotation = Quaternion.Euler(Vector3.zero);
		
		dirwi.alpha = 1;
		fingerwi.alpha = 1;
		
		fingeranima.PlayForward();
		
		// Deactivating and then reactivating both markers makes Unity run OnDisable and OnEnable
		// again on their components.
		NGUITools.SetActive(dirflag.gameObject,false);
		NGUITools.SetActive(fingerflag.gameObject,false);
		
		NGUITools.SetActive(dirflag.gameObject,true);
		NGUITools.SetActive(fingerflag.gameObject,true);
	}
	
	public void step3()
	{
		// Stops the finger tween that step2 started, before the minimap is revealed.
		fingeranima.enabled = false;
		NGUITools.SetActive(minimapobj,true);
	}
	
	public void step4()
	{
		
		NGUITools.SetActive(gunweaponobj,true);
		NGUITools.SetActive(missileobj,true);
		
	}
	
	public void step4_gun()
	{
		
		NGUITools.SetActive(gunweaponobj,true);
		
		curshow = gunweaponobj.transform;
		fingerflag.parent = curshow.parent;
		// Places the finger 20 units below the weapon button, with no rotation.
		fingerflag.localPosition = curshow.localPosition - Vector3.up*20;
		fingerflag.localRotation = Quaternion.Euler(Vector3.zero);
		fingerwi.alpha = 1;
		
	}
	
	public void step4_missile()
	{
		
		NGUITools.SetActive(missileobj,true);
		
		curshow = missileobj.transform;
		fingerflag.parent = curshow.parent;
		fingerflag.localPosition = curshow.localPosition - Vector3.up*20;
		fingerflag.localRotation = Quaternion.Euler(Vector3.zero);
		fingerwi.alpha = 1;
		
	}
	
	public void enable()
	{
		if(uiobj==null)
		{
			uiobj = gameObject;
		}
		NGUITools.SetActive(uiobj,true);
	}
	
	public void disappear_finger()
	{
		fingerwi.alpha = 0;
		// Fades the finger out and moves it back under panelparent, out of the control's
		// hierarchy.
		fingerflag.parent = panelparent;
	}
	
	public void disappear_dir()
	{
		dirwi.alpha = 0;
		dirflag.parent = panelparent;
	}
	
	public void disable()
	{
		// Relies on uiobj having been cached by an earlier call to enable.
		NGUITools.SetActive(uiobj,false);
	}
}
