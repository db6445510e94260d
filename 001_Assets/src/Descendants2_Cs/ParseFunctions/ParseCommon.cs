/// <summary>
/// Reads an error message as a single string and returns it.
/// </summary>
public static class ParseCommon
{
	public static string parseErrorMsg(MyBinaryReader bytes)
	{
		Dbg.log("ParseMain.parseErrorMsg()", true);

    string		error_msg = bytes.ReadString();
		return error_msg;
	}
}
