/// <summary>
/// The four playable actors are 0 to 3, the order of their save slots.
/// </summary>
public enum ActorType
{
	Actor_Type_Jojo,
	Actor_Type_Tutu,
	Actor_Type_Lala,
	Actor_Type_Titi,
	Actor_Type_Tiger,
	Actor_Type_Max
}
