public static class SysMessageIdExpander {
	public static bool hasMessage( this SysMessageId current ) {
		return current != SysMessageId.NO_MESSAGE;
	}
}
