// Tasks, awards, the prize calendar and the daily quest through the start (see PlayedGame): the calendar's day
// taken, the task the server then reports done taken from the tasks (their list refreshed), the daily quest's prize taken.
// Then DailyQuestModel's refusals, and the next day's start in the server's time zone.
using System.Linq;
using Xunit;

public class TasksTests{
	[ Fact ]
	public void calendarDayTaskAwardAndDailyQuestPrizeAreTakenAndCounted(){
		using PlayedGame game = new PlayedGame( "player.scenario" );
		game.toMainMenu();
		game.clickWhenShown( "DialogsCont/DLGDailyQuestInfo/btn_close" );

		// the calendar's days from the server: day 4 taken (3000 gold, doubled for VIP)
		game.run( "click Managers/mainMenuCont/DownPanelBtnCalendar" );
		Assert.Contains( "tm_day_num \"7\"", game.tree( "DialogsCont/DLGPrizeCalendar" ) );
		game.run( "click DialogsCont/DLGPrizeCalendar/btn_ok" );
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_gold \"256000\"" ) );
		game.run( "click DialogsCont/DLGPrizeCalendar/btn_ok" );

		// the task the server reports done is the tasks' first row; its award taken
		game.waitFor( () => game.tree( "DialogsCont" ) == "DialogsCont\n" );
		game.fastMenu( "tasks_pass_btn" );
		game.waitFor( () => game.tree( "DialogsCont/DLGTasksLit/TasksContent/contentContainer/TASK_ITEM(Clone)" ).Contains( "tk2dTextMesh \"7/7\"" ) );	// 7 days in a row of 7
		Assert.Contains( "GetAwardFrame", game.tree( "DialogsCont/DLGTasksLit/TasksContent/contentContainer/TASK_ITEM(Clone)" ) );
		game.run( "click DialogsCont/DLGTasksLit/TasksContent/contentContainer/TASK_ITEM(Clone)" );
		game.run( "step 1" );
		game.clickWhenShown( "DialogsCont/DLGAwardCommon/btn_ok" );
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_crystal \"5005\"" ) );
		game.waitFor( () => game.tree( "DialogsCont/DLGTasksLit/TasksContent/contentContainer" ).Contains( "tk2dTextMesh \"7/14\"" ) );	// the tasks under it: the next level
		game.clickWhenShown( "DialogsCont/DLGTasksLit/btn_close" );

		// the daily quest's points from the server: its prize taken
		game.waitFor( () => game.tree( "DialogsCont" ) == "DialogsCont\n" );
		game.run( "click Managers/mainMenuCont/DownPanelBtnDailyQuest" );
		game.waitFor( () => game.tree( "DialogsCont/DLGDailyQuestInfo" ).Contains( "Value \"100/100\"" ) );
		game.run( "click DialogsCont/DLGDailyQuestInfo/btn_ok" );
		game.run( "step 1" );
		game.clickWhenShown( "DialogsCont/DLGAwardCommon/btn_ok" );
		game.waitFor( () => game.tree( "Managers/upCont" ).Contains( "txt_money_gold \"261000\"" ) );
		Assert.Equal( "", game.errors.ToString() );

		var sent = game.server.ReceivedCommands().Where( c => c.server == "main" ).Select( c => c.id ).ToList();
		Assert.Equal( new ushort[]{ 16, 14, 350, 351 }, sent.Where( id => id == 16 || id == 14 || id == 350 || id == 351 ) );
		Assert.Equal( new byte[]{ 1, 3, 2 }, game.server.ReceivedCommands().First( c => c.id == 14 ).payload );	// AI_ONEND_DAYS_COUNT level 2
	}

	[ Theory ]
	[ InlineData( 11, false, 50 ) ]
	[ InlineData( 12, true, 50 ) ]
	[ InlineData( 12, false, 49 ) ]
	public void dailyQuestPrizeIsNotAskedBelowItsLevelTwiceOrShortOfPoints( short level, bool taken, short points ){
		HumanPerson viewer = Game.reset( level );
		using ServerPeer peer = ServerPeer.main();
		viewer.daily_quest.is_prize_got = taken;
		viewer.daily_quest.all_progress_points = points;
		viewer.daily_quest.need_progress_points_for_prize = 50;
		Assert.False( DailyQuestModel.canGetDailyQuestPrize() );
		Assert.False( DailyQuestModel.getDailyQuestPrize() );
		Assert.Equal( taken, viewer.daily_quest.is_prize_got );
		Assert.Null( peer.receive( 300 ) );
	}

	// the daily quest's timer runs to 5 o'clock of the server's time zone, where dayFromTime starts the next day
	[ Fact ]
	public void theNextDayStartsAtFiveInTheServersTimeZone(){
		ByteArray moscow_noon = new ByteArray();
		moscow_noon.writeSignedByte( 3 );
		moscow_noon.writeSignedByte( 3 );
		moscow_noon.writeUnsignedLong( 17652708000UL );	// 2025-12-09 09:00 GMT (noon in Moscow), in tenths of a second since 1970
		try{
			MyTime.readTimeAndZone( Game.reader( moscow_noon ) );
			ulong next_day = MyTime.curTime + ( ulong )MyTime.timeToNextDay().TotalSeconds * 10;
			Assert.Equal( 5, MyTime.timeOfNextDay().Hour );
			Assert.Equal( MyTime.dayFromTime( MyTime.curTime ) + 1, MyTime.dayFromTime( next_day ) );
			Assert.Equal( MyTime.dayFromTime( MyTime.curTime ), MyTime.dayFromTime( next_day - 10 ) );
		}finally{
			ByteArray gmt = new ByteArray();
			gmt.writeSignedByte( 0 );
			gmt.writeSignedByte( 0 );
			gmt.writeUnsignedLong( 17652708000UL );
			MyTime.readTimeAndZone( Game.reader( gmt ) );
		}
	}
}
