/// <summary>
/// Kinds of pooled effect; each value's int indexes EffectPool.originaleffect.
/// </summary>
public enum EFFECTTYPE
{
	youdaodan,
	lowhpsmoke,
	diedexplosion,
	diedexplosion_ship,
	lowhpsmoke_ship,
	lowhpsmoke_building,
}
