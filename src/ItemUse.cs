/*
 * Pairs an item type with a use count, holding data only.
 */
using UnityEngine;

public class ItemUse
{
    public ItemType m_type;
    public int m_userNum;
}
