/*
 * Pools floor segments by prefab name so the running track reuses instances instead of creating
 * new ones. Each Initialize call starts a new generation: the old pool is queued for gradual
 * destruction and m_index changes, so floors from earlier generations are destroyed on recycle
 * instead of pooled. Initialize must run before CreateFloor, because the dictionary starts null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FloorCache : MonoBehaviour {

    private Dictionary<string, List<GameObject>> m_dictFloorCache;
    private List<Floor> m_ltFloorCache = new List<Floor>();
    [HideInInspector]
    public int m_index;
    [HideInInspector]
    public List<Dictionary<string, List<GameObject>>> m_clearDictCache = new List<Dictionary<string, List<GameObject>>>();

    //static
    [HideInInspector]
    public static FloorCache instance = null;

    void Awake()
    {
        m_clearDictCache.Clear();
        instance = this;
    }

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// New instances are renamed to the prefab name because Instantiate adds a "(Clone)" suffix,
    /// and RecycleFloor looks up the pool by the instance's name, which would otherwise be a
    /// missing key.
    /// </summary>
    public Floor CreateFloor(GameObject obj)
    {
        GameObject objReal = null;
        Floor floorReal = null;
        if (m_dictFloorCache.ContainsKey(obj.name))
        {
            if (m_dictFloorCache[obj.name].Count > 0)
            {
                objReal = m_dictFloorCache[obj.name][0];
                m_dictFloorCache[obj.name].RemoveAt(0);
                objReal.transform.parent = null;
                objReal.SetActive(true);
                floorReal = objReal.GetComponent<Floor>();
                return floorReal;
            }
        }
        else
        {
            m_dictFloorCache.Add(obj.name, new List<GameObject>());
        }

        objReal = (GameObject)GameObject.Instantiate(obj, new Vector3(0, 0, 0), Quaternion.identity);
        floorReal = objReal.GetComponent<Floor>();
        floorReal.index = m_index;        
        objReal.name = obj.name;        
        return floorReal;
    }

    public void RecycleFloor(Floor f)
    {
        if (f.index == m_index)
        {
            f.gameObject.transform.parent = this.gameObject.transform;
            f.next_ = null;
            m_dictFloorCache[f.gameObject.name].Add(f.gameObject);
            f.gameObject.SetActive(false);
        }
        else
        {
            GameObject.Destroy(f.gameObject);
        }
    }

    public void Initialize(int index)
    {
        // Stopping first keeps just one drain running; the string form is what lets StopCoroutine
        // find it by name.
        StopCoroutine("ClearNoUseFloor");
        if (m_dictFloorCache != null)
            m_clearDictCache.Add(m_dictFloorCache);
        m_dictFloorCache = new Dictionary<string, List<GameObject>>();
        m_index = index;
        StartCoroutine("ClearNoUseFloor");
    }

    /// <summary>
    /// Destroys one queued object every 0.2 seconds to spread the cost over many frames, and drains
    /// queued dictionaries oldest first.
    /// </summary>
    IEnumerator ClearNoUseFloor()
    {
        while (m_clearDictCache.Count > 0)
        {
            foreach (string s in m_clearDictCache[0].Keys)
            {                
                for(int i = 0;i < m_clearDictCache[0][s].Count;i++)
                {
                    GameObject.Destroy(m_clearDictCache[0][s][i]);
                    yield return new WaitForSeconds(0.2f);
                }
                m_clearDictCache[0][s].Clear();
            }
            m_clearDictCache.RemoveAt(0);
        }
    }	
}
