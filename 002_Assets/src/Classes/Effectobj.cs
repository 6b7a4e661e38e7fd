/*
 * After showeffect restarts the object, Update waits showtime seconds and then returns it to
 * EffectPool itself.
 */
using UnityEngine;

public class Effectobj : MonoBehaviour {
	public EFFECTTYPE type;
	public float showtime=3f;
	bool isshow;
	float curtime;
	//诱导弹烟雾没人回收，放完后自己回到池里
	public void showeffect(){
		// Deactivating first makes OnEnable run again even if the object was still active.
		UnityVersionUtil.SetActiveRecursive(gameObject,false);
		UnityVersionUtil.SetActiveRecursive(gameObject,true);
		isshow=true;
		curtime=0;
	}
	void Update(){
		if(isshow){
			curtime+=Time.deltaTime;
			if(curtime>showtime){
				isshow=false;
				EffectPool.instance.RecycleEffect(type,this);
			}
		}
	}
}
