using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Leaderboard rows as ranking.php sends them: {"rank":[{"name":..,"socre":..},..]}, in place order.
/// </summary>
public class RankData
{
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
		PeopleList list = new PeopleList();
		using (JsonDocument doc = JsonDocument.Parse(json))
		{
			foreach (JsonElement e in doc.RootElement.GetProperty("rank").EnumerateArray())
			{
				People peo = new People();
				peo.name = e.GetProperty("name").GetString();
				peo.socre = e.GetProperty("socre").GetInt32();
				list.Add(peo);
			}
		}
		return list;
	}
}
