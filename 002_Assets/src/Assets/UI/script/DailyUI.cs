/*
 * Lists daily tasks. enable and hintenable both reload task data and record the first item whose
 * enable returns true, and enable then scrolls the bar toward it.
 */
using UnityEngine;
using System.Collections;

public class DailyUI : MonoBehaviour
{
	public daily_item[] items;
	public UIScrollBar barbarbar;
	public int showitem;
	
	
	public void enable ()
	{  
		showitem = -1;
		MenuPlayerprefs.instance.readdailytask();
		for (int i = 0; i<items.Length; i++) {
			if(items[i].enable(i)&&showitem==-1)showitem = i;
		}
		StartCoroutine(setbegin());
	}
	public bool hintenable ()
	{  
		bool flag = false;
		showitem = -1;
		MenuPlayerprefs.instance.readdailytask();
		for (int i = 0; i<items.Length; i++) {
			if(items[i].enable(i)&&showitem==-1)
			{
				showitem = i;
				flag = true;
			}
		}
		return flag;
	}
	IEnumerator setbegin()
	{
		int i = 0;
		while(i<2)
		{
			yield return 0;
			i++;			
		}
		// With 10 items and showitem 5, the value is 3/7. When no item qualifies, showitem stays
		// -1 and gives -3/7.
		barbarbar.value = (float)(showitem-2)/(float)(items.Length-3);
	}
}
