/*
 * Runs a prize wheel: items from LuckItemData are laid out on a turntable at 36° steps with 36
 * lamps around the rim, and each spin costs 1000 coins. OnStartRoll picks a prize by weighted
 * random and turns it into a target angle. FixedUpdate then advances m_startRotation toward that
 * angle, slows during the last turn, flashes the lamps, and calls UpdateRotation to move the
 * wheel. Once the angle reaches the target, OnGetItem awards the item or the gift pack's contents
 * and refreshes UIManage. m_isRoll stops a second spin and keeps the screen from closing while the
 * wheel turns.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILuckGame : MonoBehaviour {
	public class LuckItem {
		public UISprite m_icon;
		public UILabel m_txtnum;
		public LuckItemInfo m_info;
	}
	public class DotFlash {
		public UISprite m_blue;
		public UISprite m_red;
	}
	
	private List<LuckItem> m_luckitemList = new List<LuckItem>();
	private List<DotFlash> m_dot = new List<DotFlash>();
	
	public UIAtlas m_atlas;
	public GameObject m_trunPlate;
	
	public GameObject m_btnRoll;
	public UILabel m_txtCost;
	public UISprite m_iconCost;
	
	public GameObject m_rollback;
	public GameObject m_btnBack;
	
	public GameObject m_rollbar;
	public GameObject m_pin;
	
	public GameObject m_txtSrcNum;
	
	/// <summary>
	/// Current wheel angle in degrees; it grows past 360 during a spin and is reduced modulo 360
	/// when drawn and when the next spin starts.
	/// </summary>
	private float m_startRotation;
	private bool m_isRoll;
	/// <summary>
	/// Target angle at which the spin stops.
	/// </summary>
	private float m_rotate;
	
	private float m_second;
	/// <summary>
	/// Seconds between lamp colour swaps.
	/// </summary>
	private float m_flashTime = 0.25f;
	private bool m_flshblue;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(m_btnBack).onClick = OnBack;
		UIEventListener.Get(m_btnRoll).onClick = OnStartRoll;
		InitItem();
		InitRotation();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	private float m_decTime;
	private float m_old;
	/// <summary>
	/// Degrees added per physics step; set to 15 when a spin starts.
	/// </summary>
	private float m_vol = 10f;
	
	/// <summary>
	/// Stays -1 until the first spin; OnGetItem does nothing for an out-of-range index.
	/// </summary>
	private int m_getIndex = -1;
	
	void FixedUpdate() {
		if(m_isRoll) {
			// Inside FixedUpdate, Time.deltaTime is the fixed step, so m_second counts real
			// seconds toward the 0.25 s swap.
			if(m_second >= m_flashTime) {
				m_second = 0;
				m_flshblue = !m_flshblue;
				for(int i = 0; i < m_dot.Count; i++) {
					// Even and odd lamps show opposite colours, so each swap makes the colours
					// alternate around the rim.
					if(i % 2 == 0) {
						m_dot[i].m_blue.gameObject.SetActive(!m_flshblue);
						m_dot[i].m_red.gameObject.SetActive(m_flshblue);
					} else {
						m_dot[i].m_blue.gameObject.SetActive(m_flshblue);
						m_dot[i].m_red.gameObject.SetActive(!m_flshblue);
					}
				}
			} else {
				m_second += Time.deltaTime;
			}
			m_startRotation += m_vol;
			// Braking starts once less than one full turn remains.
			if(m_rotate - m_startRotation < 360) {
				if(m_decTime > 0.5f) {
					m_decTime = 0;
				} else {
					m_decTime = 0f;
					// m_old collects the degrees moved. Each time it reaches 1° the speed drops by
					// 4.5%, e.g. 15 becomes 14.325. The speed never falls below 0.1° per step, so
					// the wheel keeps moving until it reaches the target.
					m_old += m_vol;
					if(m_old / 1f >= 1f) {
						m_vol *= 0.955f;
						m_old = 0f;
					}
					if(m_vol < 0.1f) {
						m_vol = 0.1f;
					}
				}
			}
			
			// Stopping once the angle passes the target means the wheel can overshoot by up to one
			// step.
			if(m_rotate <= m_startRotation) {
				m_isRoll = false;
				OnGetItem();
			} else {
				UpdateRotation(m_startRotation % 360);
			}
		}
	}
	
	void InitItem() {
		foreach(var iter in LuckItemData.m_luckItemList) {
			AddLuckItem(iter);
		}
		
		for(int i = 0; i < m_luckitemList.Count; i++) {
			// Icons sit at radius 208 and counts at radius 137, each rotated by -i*36 so it turns
			// with its slot.
			var pos = GetPosByRotation(new Vector3(0, 0, 0), i * 36, 208);
			m_luckitemList[i].m_icon.transform.localPosition = pos;
			var pos2 = GetPosByRotation(Vector3.zero, i * 36, 137);
			m_luckitemList[i].m_txtnum.transform.localPosition = pos2;
			m_luckitemList[i].m_icon.transform.localRotation =
				Quaternion.Euler(new Vector3(0, 0, (float)(-i) * 36));
			m_luckitemList[i].m_txtnum.transform.localRotation =
				Quaternion.Euler(new Vector3(0, 0, (float)(-i) * 36));
		}
		// Places 36 lamps at 10° steps on radius 291. Blue and red share each position, and only
		// one of the two is shown while spinning.
		for(int i = 0; i < 36; i++) {
			var dot = new DotFlash();
			var blue = NGUITools.AddSprite(m_trunPlate, m_atlas, "roulette_light_blue");
			blue.transform.parent = m_trunPlate.transform;
			blue.width = 52;
			blue.height = 52;
			blue.depth = 120;
			dot.m_blue = blue;
			blue.gameObject.SetActive(false);
			blue.transform.localPosition = GetPosByRotation(Vector3.zero, i * 10, 291);
			
			var red = NGUITools.AddSprite(m_trunPlate, m_atlas, "roulette_light_red");
			red.transform.parent = m_trunPlate.transform;
			red.width = 52;
			red.height = 52;
			red.depth = 120;
			dot.m_red = red;
			red.gameObject.SetActive(false);
			red.transform.localPosition = GetPosByRotation(Vector3.zero, i * 10, 291);
			m_dot.Add(dot);
		}
	}
	void AddLuckItem(LuckItemInfo lii) {
		var lkitem = new LuckItem();
		lkitem.m_info = lii;
		var sprite = NGUITools.AddSprite(m_trunPlate, m_atlas, string.Empty);
		sprite.transform.parent = m_trunPlate.transform;
		sprite.spriteName = lii.itemIcon;
		sprite.width = 100;
		sprite.height = 100;
		// Icon depth 105 is lower than the lamps' depth of 120.
		sprite.depth = 105;
		lkitem.m_icon = sprite;
		// The count label is a copy of m_txtSrcNum moved onto the turntable, with position and
		// scale reset after the move.
		var textnum = (GameObject)Instantiate(m_txtSrcNum, Vector3.zero, Quaternion.identity);
		var label = textnum.GetComponent<UILabel>();
		label.transform.parent = m_trunPlate.transform;
		label.transform.localPosition = Vector3.zero;
		label.transform.localScale = Vector3.one;
		label.text = string.Format("{0}", lii.itemNum);
		lkitem.m_txtnum = label;
		
		m_luckitemList.Add(lkitem);
	}
	
	void UpdateRotation(float rotation) {
		// The backdrop turns by -rotation while each slot moves to i*36 + rotation, so the items
		// and the backdrop turn together.
		m_rollback.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -rotation));
		for(int i = 0; i < m_luckitemList.Count; i++) {
			var pos = GetPosByRotation(new Vector3(0, 0, 0), i * 36 + rotation, 208);
			m_luckitemList[i].m_icon.transform.localPosition = pos;
			m_luckitemList[i].m_icon.transform.localRotation =
				Quaternion.Euler(new Vector3(0, 0, (float)(-i) * 36 - rotation));
			var pos2 = GetPosByRotation(Vector3.zero, i * 36 + rotation, 137);
			m_luckitemList[i].m_txtnum.transform.localPosition = pos2;
			m_luckitemList[i].m_txtnum.transform.localRotation =
				Quaternion.Euler(new Vector3(0, 0, (float)(-i) * 36 - rotation));
		}
	}
	void InitRotation() {
		m_pin.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		m_rollback.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
		for(int i = 0; i < m_luckitemList.Count; i++) {
			var pos = GetPosByRotation(new Vector3(0, 0, 0), i * 36, 208);
			m_luckitemList[i].m_icon.transform.localPosition = pos;
			m_luckitemList[i].m_icon.transform.localRotation =
				Quaternion.Euler(new Vector3(0, 0, (float)(-i) * 36));
			var pos2 = GetPosByRotation(Vector3.zero, i * 36, 137);
			m_luckitemList[i].m_txtnum.transform.localPosition = pos2;
			m_luckitemList[i].m_txtnum.transform.localRotation =
				Quaternion.Euler(new Vector3(0, 0, (float)(-i) * 36));
		}
	}
	
	Vector3 GetPosByRotation(Vector3 center, float rotation, float radius) {
		Vector3 vec = Vector3.zero;
		// The angle is measured clockwise from straight up: 0° gives (0, radius), and 90° at
		// radius 208 gives (208, 0).
		vec.x += radius * Mathf.Sin(rotation * Mathf.PI / 180);
		vec.y += radius * Mathf.Cos(rotation * Mathf.PI / 180);
		return vec;
	}
	
	int GetRandomRotate() {
		int totalRate = 0;
		// Rates are weights out of 10000. With rates 5000 and 3000, a draw of 6000 passes slot 0
		// (5000) and stops at slot 1 (8000); a draw above the total falls back to slot 0.
		int rate = Random.Range(0, 10000);
		for(int i = 0; i < m_luckitemList.Count; i++) {
			totalRate += m_luckitemList[i].m_info.rate;
			if(rate <= totalRate) {
				return i;
			}
		}
		return 0;
	}
	
	void OnStartRoll(GameObject obj) {
		if(m_isRoll) {
			return;
		}
		var success = PlayerData.TakeCost(CostType.Cost_Type_Coins, 1000);
		if(success) {
			m_isRoll = true;
			
			m_vol = 15f;
			
			m_getIndex = GetRandomRotate();
			// With int arguments, Random.Range excludes 15, so the offset runs from -15 to 14. For
			// slot 2 with offset 0 the target is 2160 - 72 = 2088, which brings slot 2's angle of
			// 72 + 2088 to 2160, i.e. 0°, straight up.
			m_rotate = Random.Range(-15, 15) - (m_getIndex * 36) + 360 * 6;
			// Reducing the start angle modulo 360 makes the spin begin from the wheel's visible
			// angle, e.g. a previous stop at 2088 restarts from 288.
			m_startRotation = m_startRotation % 360;
			UIManage.instance.UpdateAssets();
		} else {
			UIManage.Pay15MB(false);
		}
	}
	void OnBack(GameObject obj) {
		OnReturn();
	}
	
	void OnGetItem() {
		foreach(var iter in m_dot) {
			iter.m_blue.gameObject.SetActive(false);
			iter.m_red.gameObject.SetActive(false);
		}
		// The lamps are switched off before these checks, so they go dark even when nothing is
		// awarded.
		if(m_getIndex >= m_luckitemList.Count  || m_getIndex < 0) {
			return;
		}
		var luckitem = m_luckitemList[m_getIndex].m_info;
		if(luckitem == null) {
			return;
		}
		var item = new ItemRecord(luckitem.itemID, luckitem.itemNum);
		var itemInfo = ItemData.GetItemInfoByID(luckitem.itemID);
		if(itemInfo != null) {
			if(itemInfo.m_type == ItemType.Item_Type_GiftPackage) {
				// A gift package is replaced by its drop entries: each drop is rolled through
				// DropData, saved, and listed as name x count, separated by commas.
				ItemRecord[] itemRecord = new ItemRecord[itemInfo.m_dropItem.Length];
				for(int j = 0; j < itemInfo.m_dropItem.Length; j++) {
					itemRecord[j] = DropData.GetDropItem(itemInfo.m_dropItem[j]);
				}
				foreach(var rec in itemRecord) {
					ItemData.AddItemToSaves(rec);
				}
				string str = Localization.Get("itemgift");
				for(int j = 0; j < itemRecord.Length; j++) {
					var inf = ItemData.GetItemInfoByID(itemRecord[j].m_id);
					if(inf != null) {
						if(j != 0) {
							str += ",";
						}
						str += string.Format("{0}x{1}", Localization.Get(inf.m_name),
							itemRecord[j].m_num);
					}
				}
				UIJumpText.instance.ShowJumpText(str);
			} else {
				ItemData.AddItemToSaves(item);
				var str = string.Format("{0}{1}x{2}", Localization.Get("itemgift"),
					Localization.Get(itemInfo.m_name), luckitem.itemNum);
				UIJumpText.instance.ShowJumpText(str);
			}
			// UIManage is refreshed only when item info was found.
			UIManage.instance.UpdateItem();
			UIManage.instance.UpdateAssets();
			UIManage.instance.UpdateActor();
		}
	}
	
	void OnReturn() {
		if(m_isRoll) {
			// While the wheel spins, the screen is not hidden; it is passed to UIManage.AddUIOpen
			// instead.
			UIManage.instance.AddUIOpen(gameObject);
			return;
		}
		UIManage.instance.ShowLuckGame(false);
		m_isRoll = false;
		// Closing resets the wheel to 0° so the next opening starts from the initial layout.
		m_startRotation = 0;
		UpdateRotation(m_startRotation);
		UIManage.instance.m_PlayerAssets.SetActive(false);
	}
}
