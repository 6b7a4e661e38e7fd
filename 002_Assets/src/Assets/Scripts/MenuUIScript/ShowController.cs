/*
 * Activates just the chosen model from planeobjs and spins it about the world Y axis each frame at
 * rotspeed degrees per second. The static instance points to the last-awakened copy and is cleared
 * when that copy is destroyed.
 */
using UnityEngine;

//主菜单的3D飞机展示
public class ShowController : MonoBehaviour {

	public static ShowController instance;
	//展示的飞机模型 0~9
	public GameObject[] planeobjs;
	//旋转速度
	public float rotspeed=20f;
	GameObject curobj;

	void Awake () {
		instance=this;
	}

	void Update () {
		if(curobj!=null)
			curobj.transform.Rotate(0f,rotspeed*Time.deltaTime,0f,Space.World);
	}

	//显示选中的飞机
	public void showplane(int index){
		for(int i=0;i<planeobjs.Length;i++){
			UnityVersionUtil.SetActiveRecursive(planeobjs[i],i==index);
		}
		curobj=planeobjs[index];
	}

	public void enable(){
		UnityVersionUtil.SetActiveRecursive(gameObject,true);
	}

	public void disable(){
		UnityVersionUtil.SetActiveRecursive(gameObject,false);
	}

	void OnDestroy () {
		if(instance==this)
			instance=null;
	}
}
