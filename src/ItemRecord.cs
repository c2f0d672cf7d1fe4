/// <summary>
/// Holds an item id, count and type; each constructor sets either id and count or type and count,
/// leaving the other at -1 or Item_Type_None.
/// </summary>
public class ItemRecord
{
    public int m_num = 0;
    public int m_id = -1;
    public ItemType m_type = ItemType.Item_Type_None;

    public ItemRecord()
    { }
    public ItemRecord(int id, int num)
    {
        m_id = id;
        m_num = num;
    }
    public ItemRecord(ItemType type, int num)
    {
        m_type = type;
        m_num = num;
    }
}
