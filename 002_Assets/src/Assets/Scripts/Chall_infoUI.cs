/*
 * Shows a pop-up describing a challenge mode. enable picks the title, rules text and up to three
 * reward pieces for a mode index, then plays the pop animation forward. The close button plays the
 * same animation backward, and after one clip length disable restores the menu state and hides the
 * window. The isshow flag links the two, so closing acts once per opening.
 */
using System.Collections.Generic;
using UnityEngine;


public class Chall_infoUI : MonoBehaviour
{
	//挑战模式消息弹出窗
	public UIEventListener closebtn;
	public Animation scaleanima;
	public UILabel name_label;
	public UILabel info_label;
	public Piece_item[] pieceitem;
	public GameObject[] pieceobj;
	private GameObject objui;
	private bool isshow;

	private List<PieceData> getpiecelist = new List<PieceData>();
	private string[] infocontent = new string[]{
		"1.There are 20 rounds enemy.\n2.Hold on as long as you can.\n3.You can earn diamonds, lots of experiences and even the pieces.",
		"1.It's team competition mode.\n2.Fight with your teammates.\n3.You can earn diamonds, lots of experiences and even the pieces.",
		"1.Your target is the enemy's buildings.\n2.Destroy the enemy's buildings and protect yours.\n3.You have 5 mins.\n4.You can earn diamonds, lots of experiences and even the pieces.",
		"1.All planes are enemies!\n2.You have 5 mins to fight.\n3.You can earn diamonds, lots of experiences and even the pieces."
	};
	
	// Use this for initialization
	void Start ()
	{
	    closebtn.onClick = OnClickcloseBtn;
	}
	
	//参数 模式对应
	public void enable(int challindex)
	{
		if (objui == null) {
			objui = gameObject;
		}
		UnityVersionUtil.SetActiveRecursive(objui, true);
		// Rewinding to time 0 with speed 1 replays the pop-in from its start on each opening.
		scaleanima ["PopWinAnimation"].time = 0;
		scaleanima ["PopWinAnimation"].speed = 1;
        scaleanima.Play();
        switch(challindex)
        {
	        case 6:name_label.text = "Survival";break;
	        case 7:name_label.text = "Team Death Match";break;
	        case 8:name_label.text = "Defend The Base";break;
	        case 9:name_label.text = "Free For All";break;
        }
        // Indexes 6 to 9 map to entries 0 to 3; for example, 8 reads the base-defence text at
        // index 2.
        info_label.text=infocontent[challindex-6];
        
        //奖励部分赋值
        getpiecelist = MenuDataController.instance.GetChallgePiece(challindex);
        // Three slots are filled, so pieceitem and pieceobj need at least three entries; with two
        // pieces, slots 0 and 1 show and slot 2 hides, and pieces past the third are not shown.
        for(int i=0; i<3; i++){
        	if(i<getpiecelist.Count){
        		pieceitem[i].enable(getpiecelist[i],1);
        		NGUITools.SetActive(pieceobj[i], true);
        	}else{
        		NGUITools.SetActive(pieceobj[i], false);
        	}
        }
        isshow = true;
    }

	public void OnClickcloseBtn(GameObject btn)
	{
		// Ignores clicks before enable or while a close is already under way, so disable is
		// scheduled only once.
		if (!isshow) return ;
		isshow = false;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		// Starting at the clip's end with speed -1 plays the pop animation in reverse.
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
		scaleanima["PopWinAnimation"].speed = -1;
		scaleanima.Play();
		Invoke("disable",scaleanima.clip.length);
	}


	public void disable()
	{
		scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		MenuBackController.instance.BackMenuUIstate();
		// objui is only assigned in enable, so this depends on enable having run first.
		UnityVersionUtil.SetActiveRecursive(objui, false);
	}
}
