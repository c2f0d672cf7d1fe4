/*
 * Carries the runner (its child holding Controller) forward along +z at the run speed, counting the
 * distance and the distance score. It also lays the road: floors from m_floorPrefabs through
 * FloorCache, each starting where the last one ended, with a row of coins (and now and then a
 * treasure box) from ItemCache in one lane; floors left behind go back to the cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerForward : MonoBehaviour {
	public static PlayerForward instance = null;

	public List<GameObject> m_floorPrefabs = new List<GameObject>();
	// How far ahead of the runner the road is kept built.
	private float m_viewDistance = 60f;
	private float m_coinSpace = 3f;
	// Length of a floor whose path has no length and whose floorSize is not set.
	private float m_floorLength = 30f;

	private bool m_isMove = true;
	private List<Floor> m_floors = new List<Floor>();
	private float m_roadEnd;

	void Awake () {
		instance = this;
	}

	void Start () {
		FloorCache.instance.Initialize(1);
		m_roadEnd = transform.position.z;
	}

	void Update () {
		BuildRoad();
		if (!m_isMove) {
			return;
		}
		GameAttribute ga = GameAttribute.gameAttribute;
		float d = ga.speed * Controller.instace.m_speedRate * Time.deltaTime;
		Vector3 pos = transform.position;
		pos.z += d;
		transform.position = pos;
		ga.distance += d;
		ga.m_scoreAdd.m_base += d;
	}

	public void StopMove () {
		m_isMove = false;
	}

	public void Resume () {
		m_isMove = true;
	}

	public void SetPosition(Transform t) {
		transform.position = t.position;
	}

	/// <summary>
	/// Recycles the floors the runner has passed and adds at most one floor a frame until the road
	/// reaches m_viewDistance ahead.
	/// </summary>
	void BuildRoad () {
		float z = transform.position.z;
		while (m_floors.Count > 0 && m_floors[0].GetEndPoint().z < z - 10f) {
			FloorCache.instance.RecycleFloor(m_floors[0]);
			m_floors.RemoveAt(0);
		}
		if (m_roadEnd >= z + m_viewDistance) {
			return;
		}
		Floor floor = FloorCache.instance.CreateFloor(m_floorPrefabs[Random.Range(0, m_floorPrefabs.Count)]);
		Vector3 start = floor.GetStartPoint();
		Vector3 end = floor.GetEndPoint();
		Vector3 pos = floor.transform.position;
		floor.transform.position = new Vector3(pos.x - start.x + transform.position.x, pos.y - start.y, pos.z - start.z + m_roadEnd);
		// The waypoints give the length; a floor whose path has none uses floorSize.
		float length = end.z - start.z;
		if (length <= 0) {
			length = floor.floorSize > 0 ? floor.floorSize : m_floorLength;
		}
		if (m_floors.Count > 0) {
			m_floors[m_floors.Count - 1].next_ = floor;
		}
		m_floors.Add(floor);
		if (floor.generate_obj) {
			PlaceItems(m_roadEnd, length);
		}
		m_roadEnd += length;
	}

	void PlaceItems (float start, float length) {
		float x = transform.position.x + (Random.Range(0, 3) - 1) * Controller.instace.m_laneWidth;
		float y = transform.position.y;
		for (float z = start + m_coinSpace; z < start + length; z += m_coinSpace) {
			GameObject coin = ItemCache.instance.CreateItem(Item.TypeItem.Coin);
			coin.transform.position = new Vector3(x, y, z);
		}
		// One floor in ten carries a treasure box in another lane.
		if (Random.Range(0, 10) == 0) {
			GameObject box = ItemCache.instance.CreateItem(Item.TypeItem.Treasure);
			float boxX = x + Controller.instace.m_laneWidth * (x > transform.position.x ? -1 : 1);
			box.transform.position = new Vector3(boxX, y, start + length / 2);
		}
	}
}
