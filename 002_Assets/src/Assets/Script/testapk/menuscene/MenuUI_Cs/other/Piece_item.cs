/*
 * Shows one piece icon with its count and, when tapped, opens the piece detail panel in whichever
 * scene is running, chosen by MidLoading.loadlevel.
 */
using UnityEngine;

public class Piece_item : MonoBehaviour {

	public UIEventListener itembtn;
	//当前点击的碎片数据
	public PieceData curpiecedata;
	//图标展示
	public UISprite pieceflag;
	//碎片数目
	public UILabel piecenumlabel;


	public UISprite piecekuang;

	public void enable(PieceData pd,int num=1){
		Debug.Log("+++ Piece_item.enable");
		this.curpiecedata=pd;
		// The icon name is built from the piece id, for example id 7 gives GY_SP_7.
		pieceflag.spriteName="GY_SP_"+pd.id;
		if(piecenumlabel!=null){
			piecenumlabel.text=""+num;
		}
		// Falls back to a UISprite on this object; without one, the frame sprite is left
		// unchanged.
		if(this.piecekuang==null){
			this.piecekuang=gameObject.GetComponent<UISprite>();
		}
		if(this.piecekuang==null){
			return;
		}
		// Even ids get the JS_jiangLi_Z frame and odd ids JS_jiangLi_S, for example id 4 gives Z
		// and id 7 gives S.
		if(pd.id%2==0){
			this.piecekuang.spriteName="JS_jiangLi_Z";
		}else{
			this.piecekuang.spriteName="JS_jiangLi_S";
		}

	}

	
	// Use this for initialization
	void Start () {
		itembtn.onClick=OnClickitembtn;
	}
	

	public void OnClickitembtn(GameObject btn){
		MonoInstance<AudioController>.instance.play(AudioType.UI_BTN,0);
		
		//此时打开战机展示界面
		if(MidLoading.loadlevel==2){
			GameUIController.instance.enable_pieceui(this.curpiecedata);
		}else if(MidLoading.loadlevel==0){
			MenuUIController.instance.enable_pieceui(this.curpiecedata);
		}

	}

}
