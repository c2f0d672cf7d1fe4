/*
 * Displays one mail in a popup and hands out its attached rewards. Show copies the title, text and
 * reward rows from a Mailinstance and registers the popup with UIManage. Update keeps the expiry
 * text in step with that mail each frame. GetReward credits the items, coins and diamonds whose
 * counts fall inside fixed ranges, refreshes the main UI, and closes the popup.
 */
using UnityEngine;

public class ViewMail : MonoBehaviour {

		public GameObject close_;
		public GameObject get_;

		public UILabel timeout_;
		public UILabel title_;
		public UILabel content_;

		public UISprite icon0_;
		public UILabel num0_;

		public UISprite icon1_;
		public UILabel num1_;

		public Mailinstance mail_instance;

		// Use this for initialization
		void Start () {
				UIEventListener.Get(close_).onClick = OnClose;
				UIEventListener.Get(get_).onClick = GetReward;
		}
	
		// Update is called once per frame
		void Update () {
				// Reads mail_instance every frame, so Show must have set it while the popup is
				// active.
				timeout_.text = mail_instance.time_out_.text;
		}

		void OnClose (GameObject obj)
		{
			OnReturn ();
		}

		void OnReturn ()
		{
			gameObject.SetActive(false);
		}

		public void Show(Mailinstance mi)
		{
			UIManage.instance.AddUIOpen (gameObject);
			mail_instance = mi;
			title_.text = mi.title_.text;
			content_.text = mi.content;
			// Row 0 shows diamonds (rewardmoney) and row 1 shows the item; each row appears only
			// for a positive count.
			if(mi.rewardmoney > 0)
			{
				num0_.text = "X" + mi.rewardmoney.ToString();
				icon0_.gameObject.SetActive(true);
				num0_.gameObject.SetActive(true);
				icon0_.spriteName = "icon_diamond";
			}
			else
			{
				icon0_.gameObject.SetActive(false);
				num0_.gameObject.SetActive(false);
			}
			if(mi.item_num > 0)
			{
				num1_.text = "X" + mi.item_num.ToString();
				icon1_.spriteName = ItemData.GetItemInfoByID(mi.reward_item).m_icon;
				icon1_.gameObject.SetActive(true);
				num1_.gameObject.SetActive(true);
			}
			else
			{
				icon1_.gameObject.SetActive(false);
				num1_.gameObject.SetActive(false);
			}
			if(mi.rewardmoney == 0 && mi.item_num == 0)
			{
				icon0_.gameObject.SetActive(false);
				num0_.gameObject.SetActive(false);
				icon1_.gameObject.SetActive(false);
				num1_.gameObject.SetActive(false);
			}
		}

		public void GetReward(GameObject obj)
		{
			bool isok = false;
			// Items are granted only for counts above 0 and below 5, coins only above 0 and below
			// 2, and diamonds only above 0 and below 300. The mail is removed only when at least
			// one of these was granted.
			if(mail_instance.item_num > 0 && mail_instance.item_num < 5)
			{
				isok = true;
				ItemInfo tempitem = ItemData.GetItemInfoByID(mail_instance.reward_item);
				if(tempitem != null)
				{
						if(tempitem.m_type == ItemType.Item_Type_GiftPackage)
						{
								// A gift package is opened once per copy. Example: with 2 copies
								// and 3 drop entries, 6 records from DropData.GetDropItem are
								// added to the saves.
								for(int i = 0; i < mail_instance.item_num;++i)
								{
										ItemRecord[] itemrecod = new ItemRecord[tempitem.m_dropItem.Length];
										for(int j= 0; j < tempitem.m_dropItem.Length;++j)
										{
												itemrecod[j] = DropData.GetDropItem( tempitem.m_dropItem[j] );
										}
										foreach(ItemRecord ir in itemrecod)
										{
												ItemData.AddItemToSaves(ir);
										}
								}
						}
						else
						{
								// Any other item is saved as one record carrying the full count.
								ItemRecord ir = new ItemRecord(mail_instance.reward_item,mail_instance.item_num);
								ItemData.AddItemToSaves(ir);
						}
				}
			}
			if(mail_instance.rewardcoin > 0 && mail_instance.rewardcoin < 2)
			{
				isok = true;
				PlayerData.coins += mail_instance.rewardcoin;
			}
			if(mail_instance.rewardmoney > 0 && mail_instance.rewardmoney < 300)
			{
				isok = true;
				PlayerData.diamond += mail_instance.rewardmoney;
			}
			UIJumpText.instance.ShowJumpText(Localization.Get("getSuccess"),new Color(),2.0f,35);
			UIManage.instance.UpdateItem();
			UIManage.instance.UpdateAssets();
			UIManage.instance.UpdateActor();
			if(isok)
				MailSystem.instance.RemoveMail(mail_instance);
			gameObject.SetActive(false);
		}
}
