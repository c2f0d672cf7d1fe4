/*
 * Holds mail records: MailList gives SimpleJson a concrete list type to deserialize into, and
 * CMail carries one mail's fields as properties.
 */
using System.Collections.Generic;

public class MailList : System.Collections.Generic.List<CMail> {
	public MailList() : base (){
	}
}
public class CMail
{
	public CMail()
	{
	}
	public int id 
	{
		get;
		set;
	}
	public string title
	{
		get;
		set;
	}
	public string message 
	{
		get;
		set;
	}
	public int item_id 
	{
		get;
		set;
	}
	public int item_number 
	{
		get;
		set;
	}
	public int diamond 
	{
		get;
		set;
	}
	public int coin 
	{
		get;
		set;
	}
	/// <summary>
	/// MailSystem.AddOne treats this as seconds, converting it to TimeSpan ticks.
	/// </summary>
	public int time_out
	{
		get;
		set;
	}
}
