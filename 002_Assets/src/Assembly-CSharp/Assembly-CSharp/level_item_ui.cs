/*
 * Drives one level button on a level-select screen. showUI takes the earned star count and the
 * highest reached level, picks a normal or greyed battle icon from battletype, shows or hides the
 * stars, and records whether the level is locked. The click handler, hooked up in Start, reads
 * that state to either play a hit sound and show the level-locked message or open the start screen
 * for levelnum.
 */
using UnityEngine;
using System.Collections.Generic;

public class level_item_ui : MonoBehaviour
{
	private bool islock;

	public int levelnum;

	public int battletype;

	public UIEventListener levelbtn;

	public UISprite battleflag;

	public UISprite lockflag;

	public List<GameObject> starobj;

	public List<UISprite> startrueflag;

	public bool runflag;

	public UILabel namelabel;

	private void Start()
	{
		levelbtn.onClick += OnClicklevelBtn;
	}

	public void showUI(int num, int curlevel)
	{
		// A level is open when its number is at most curlevel, e.g. with curlevel 3, level 3 is
		// open and level 4 is locked.
		if (levelnum <= curlevel)
		{
			islock = false;
			// A battletype outside 1 to 3 leaves the sprite name unchanged.
			switch (battletype)
			{
			case 1:
				battleflag.spriteName = "ZY_biaoZhiFeiJi";
				break;
			case 2:
				battleflag.spriteName = "ZY_biaoZhiJianZhu";
				break;
			case 3:
				battleflag.spriteName = "ZY_biaoZhiZhanJian";
				break;
			}
			// The first num flags light up: num 2 with three flags enables flags 0 and 1 and
			// disables flag 2.
			for (int i = 0; i < startrueflag.Count; i++)
			{
				if (i < num)
				{
					startrueflag[i].enabled = true;
				}
				else
				{
					startrueflag[i].enabled = false;
				}
			}
			lockflag.enabled = false;
			return;
		}
		islock = true;
		switch (battletype)
		{
		case 1:
			battleflag.spriteName = "ZY_biaoZhiFeiJiHui";
			break;
		case 2:
			battleflag.spriteName = "ZY_biaoZhiJianZhuHui";
			break;
		case 3:
			battleflag.spriteName = "ZY_biaoZhiZhanJianHui";
			break;
		}
		for (int j = 0; j < starobj.Count; j++)
		{
			NGUITools.SetActive(starobj[j], false);
		}
		lockflag.enabled = true;
	}

	public void OnClicklevelBtn(GameObject btn)
	{
		// islock starts false, so a click before any showUI call opens the start screen.
		if (islock)
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_pophit, 0f);
			MenuUIController.instance.enable_hitinfoui(hitinfoid.levellock, null);
		}
		else
		{
			MonoInstance<AudioController>.instance.play(AudioType.UI_BTN, 0f);
			MenuUIController.instance.enable_startui(levelnum);
		}
	}
}
