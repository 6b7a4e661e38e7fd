//音效名，即AudioController播放的clip名
public enum AudioType{
	/// <summary>
	/// Values run from 0 in declaration order, so inserting a member renumbers all later ones.
	/// </summary>
	Menu_BG,			//菜单背景音乐
	UI_BTN,
	UI_BTN1,
	UI_pophit,
	UI_BUY,
	UI_getdiamond,
	UI_getmoney,
	UI_equiped,
	UI_star,
	UI_gameover_suc,
	UI_gameover_fail,
	openbox,
	Gun,
	Missile,
	BulletHit,
	MissileHit,
	playerExplosion,
	planeExplosion,
	ShipExplosion,
	BuildExplosion,
	warning,			//导弹锁定警报，循环
}
