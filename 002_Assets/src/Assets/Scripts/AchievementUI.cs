/*
 * Refreshes every achievement row after re-reading saved achievement data and records the first
 * claimable row in showitem. enable() then scrolls toward that row; hintenable() only reports
 * whether any row is claimable.
 */
using UnityEngine;
using System.Collections;

public class AchievementUI : MonoBehaviour {

	public Achi_item[] items;	
	
	public UIScrollBar barbarbar;	
	
	public	int	showitem;	
		
	public void enable()
	{		
		showitem = -1;
		
		MenuPlayerprefs.instance.readachievement();
		
		for(int i = 0; i < items.Length; i++)
		{
			if(items[i].enable(i) && showitem == -1)
			{
				showitem = i;
			}
		}		
		
		StartCoroutine(setbegin());
	}
	
	public bool hintenable()
	{
		bool	result = false;
		showitem = -1;
		
		MenuPlayerprefs.instance.readachievement();
		
		for(int i = 0; i < items.Length; i++)
		{
			if(items[i].enable(i) && showitem == -1)
			{
				showitem = i;
				result = true;
			}
		}		
				
		return result;
	}
	
	IEnumerator setbegin()
	{		
		int i;
		for(i = 0; i < 2; i++)		
			yield return 0;		
		
		// Runs two frames after the rows update; for example, with 18 rows and showitem 5, the
		// value is 3 / 15 = 0.2.
		barbarbar.value = (float)(showitem - 2) / (float)(items.Length - 3);		
	}	
}
