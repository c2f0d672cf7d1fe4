using System.Collections.Generic;

/// <summary>
/// Leaderboard rows as ranking.php sends them: {"rank":[{"name":..,"socre":..},..]}, in place order.
/// </summary>
public class RankData
{
	public PeopleList rank;

	public class People
	{
		public string name;
		public int socre;
	}

	public class PeopleList : List<People>
	{
	}

	public static PeopleList FromJson(string json)
	{
		return SimpleJson.SimpleJson.DeserializeObject<RankData>(json).rank;
	}
}
