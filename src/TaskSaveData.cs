/// <summary>
/// The task being run. A new one holds no task: id and index -1, type Task_Type_Max.
/// </summary>
public class TaskSaveData
{
	public int m_taskID = -1;
	public int m_index = -1;
	public int m_curNum = 0;
	public int m_maxNum = 0;
	public TaskType m_taskType = TaskType.Task_Type_Max;
}
