/*
 * The state of one run: distance, speed, life, mp, coins and score with their bonuses, power-up use
 * counts and the pause flag. Awake publishes the singleton, puts the selected actor into the run
 * and decides whether this run is the new-player guide (only the first run is).
 */
using UnityEngine;
using System.Collections.Generic;

public class GameAttribute : MonoBehaviour {
	public static GameAttribute gameAttribute = null;

	public AttributeAdd m_coinAdd = new AttributeAdd();
	public AttributeAdd m_scoreAdd = new AttributeAdd();
	public float distance;
	public float speed;
	public float life;
	public float m_mp;
	public float m_mpRecover;
	/// <summary>
	/// Coins per pickup while double coins runs; set by the HUD before Controller.Multiply.
	/// </summary>
	public float multiplyValue = 1;
	public int treasureNum;
	/// <summary>
	/// Set by the revive screen once another actor (or the same one) is paid for; Controller then
	/// brings the runner back.
	/// </summary>
	public bool isRelive;
	public bool isNewGuideLines;
	public bool pause;
	/// <summary>
	/// Spawn point of the guide run: a death there puts the runner back instead of ending the run.
	/// Null in normal runs.
	/// </summary>
	[HideInInspector]
	public Transform newHandBirth;

	private ActorType m_actor;
	private Dictionary<ItemType, int> m_itemUse = new Dictionary<ItemType, int>();

	void Awake () {
		gameAttribute = this;
		isNewGuideLines = PlayerData.newHandGuide;
		PlayerData.newHandGuide = false;
		if (isNewGuideLines) {
			newHandBirth = new GameObject("newHandBirth").transform;
		}
		PlayerData.SetCurUseActor(PlayerData.m_selectActor);
		SetUseActor(PlayerData.m_selectActor);
	}

	void Start () {
		// The fly gauge starts empty; the HUD counts down the seconds until it is full.
		UIGamePlay.instance.SetMaxFlyCDTime();
	}

	/// <summary>
	/// The run goes on with this actor: its life, speed and mp recovery come from its table row.
	/// </summary>
	public void SetUseActor(ActorType type) {
		m_actor = type;
		ActorAttribute info = PlayerData.GetActorInfoByType(type);
		life = info.m_hp;
		speed = info.m_speed;
		m_mpRecover = info.m_mpRecover;
	}

	/// <summary>
	/// Books the bonuses earned since the last call: outfit and actor bonuses on the part of the
	/// base gained with the current actor (m_baseOld marks where that part starts), the pet bonus
	/// on the whole base. Called when the runner dies.
	/// </summary>
	public void SettleAdd () {
		SettleAdd(m_scoreAdd, true);
		SettleAdd(m_coinAdd, false);
	}

	void SettleAdd (AttributeAdd add, bool isScore) {
		float part = add.m_base - add.m_baseOld;
		add.m_equip += PlayerData.GetActorEquipAdd(m_actor, part, isScore);
		add.m_actor += PlayerData.GetActorSocreAdd(m_actor, part, isScore);
		add.m_pet = PlayerData.GetPetScoreAdd(add.m_base, isScore);
		add.m_baseOld = add.m_base;
	}

	public void AddItemUse(ItemType type) {
		m_itemUse[type] = GetItemUse(type) + 1;
	}

	public int GetItemUse(ItemType type) {
		int num;
		m_itemUse.TryGetValue(type, out num);
		return num;
	}

	public void Pause(bool isPause) {
		pause = isPause;
	}

	public void Resume() {
		pause = false;
	}

	public bool IsPause() {
		return pause;
	}
}
