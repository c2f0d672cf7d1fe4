/// <summary>
/// 0 not taken, 1 completed and waiting to be handed in, 2 handed in.
/// </summary>
public enum TaskState
{
	Task_State_None,
	Task_State_Finish,
	Task_State_Submit
}
