/// <summary>
/// The nine pets in PetData.strType order ("peta" to "peti"). None and Max both mean no pet; 9 is
/// the saved default of the current pet.
/// </summary>
public enum PetType
{
	Pet_Type_MaCook,
	Pet_Type_PetB,
	Pet_Type_PetC,
	Pet_Type_PetD,
	Pet_Type_PetE,
	Pet_Type_PetF,
	Pet_Type_PetG,
	Pet_Type_PetH,
	Pet_Type_PetI,
	Pet_Type_None,
	Pet_Type_Max = 9
}
