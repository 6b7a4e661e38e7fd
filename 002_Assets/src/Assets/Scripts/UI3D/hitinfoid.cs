//提示框显示的提示内容
public enum hitinfoid{
	/// <summary>
	/// Members take ints from 0 in order, so inserting one renumbers later members.
	/// </summary>
	rank,
	battlelock,
	battlestar,
	levellock,
	challengetimes,
	challengelevel,
	garageweapon,
	boxnull,
	box_star,
	box_claim,
	ship_click,
}
