/// <summary>
/// The materials an outfit is merged from. A material id of 0 or below means no such material.
/// </summary>
public class MergeInfo
{
	public int m_itemID;
	public int m_stuffID1;
	public int m_stuffNum1;
	public int m_stuffID2;
	public int m_stuffNum2;
	public int m_stuffID3;
	public int m_stuffNum3;
}
