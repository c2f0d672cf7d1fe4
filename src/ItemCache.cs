/*
 * Keeps a per-type pool of inactive pickup objects built from the prefab list, so pickups are
 * reused rather than created each time. Start detaches any children, builds one empty list for
 * each prefab's type, and pre-makes m_cacheSize coins before publishing the static instance.
 * CreateItem hands out the first pooled object of a type, or a new prefab clone when that list is
 * empty. RecycleItem resets an object, parents it here, deactivates it and returns it to its
 * type's list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemCache : MonoBehaviour 
{
	public List<GameObject> m_ltPrefabs;
	[HideInInspector]
	public static ItemCache instance;
	public int m_cacheSize = 100;
	[HideInInspector]
	private Dictionary<Item.TypeItem,List<GameObject>> m_dictItemCache = new Dictionary<Item.TypeItem, List<GameObject>> ();
	// Use this for initialization
	void Start () 
	{
		// Existing children are detached first, so afterwards only recycled items are parented
		// under this object.
		gameObject.transform.DetachChildren();
		m_dictItemCache.Clear ();
		Initialize ();
		// instance is assigned only after Initialize, so other scripts can reach it only once the
		// coins exist.
		instance = this;
	}

	public void Initialize()
	{
		for (int i = 0; i < m_ltPrefabs.Count; i++)
		{
			// Each prefab adds one list keyed by its type, so two prefabs with the same type make
			// Dictionary.Add throw.
			m_dictItemCache.Add(m_ltPrefabs[i].GetComponent<Item>().typeItem,new List<GameObject>());
		}

		GameObject prefabs = FindPrefabs (Item.TypeItem.Coin);
		for (int j = 0; j < m_cacheSize; j++)
		{
			GameObject clone = (GameObject)Instantiate (prefabs, Vector3.zero, Quaternion.identity);
			// Recycling each clone deactivates it and files it under Coin, so with m_cacheSize 100
			// the pool starts with 100 idle coins.
			RecycleItem(clone);
		}
	}

    public GameObject CreateItem(Item.TypeItem type)
    {
        if (m_dictItemCache.ContainsKey(type))
        {
            if (m_dictItemCache[type].Count > 0)
            {
                GameObject go = m_dictItemCache[type][0];
                go.SetActive(true);
                go.transform.localRotation = Quaternion.identity;
                m_dictItemCache[type].RemoveAt(0);
                return go;
            }

            GameObject prefabs = FindPrefabs(type);
            if (type == Item.TypeItem.Coin)
            {
                // A coin miss grows m_cacheSize, so it counts every coin made: 100 pre-made plus 3
                // misses gives 103.
                m_cacheSize = m_cacheSize + 1;
            }

            // A fresh clone belongs to no list until it is passed to RecycleItem.
            return (GameObject)Instantiate(prefabs, Vector3.zero, Quaternion.identity);
        }
        else
        {
            Debug.LogWarning("no exist perfabs:" + type);
            return null;
        }
    }

	public void RecycleItem(GameObject go)
	{
        if (go != null)
        {
            Item item = go.GetComponent<Item>();
            if (item.itemRotate != null)
            {
                item.itemRotate.Reset();
            }
            go.transform.parent = gameObject.transform;
            go.SetActive(false);
            m_dictItemCache[item.typeItem].Add(go);
        }
	}

	GameObject FindPrefabs(Item.TypeItem type)
	{
		for(int i = 0; i < m_ltPrefabs.Count; i ++)
		{
			if(type == m_ltPrefabs[i].GetComponent<Item>().typeItem)
			{
				return m_ltPrefabs[i];
			}
		}
		Debug.LogError("no exist perfabs:" + type);
		return null;
	}

	/// <summary>
	/// Counts only idle pooled objects, not the ones currently handed out.
	/// </summary>
	public int GetItemNum(Item.TypeItem type)
	{
		return m_dictItemCache[type].Count;
	}
}
