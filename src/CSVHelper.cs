using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Reads a CSV text asset from Resources. Row 0 holds the column keys, so data rows start at 1.
/// Quoted cells may contain commas, line breaks and doubled quotes. A missing cell reads as an
/// empty string, and an empty cell as 0 or false.
/// </summary>
public class CSVHelper
{
	private List<List<string>> m_rows = new List<List<string>>();
	private Dictionary<string, int> m_keys = new Dictionary<string, int>();

	public void Load(string name)
	{
		m_rows.Clear();
		m_keys.Clear();
		TextAsset asset = Resources.Load(name) as TextAsset;
		if (asset == null)
		{
			Debug.LogError("CSV table not found: " + name);
			return;
		}
		Parse(asset.text);
		if (m_rows.Count > 0)
		{
			for (int i = 0; i < m_rows[0].Count; i++)
			{
				m_keys[m_rows[0][i].Trim()] = i;
			}
		}
	}

	private void Parse(string text)
	{
		List<string> row = new List<string>();
		StringBuilder cell = new StringBuilder();
		bool quoted = false;
		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c != '"')
				{
					cell.Append(c);
				}
				else if (i + 1 < text.Length && text[i + 1] == '"')
				{
					cell.Append('"');
					i++;
				}
				else
				{
					quoted = false;
				}
			}
			else if (c == '"')
			{
				quoted = true;
			}
			else if (c == ',')
			{
				row.Add(cell.ToString());
				cell.Length = 0;
			}
			else if (c == '\n')
			{
				EndRow(row, cell);
				row = new List<string>();
			}
			else if (c != '\r')
			{
				cell.Append(c);
			}
		}
		EndRow(row, cell);
	}

	/// <summary>
	/// Blank lines are not rows.
	/// </summary>
	private void EndRow(List<string> row, StringBuilder cell)
	{
		row.Add(cell.ToString());
		cell.Length = 0;
		if (row.Count > 1 || row[0].Trim().Length > 0)
		{
			m_rows.Add(row);
		}
	}

	public int Rows()
	{
		return m_rows.Count;
	}

	public string GetDataByRowAndKey(int row, string key)
	{
		int col;
		if (row < 0 || row >= m_rows.Count || !m_keys.TryGetValue(key, out col) || col >= m_rows[row].Count)
		{
			return string.Empty;
		}
		return m_rows[row][col].Trim();
	}

	/// <summary>
	/// The same lookup as GetDataByRowAndKey: callers pass the row index and the column key.
	/// </summary>
	public string GetDataByIdAndName(int row, string key)
	{
		return GetDataByRowAndKey(row, key);
	}

	public int GetIntByRowAndKey(int row, string key)
	{
		string s = GetDataByRowAndKey(row, key);
		return s.Length == 0 ? 0 : int.Parse(s, NumberStyles.Integer, CultureInfo.InvariantCulture);
	}

	public float GetFloatByRowAndKey(int row, string key)
	{
		string s = GetDataByRowAndKey(row, key);
		return s.Length == 0 ? 0f : float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// "1" and "true" (any case) are true.
	/// </summary>
	public bool GetBoolByRowAndKey(int row, string key)
	{
		string s = GetDataByRowAndKey(row, key);
		return s == "1" || s.ToLowerInvariant() == "true";
	}
}
