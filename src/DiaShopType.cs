/// <summary>
/// Diamond shop pack kinds, in DiamondData.strType order.
/// </summary>
public enum DiaShopType
{
	DiaShop_Type_Vip,
	DiaShop_Type_Diamond,
	DiaShop_Type_Coin
}
