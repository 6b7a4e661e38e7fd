/*
 * Shows a loading screen while the level indexed by loadlevel loads in the background. Each frame
 * the shown percentage climbs toward the real progress, which drives the label, fill bar and
 * thumb, and is passed to GameLoad or MenuLoad.
 */
using UnityEngine;
using System;

public class MidLoading : MonoBehaviour {

	AsyncOperation async;
	int progress = 0;
	int toprogress = 0;
	
	public static int loadlevel = 0;
	public UILabel percentlabel;

	public UISprite slidersp;
	public Transform thumbtra;
	
	public UISprite bgsp;
	
	float endx;
	
	float ratio;

	public UILabel tipslabel;
	int tipsindex = 0;

	void Awake(){
		
		System.GC.Collect();
		Resources.UnloadUnusedAssets();
		
	}

	// Use this for initialization
	void Start () {
		async = Application.LoadLevelAsync(loadlevel);
		progress = 0;
		GlobalInf.loading_over = false;
		tipsindex = UnityEngine.Random.Range(0,GlobalInf.tips.Length);
		tipslabel.text = "Tips:" + GlobalInf.tips[tipsindex];
		GameLoad.tipsindex = tipsindex;
		MenuLoad.tipsindex = tipsindex;
	}

	// Update is called once per frame
	void Update () {
		if (async != null && !async.isDone) {
			toprogress = (int)(async.progress*100.0f);
		}
		
		if (progress < toprogress){
			// Moving one point per frame smooths sudden jumps in the reported progress.
			progress++;
		}
		
		percentlabel.text = progress + "%";
		slidersp.fillAmount = (float)progress/100.0f;
		
		// Progress 0 gives -0.45 (thumb left of centre). Progress 95 or more reaches 0.5, the
		// bar's right edge.
		ratio = -0.5f + (float)progress/100.0f + 0.05f;
		if(ratio > 0.5f){
			ratio = 0.5f;
		}
		endx = bgsp.width*ratio;
		thumbtra.localPosition = new Vector3(endx,0.0f,0.0f);
		
		
		if (loadlevel == 2){
			GameLoad.curprogress = progress;
		}else if (loadlevel == 0){
			MenuLoad.curprogress = progress;
		}
		


	}
}
