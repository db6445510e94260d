// Ids of the system messages saved on the client: the text of id N is BaseS.PRESAVED_SYSTENM_MESSAGE_N.
public enum SysMessageId : byte {
	NO_MESSAGE = 0
}

public static class SysMessageIdExpander {
	/// <summary>
	/// Any value other than 0 counts as a message, even one with no matching string field.
	/// </summary>
	public static bool hasMessage( this SysMessageId current ) {
		return current != SysMessageId.NO_MESSAGE;
	}
}
