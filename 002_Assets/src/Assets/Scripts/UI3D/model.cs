using UnityEngine;

public class model : MonoBehaviour {
	
	GameObject uiobj;
	

	// Use this for initialization
	void Start () {
		
	}

	public void init_ui_info(){

	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void enable(){
		if (uiobj == null){
			uiobj = this.gameObject;
		}
		NGUITools.SetActive(uiobj, true);
		init_ui_info();
	}

	public void disable(){
		NGUITools.SetActive(uiobj, false);
	}
	

}
