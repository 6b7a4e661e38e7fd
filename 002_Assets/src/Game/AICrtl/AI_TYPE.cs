/// <summary>
/// Kinds of AI-controlled unit, from planes and ships to buildings.
/// </summary>
public enum AI_TYPE
{
	aiplane,
	aiship,
	building,
	aibunker,
	aihgtw,
	aiboss,
	smallbuild,
}
