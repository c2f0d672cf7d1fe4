/*
 * A pickup on the road. When the runner's collider touches it, it is collected (a coin adds to the
 * run's coins, doubled while double coins runs; a treasure box counts one box); within magnet
 * range a coin flies to the runner, and once the runner has passed it goes back to ItemCache.
 */
using System;
using UnityEngine;

public class Item : MonoBehaviour {
	public enum TypeItem {
		Coin,
		Treasure
	}

	public TypeItem typeItem;
	public ItemRotate itemRotate;

	void Update () {
		Controller runner = Controller.instace;
		if (runner.isDead) {
			return;
		}
		Vector3 pos = transform.position;
		Vector3 target = runner.transform.position;
		float dz = target.z - pos.z;
		if (dz > 3f) {
			ItemCache.instance.RecycleItem(gameObject);
			return;
		}
		if (typeItem == TypeItem.Coin && runner.IsMagnet() && dz > -runner.m_magnetRange) {
			float t = Math.Min(1f, 10f * Time.deltaTime);
			pos = new Vector3(Mathf.Lerp(pos.x, target.x, t), Mathf.Lerp(pos.y, target.y, t), Mathf.Lerp(pos.z, target.z, t));
			transform.position = pos;
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.CompareTag("Player") && !Controller.instace.isDead) {
			Collect(Controller.instace);
		}
	}

	void Collect (Controller runner) {
		GameAttribute ga = GameAttribute.gameAttribute;
		if (typeItem == TypeItem.Coin) {
			float coins = runner.IsMultiply() ? ga.multiplyValue : 1f;
			ga.m_coinAdd.m_base += coins;
			UIGamePlay.instance.PlayCoinAddEffect();
			UIJumpText.instance.ShowJumpCoin((int)coins);
		} else {
			ga.treasureNum++;
		}
		ItemCache.instance.RecycleItem(gameObject);
	}

	/// <summary>
	/// The bonus to a power-up's time from the outfit the current actor wears: every worn piece
	/// (ids above 99) adds the value of each of its properties of this type.
	/// </summary>
	public static float GetAddEffect(PropertyType type) {
		ActorSaveData actor = PlayerData.GetCurUseActorData();
		int[] worn = { actor.hat, actor.cloth, actor.ornament };
		float add = 0f;
		foreach (int id in worn) {
			ItemInfo info = id > 99 ? ItemData.GetItemInfoByID(id) : null;
			if (info == null) {
				continue;
			}
			if (info.m_propery1 == type) {
				add += info.m_properyValue1;
			}
			if (info.m_propery2 == type) {
				add += info.m_properyValue2;
			}
			if (info.m_propery3 == type) {
				add += info.m_properyValue3;
			}
		}
		return add;
	}
}
