/*
 * Tracks a unit's HP against armour. When penetration is below ArmorVal, getDamage scales damage
 * by penetration/ArmorVal in integer maths, so 100 damage at 30 penetration against 60 armour
 * deals 50. check_lowhp is true below 30% of MaxHP.
 */
using UnityEngine;

public class HealthController : MonoBehaviour {
	public int MaxHP;
	public int CurrentHP;
	public int ArmorVal;

	public void set_heal(heal_att att){
		MaxHP=att.maxhp;
		ArmorVal=att.def;
		CurrentHP=MaxHP;
	}
	public void resetheal(){
		CurrentHP=MaxHP;
	}
	//穿甲不足护甲时伤害按穿甲/护甲减少；返回true说明血量已经变成0
	public bool getDamage(int damage,int penetration){
		if(penetration<ArmorVal){
			damage=damage*penetration/ArmorVal;
		}
		CurrentHP-=damage;
		if(CurrentHP<=0){
			CurrentHP=0;
			return true;
		}
		return false;
	}
	public bool check_lowhp(){
		return CurrentHP<MaxHP*0.3f;
	}
}
