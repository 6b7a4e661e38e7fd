/*
 * Reuses effect objects. GetEffectObj returns a recycled one of the requested type, or
 * instantiates originaleffect[(int)type] when none is free. RecycleEffect deactivates an object,
 * parents it here and adds it to the free list.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectPool : MonoBehaviour {
	public static EffectPool instance;
	//每种效果的原件，按EFFECTTYPE的顺序
	public Effectobj[] originaleffect;
	public List<Effectobj> disablelist=new List<Effectobj>();
	Effectobj tempeffect;

	void Awake(){
		if(instance==null){
			instance=this;
		}
	}
	public Effectobj GetEffectObj(EFFECTTYPE type){
		// The first match is removed from the list, so it can't be handed out twice.
		for(int i=0;i<disablelist.Count;i++){
			if(disablelist[i].type==type){
				tempeffect=disablelist[i];
				disablelist.RemoveAt(i);
				return tempeffect;
			}
		}
		tempeffect=(Instantiate(originaleffect[(int)type].gameObject) as GameObject).GetComponent<Effectobj>();
		tempeffect.type=type;
		return tempeffect;
	}
	public void RecycleEffect(EFFECTTYPE type,Effectobj obj){
		obj.transform.parent=transform;
		UnityVersionUtil.SetActiveRecursive(obj.gameObject,false);
		disablelist.Add(obj);
	}
	void OnDestroy(){
		if(instance!=null){
			instance=null;
		}
	}
}
