/*
 * Holds one attribute's bonus split by source; AllAdd sums base, equipment, pet and actor, leaving
 * m_baseOld out of the total.
 */
using UnityEngine;

public class AttributeAdd
{
    public float m_baseOld;
    public float m_base;
    public float m_equip;
    public float m_pet;
    public float m_actor;

    public void Clear()
    {
        m_baseOld = 0;
        m_base = 0;
        m_equip = 0;
        m_pet = 0;
        m_actor = 0;
    }

    public float AllAdd()
    {
        return m_base + m_equip + m_pet + m_actor;
    }
}
