/*
 * Pops a window showing the player's current rank icon, using the same forward and reversed
 * PopWinAnimation as the piece window, then returns to the game UI once closed. The rank sprite is
 * named from the level and rank name that GetExp returns.
 */
using UnityEngine;

public class ShowRankUI : MonoBehaviour
{
    public UIEventListener closebtn;
	public UISprite rankflag;
	public Animation scaleanima;
	private GameObject objui;
	private bool isshow;
	
    void Start()
    {
	    closebtn.onClick=OnClickcloseBtn;
    }
	public void enable(){
	   if(objui==null){
	      objui=this.gameObject;
	   }
	   UnityVersionUtil.SetActiveRecursive(objui, true);
	   isshow=true;
	   scaleanima["PopWinAnimation"].time=0;
       scaleanima["PopWinAnimation"].speed=1;
       scaleanima.Play();
	   expshow();
	}
    public void expshow()
    {
        int expnum=-1;
        expdata ed = GamePlayerprefs.instance.GetExp(expnum);
        if (ed.level >= 19)
        {
            rankflag.spriteName = "19." + ed.name;
                // Ranks 15 and above use a larger icon shifted 2 units left; lower ranks use a
                // smaller, centred icon.
                rankflag.SetDimensions(78, 67);
                rankflag.transform.localPosition = new Vector3(-2, -20, 0);
        }
        else
        {
            rankflag.spriteName = "" + ed.level + "." + ed.name;

            if (ed.level >= 15)
            {
                rankflag.SetDimensions(78, 67);
			    rankflag.transform.localPosition = new Vector3(-2, -20, 0);
            }
            else if (ed.level <= 14)
            {
                rankflag.SetDimensions(64, 70);
                rankflag.transform.localPosition = new Vector3(0, -20, 0);
            }
        }
    }
    public void OnClickcloseBtn(GameObject btn)
    {
	    if(!isshow){
		   return;
		}
		isshow=false;
		scaleanima["PopWinAnimation"].time=scaleanima.clip.length;
        scaleanima["PopWinAnimation"].speed=-1;
        scaleanima.Play();
	    // Deactivation waits for the reversed clip to finish.
	    Invoke("disable",scaleanima.clip.length);
    }
	public void disable(){
	       // Always returns to the game UI, unlike the piece window.
	       gamebackctl.instance.BackGameUIstate();
	    UnityVersionUtil.SetActiveRecursive(objui, false);
    }
}
