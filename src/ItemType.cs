/// <summary>
/// Kinds of items. Values 0 to 6 are the run items' save slots in ItemSaveInfo. The shops filter by
/// order: the in-run shop lists types up to Magnet, the start shop types below GiftPackage and the
/// item shop types below Cards. Types between DecCoinPer and Distance carry a drop list.
/// </summary>
public enum ItemType
{
	Item_Type_None = -1,
	Item_Type_Fly,
	Item_Type_Shield,
	Item_Type_Double,
	Item_Type_Magnet,
	Item_Type_Crazy,
	Item_Type_Coin,
	Item_Type_Diamond,
	Item_Type_MagnetRange,
	Item_Type_DecCoinPer,
	Item_Type_TreasureBox,
	Item_Type_Distance,
	Item_Type_GiftPackage,
	Item_Type_Cards,
	Item_Type_Stuff,
	Item_Type_Clothes,
	Item_Type_Ornament,
	/// <summary>
	/// The hat category of the dress screen.
	/// </summary>
	Item_Type_Max
}
