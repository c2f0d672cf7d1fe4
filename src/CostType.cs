/// <summary>
/// The tables convert "Coin" to 0 and "Diamond" to 1. Coin, Coins and Gold are one value, and RMB
/// and Money (real money) another.
/// </summary>
public enum CostType
{
	Cost_Type_Coin = 0,
	Cost_Type_Coins = 0,
	Cost_Type_Gold = 0,
	Cost_Type_Diamond = 1,
	Cost_Type_RMB = 2,
	Cost_Type_Money = 2
}
