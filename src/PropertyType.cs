/// <summary>
/// Bonus kinds of items; the value indexes ItemData.strPropertyType and strPropertyTitle. A negative
/// value means no property.
/// </summary>
public enum PropertyType
{
	Property_Type_ScorePer,
	Property_Type_CoinPer,
	Property_Type_MagnetTime,
	Property_Type_BootTime,
	Property_Type_CrazyTime,
	Property_Type_FlyTime,
	Property_Type_DoubleTime
}
