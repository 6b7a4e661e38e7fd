/*
 * Pop-up panel that fills each piece slot from MenuDataController.piecedata by matching index when
 * it starts. enable plays PopWinAnimation forward, and a close click plays it backwards. After the
 * clip's length, disable shrinks the panel, restores the menu state and deactivates the panel.
 */
using UnityEngine;

public class boxinfoUI : MonoBehaviour {

	public Piece_item[] pieceitem;

	public UIEventListener closebtn;

	public Animation scaleanima;

	private GameObject objui;

	bool isshow = false;
	
	// Use this for initialization
	void Start () {
		closebtn.onClick = OnClickcloseBtn;

		for(int i=0;i<pieceitem.Length;i++)
		{
			pieceitem[i].enable(MenuDataController.instance.piecedata[i],1);
		}
	
		
	}	


	public void enable(){
		if (objui == null){
			objui = this.gameObject;
		}
		UnityVersionUtil.SetActiveRecursive(objui,true);
		scaleanima["PopWinAnimation"].time = 0.0f;
        scaleanima["PopWinAnimation"].speed = 1.0f;
        scaleanima.Play();

		isshow = true;
	}

	
	public void OnClickcloseBtn(GameObject btn){
		// isshow drops repeated close clicks while the reverse animation runs, so disable is
		// scheduled once.
		if (!isshow){
			return;
		}
		isshow = false;
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0.0f);
		// Starting at the clip's end with speed -1 runs the pop-in in reverse.
		scaleanima["PopWinAnimation"].time = scaleanima.clip.length;
        scaleanima["PopWinAnimation"].speed = -1.0f;
        scaleanima.Play();
		Invoke("disable",scaleanima.clip.length);
	}
	
	public void disable(){
		scaleanima.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		MenuBackController.instance.BackMenuUIstate();
		UnityVersionUtil.SetActiveRecursive(objui,false);
	}


}
