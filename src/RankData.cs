using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Leaderboard rows as ranking.php sends them: objects with "name" and "socre", in place order,
/// either as a top-level array or as the first array inside a top-level object.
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
			JsonElement rows = doc.RootElement;
			if (rows.ValueKind == JsonValueKind.Object)
			{
				foreach (JsonProperty p in rows.EnumerateObject())
				{
					if (p.Value.ValueKind == JsonValueKind.Array)
					{
						rows = p.Value;
						break;
					}
				}
			}
			if (rows.ValueKind != JsonValueKind.Array)
				return list;
			foreach (JsonElement e in rows.EnumerateArray())
			{
				People peo = new People();
				peo.name = e.GetProperty("name").GetString();
				JsonElement score = e.GetProperty("socre");
				peo.socre = score.ValueKind == JsonValueKind.Number ? score.GetInt32() : int.Parse(score.GetString());
				list.Add(peo);
			}
		}
		return list;
	}
}
