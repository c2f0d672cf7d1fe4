/// <summary>
/// One achievement chest: the points it needs and up to five rewards; an item id of 0 is an empty
/// slot. m_desc is shown as it is when the chest opens.
/// </summary>
public class TreasureInfo
{
	public int m_id;
	public int m_Points;
	public int[] itemid = new int[5];
	public int[] itemnum = new int[5];
	public string m_desc;
}
