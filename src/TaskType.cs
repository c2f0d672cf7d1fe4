/// <summary>
/// Task goals. Max is the count, and also marks that no task is running.
/// </summary>
public enum TaskType
{
	Task_Type_Coin,
	Task_Type_Score,
	Task_Type_Range,
	Task_Type_Item,
	Task_Type_Max
}
