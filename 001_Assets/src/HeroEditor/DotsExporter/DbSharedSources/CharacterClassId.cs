/// <summary>
/// Adds hasClass, which is true for any id except CCI_NO_CLASS.
/// </summary>
public static class CharacterClassIdExpander
{
	public static bool hasClass(this CharacterClassId cci)
	{
		return cci != CharacterClassId.CCI_NO_CLASS;
	}


}
