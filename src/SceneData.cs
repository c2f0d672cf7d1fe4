/// <summary>
/// Called once by GameStart in the Splash scene: loads the data tables and saves the game needs.
/// PlayerData.LoadActorList loads them only once, so NetworkManger calling it again later is safe.
/// </summary>
public class SceneData
{
	public static void Init()
	{
		PlayerData.LoadActorList();
	}
}
