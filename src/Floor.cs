/*
 * A track segment whose shape comes from its PathManager waypoints: the first waypoint gives where
 * and how the segment starts, and the last gives where and how it ends, so segments can be chained
 * end to start through next_. When enabled, it reactivates all of its direct children, so every
 * reuse begins with them shown. Each accessor logs an error and returns zero or identity when no
 * PathManager is assigned.
 */
using UnityEngine;

public class Floor : MonoBehaviour
{
    /// <summary>
    /// Set by FloorCache to the generation that created this floor; RecycleFloor compares it with
    /// the current generation to decide between pooling and destroying.
    /// </summary>
    [HideInInspector]
    public int index;
    public bool generate_obj = true;
    public float floorSize;
    public PathManager pm_;
    public Floor next_;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Only direct children are switched on; deeper objects keep their own active state.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            this.gameObject.transform.GetChild(i).gameObject.SetActive(true);
        }
    }


    public Vector3 GetStartPoint()
    {
        if (pm_ != null)
        {
            return this.pm_.waypoints[0].position;
        }
        Debug.LogError("no path found ,artist check the floor prefab");
        return Vector3.zero;
    }
    public Quaternion GetEndRotation()
    {
        if (pm_ != null)
        {
            return this.pm_.waypoints[pm_.waypoints.Length - 1].rotation;
        }
        Debug.LogError("no path found ,artist check the floor prefab");
        return Quaternion.identity;
    }

    public Quaternion GetStartRotation()
    {
        if (pm_ != null)
        {
            return this.pm_.waypoints[0].rotation;
        }
        Debug.LogError("no path found ,artist check the floor prefab");
        return Quaternion.identity;
    }
    public void SetStartPoint(float x, float y, float z)
    {
        if (pm_ != null)
        {
            this.pm_.waypoints[0].position = new Vector3(x, y, z);
        }
        else
        {
            Debug.LogError("no path found ,artist check the floor prefab");
        }
    }
    public void SetStartRot(float x, float y, float z, float w)
    {
        if (pm_ != null)
        {
            this.pm_.waypoints[0].rotation = new Quaternion(x, y, z, w);
        }
        else
        {
            Debug.LogError("no path found ,artist check the floor prefab");
        }
    }

    public Vector3 GetEndPoint()
    {
        if (pm_ != null)
        {
            return this.pm_.waypoints[pm_.waypoints.Length - 1].position;
        }
        Debug.LogError("no path found ,artist check the floor prefab");
        return Vector3.zero;
    }
}
