/// <summary>
/// Forwards the server's presaved-system-message event to client listeners, and reports a message
/// as actual while one exists and the current time has not passed its show end time.
/// </summary>
public static class SystemMessagesModel
{

	public static void initListeners()
	{
		ServerEventManagerSystemMessages.onPresavedSystemMessage += onPresavedSystemMessage;
	} // end initListeners()


	private static void onPresavedSystemMessage()
	{
		Dbg.log( "SystemMessagesModel.onPresavedSystemMessage()", true );
		ClientEventManagerBase.invoke( ClientEventManagerSystemMessages.onPresavedSystemMessage );
	}

	public static bool hasActualMessage()
	{
		if ( !SysMessageIdExpander.hasMessage( GlobalCache.sysMessageId ) ) { return false; }
		
		if ( MyTime.curTime > GlobalCache.showEndTime ) { return false; }

		return true;
	}

} // end class SystemMessagesModel
