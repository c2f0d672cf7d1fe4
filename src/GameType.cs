/// <summary>
/// Contest kinds. A contest's sign-up slot is (int)type * 2 + game index, so the all-player contest
/// uses slots 0 and 1, the same numbers as its boards. A normal run is None.
/// </summary>
public enum GameType
{
	Game_Type_AllPk,
	Game_Type_UnKnow,
	Game_Type_None
}
