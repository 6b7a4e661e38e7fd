/*
 * Tracks ammo for the player's weapons, shows counts on labels and refill progress on sprites, and
 * switches plane_smothfollow's firing flags. initinfo must run first, since Update does nothing
 * until a player_weapon is given. Firing code reports spent rounds through showweaponnum. Update
 * refills a weapon to its maximum once its fill time has passed.
 */
using UnityEngine;

//武器弹药数量和补充CD的显示
public class UIweaponCDcon : MonoBehaviour {
	public UILabel[] numlabels;		//0机枪 1多管导弹 2单发导弹 3诱导弹
	public UISprite[] cdsprites;	//0机枪 1多管导弹 2单发导弹
	public int cur_gun, cur_missile, cur_singlemissile, cur_youdaodan;
	//按钮按住状态：rec* 补满后继续发射，re*flag 按住时暂停补充
	public bool recgun, regunflag, recmissile, remissileflag, recsinglemissile, recsinglemissileflag;
	private player_weapon weapon;
	private float guntime, missiletime, singletime;
	
	public void initinfo(player_weapon w)
	{
		weapon=w;
		cur_gun=w.machgun_max;
		cur_missile=w.missile_duo_max;
		cur_singlemissile=w.missile_max;
		cur_youdaodan=w.youdaodan;
		guntime=missiletime=singletime=0;
		// Types 1 to 4 map to label indices 0 to 3; a change of 0 just redraws the full starting
		// counts.
		for(int i=1;i<5;i++)
			showweaponnum(i,0);
	}
	
	//type 1机枪 2多管导弹 3单发导弹 4诱导弹，num 数量变化；打空时停止发射
	public void showweaponnum(int type,int num)
	{
		switch(type)
		{
		case 1:
			cur_gun=shownum(0,cur_gun+num);
			if(cur_gun==0)
				plane_smothfollow.instance.machinegunFlag=false;
			break;
		case 2:
			cur_missile=shownum(1,cur_missile+num);
			if(cur_missile==0)
				plane_smothfollow.instance.guidedmissileFlag=false;
			break;
		case 3:
			cur_singlemissile=shownum(2,cur_singlemissile+num);
			if(cur_singlemissile==0)
				plane_smothfollow.instance.singlemissileFlag=false;
			break;
		case 4:
			cur_youdaodan=shownum(3,cur_youdaodan+num);
			break;
		}
	}
	
	int shownum(int index,int num)
	{
		if(num<0)
			num=0;
		numlabels[index].text=num.ToString();
		return num;
	}
	
	void Update()
	{
		if(weapon==null)
			return;
		if(reload(ref cur_gun,weapon.machgun_max,ref guntime,weapon.machgun_fill_time,regunflag,0)&&recgun)
			plane_smothfollow.instance.machinegunFlag=true;
		if(reload(ref cur_missile,weapon.missile_duo_max,ref missiletime,weapon.missile_duo_fill_time,remissileflag,1)&&recmissile)
			plane_smothfollow.instance.guidedmissileFlag=true;
		if(reload(ref cur_singlemissile,weapon.missile_max,ref singletime,weapon.missile_fill_time,recsinglemissileflag,2)&&recsinglemissile)
			plane_smothfollow.instance.singlemissileFlag=true;
	}
	
	//未满且未在发射(或已打空)时计时，到补充时间补满，返回true
	bool reload(ref int cur,int max,ref float time,float filltime,bool firing,int index)
	{
		// A full weapon never counts down, and while its button is held the timer waits until the
		// weapon is empty. Progress is kept across pauses. With filltime 5 s and 2 s elapsed,
		// fillAmount is 0.6.
		if(cur>=max||(firing&&cur>0))
			return false;
		time+=Time.deltaTime;
		cdsprites[index].fillAmount=1-time/filltime;
		if(time<filltime)
			return false;
		time=0;
		cdsprites[index].fillAmount=0;
		cur=shownum(index,max);
		return true;
	}
}
