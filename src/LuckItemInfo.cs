/// <summary>
/// One prize of the luck wheel; rate is its weight out of 10000.
/// </summary>
public class LuckItemInfo
{
	public int itemID;
	public int itemNum;
	public string itemIcon;
	public int rate;
}
