/*
 * Handles messages from the main server: static data, viewer info, chat server details, time sync,
 * debug text and errors. Most handlers parse and then raise a ServerEventManagerMain or
 * ServerEventManagerErrors event. onStaticData raises none, and onChatServerInfo may open the chat
 * connection instead. Both time messages go through parseTime_And_GetMistakeSeconds, which updates
 * MyTime.curTime from the message and measures how far it moved.
 */
using System;
using UnityEngine;

public static class MainHandlers
{
	public static void onStaticData(MyBinaryReader bytes)
	{
		// Static data is parsed and logged, but no event is raised.
		ParseMain.parseStaticData(bytes);
		Dbg.log("MainHandlers.onStaticData() completed.", true);
	}

	public static void onPrimaryViewerInfo(MyBinaryReader bytes)
	{
		Dbg.log("MainHandlers.onPrimaryViewerInfo()", true);
		ParseMain.parsePrimaryViewerInfo(bytes);
		ServerEventManagerMain.onPrimaryViewerInfo.Invoke();
	}

	public static void onPersonMarketIdentity(MyBinaryReader bytes)
	{
		Dbg.logErr("MainHandlers.onPersonMarketIdentity()", new object[0]);
		ParseMain.parsePersonMarketIdentity(bytes);
		ServerEventManagerMain.onPersonMarketIdentity.Invoke();
	}

	public static void onChatServerInfo(MyBinaryReader bytes)
	{
		Dbg.log("MainHandlers.onChatServerInfo()", true);
		int tickets_count = ParseMain.parseChatServerInfo(bytes);
		// The payload is parsed either way. The chat connection is opened with the ticket count
		// only when MyTesting.isChatAvailable() returns true.
		if (MyTesting.isChatAvailable())
		{
			ServerConnector.connectToChatServer(tickets_count);
		}
	}

	public static void onEnableGui(MyBinaryReader bytes)
	{
		ServerEventManagerMain.onEnableGui.Invoke();
	}

	public static void onPingCommand(MyBinaryReader bytes)
	{
		// The log reads MyTime.curTime after this call, so it shows the newly read time.
		float mistake_seconds = parseTime_And_GetMistakeSeconds(bytes);
		Dbg.logFormat("MainHandlers.onPingCommand()   cur_time {0}  seconds_mistake {1}", new object[]
		{
			MyTime.curTime,
			mistake_seconds
		});
		// A gap over three seconds in either direction only adds a log line, and nothing is
		// corrected. For example, a 5 s shift logs the extra message, while 2.5 s does not.
		if (Math.Abs(mistake_seconds) > 3f)
		{
			Dbg.logFormat("MainHandlers.onPingCommand()  mistake_seconds is too big  {0}", new object[]
			{
				mistake_seconds
			});
		}
	}

	public static void onCurrentTime(MyBinaryReader bytes)
	{
		// The array elements are evaluated left to right, so MyTime.curTime is captured before the
		// parse call updates it, and the logged cur_time is the old value.
		Dbg.logFormat("MainHandlers.onCurrentTime()   cur_time {0}  mistake_seconds {1}", new object[]
		{
			MyTime.curTime,
			parseTime_And_GetMistakeSeconds(bytes)
		});
	}

	public static void debugMessageFromServer(MyBinaryReader bytes)
	{
		// Server debug text is read as one string and logged as a warning, with no event.
		string message = bytes.ReadString();
		Dbg.logWarning(message, new object[0]);
	}

	private static float parseTime_And_GetMistakeSeconds(MyBinaryReader bytes)
	{
		// The previous time must be saved before readTime overwrites MyTime.curTime.
		ulong old_time = MyTime.curTime;
		MyTime.readTime(bytes);
		// When time moved forward, the previous-to-current helper is used. Otherwise, including
		// when the time is unchanged, the current-to-next helper gets the saved time.
		if (old_time < MyTime.curTime)
		{
			return MyTime.secondsFromPrevCurTimeToCurTime(old_time);
		}
		return MyTime.secondsFromCurTimeToNextCurTime(old_time);
	}

	public static void onLoggedFromAnotherPlace(MyBinaryReader bytes)
	{
		Dbg.logFormat("MainHandlers.onLoggedFromAnotherPlace()", new object[0]);
		ServerEventManagerErrors.onLoggedFromAnotherPlace.Invoke();
	}

	public static void onErrorMsg(MyBinaryReader bytes)
	{
		string msg = ParseCommon.parseErrorMsg(bytes);
		Dbg.logErr("MainHandlers.onErrorMsg( {0} )", new object[]
		{
			msg
		});
		ServerEventManagerErrors.onErrorMsg.Invoke(msg);
	}

	public static void onBadHandshake(MyBinaryReader bytes)
	{
		ServerEventManagerMain.onBadHandshake.Invoke();
	}

	public static void onPlayerNameError(MyBinaryReader bytes)
	{
		// A single byte is cast to SetNameErrorCode, and the cast keeps values that have no named
		// member.
		MainModel.SetNameErrorCode error_code = (MainModel.SetNameErrorCode)bytes.ReadByte();
		ServerEventManagerErrors.onErrorPlayerName.Invoke(error_code);
	}

	public static void onAppVersionError(MyBinaryReader bytes)
	{
		// The client's version string comes first and the required version second, and the reads
		// must follow that order.
		string my_ver = bytes.ReadString();
		string req_ver = bytes.ReadString();
		Dbg.logFormat("MainHandlers.onAppVersionError( my {0},  req {1} )", new object[]
		{
			my_ver,
			req_ver
		});
		ServerEventManagerErrors.onAppVersionError.Invoke(my_ver, req_ver);
	}

	public static void onIncorrectParams(MyBinaryReader bytes)
	{
		Dbg.logErr("MainHandlers.onIncorrectParams()", new object[0]);
		ServerEventManagerErrors.onIncorrectParams.Invoke(ServerConst.ServerKind.MAIN);
	}
}
