using System;
using System.Collections.Generic;

// Local notifications of the device. While the game has no focus, notifications are planned for the moment the
// workshop's stones are made and the moment the heroes' energy is full again; when the game gets the focus back they
// are cancelled. The device part is a plain stand-in: it records what would be scheduled in LocalSave.planned_notifications.
public static class HOGNotifications
{
	public enum NotificationsMode : byte
	{
		OFF = 0,		// "Выкл."
		ONE_TIME,		// "Важные": только ближайшее уведомление
		ALL				// "Все"
	}


	public static void updateNotifications( bool has_focus )
	{
		Dbg.logFormat( "HOGNotifications.updateNotifications( has_focus {0} )   mode {1}", has_focus, LocalSave.notificationsMode );

		cancelAllNotifications();

		if ( has_focus ) { return; }

		planNotifications( LocalSave.notificationsMode );
	} // end updateNotifications()


	static void planNotifications( NotificationsMode mode )
	{
		HumanPerson hp = GlobalCache.p_viewer;
		if ( mode == NotificationsMode.OFF || hp == null ) { return; }

		List<Notification> notifications = new List<Notification>();
		addNotification( notifications, BaseS.NOTIFICATION_STONES_TITLE, BaseS.NOTIFICATION_STONES_MESSAGE, hp.works.timeUntilLastWorkFinishedInMilliseconds );
		addNotification( notifications, BaseS.NOTIFICATION_HEROES_TITLE, BaseS.NOTIFICATION_HEROES_MESSAGE, hp.timeUntilUnitsMaxEnergyInMilliseconds );

		notifications.Sort( ( a, b ) => a.delay_ms.CompareTo( b.delay_ms ) );
		if ( mode == NotificationsMode.ONE_TIME && notifications.Count > 1 )
		{
			notifications.RemoveRange( 1, notifications.Count - 1 );
		}

		foreach ( Notification notification in notifications )
		{
			scheduleLocalNotification( notification );
		}
	} // end planNotifications()


	static void addNotification( List<Notification> notifications, string title, string message, long delay_ms )
	{
		if ( delay_ms <= 0 ) { return; }

		notifications.Add( new Notification( title, message, delay_ms ) );
	} // end addNotification()


	static void scheduleLocalNotification( Notification notification )
	{
		DateTime fire_time = DateTime.Now.AddMilliseconds( notification.delay_ms );
		Dbg.logFormat( "HOGNotifications.scheduleLocalNotification()   \"{0}\" at {1:yyyy-MM-dd HH:mm:ss}", notification.title, fire_time );

		LocalSave.planned_notifications += string.Format( "{0:yyyy-MM-dd HH:mm:ss}\t{1}\t{2}\n", fire_time, notification.title, notification.message );
	} // end scheduleLocalNotification()


	static void cancelAllNotifications()
	{
		if ( LocalSave.planned_notifications.Length == 0 ) { return; }

		Dbg.log( "HOGNotifications.cancelAllNotifications()", true );
		LocalSave.planned_notifications = string.Empty;
	} // end cancelAllNotifications()


	struct Notification
	{
		public readonly string title;
		public readonly string message;
		public readonly long delay_ms;

		public Notification( string title, string message, long delay_ms )
		{
			this.title = title;
			this.message = message;
			this.delay_ms = delay_ms;
		}
	}

} // end class HOGNotifications
