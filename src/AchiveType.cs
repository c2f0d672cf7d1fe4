/// <summary>
/// One value per achievement chain, in AchiveData.strType order: "x" is the single-run record and
/// "x2" the running total.
/// </summary>
public enum AchiveType
{
	Achive_Type_Single_Range,
	Achive_Type_Cumulative_Range,
	Achive_Type_Single_Magnet,
	Achive_Type_Cumulative_Magnet,
	Achive_Type_Single_Boot,
	Achive_Type_Cumulative_Boot,
	Achive_Type_Single_Fly,
	Achive_Type_Cumulative_Fly,
	Achive_Type_Single_Double,
	Achive_Type_Cumulatvie_Double,
	Achive_Type_Single_Coins,
	Achive_Type_Cumulative_Coins,
	Achive_Type_Single_Score,
	Achive_Type_Cumulative_Score,
	Achive_Type_Single_Role,
	Achive_Type_Single_RoleLv
}
