/*
 * Plain data record holding an id and range with an item id, item type and count.
 */
using System.Security;
using System.Security.Permissions;

public class RangeInfo
{

    public int m_id;
    public int m_range;
    public int m_itemid;
    public ItemType m_itemtype;
    public int m_num;
    public RangeInfo()
    { 
    }
}
