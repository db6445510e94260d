/*
 * Turns server packets into Adjust analytics events. parseAndCallEvent reads a 64-bit event code.
 * Registration goes to a path that also reads the user uid, and every other code goes straight to
 * an event built from its token. Both paths end in callEv, which wraps Adjust.trackEvent in an
 * action and hands it to ClientEventManagerBase.invoke rather than calling the SDK in place.
 */
using System;

public static class ParseAdjust
{
  /// <summary>
  /// Each member is a single bit. A code from the stream is matched against one member at a time,
  /// so a value with several bits set matches no case.
  /// </summary>
  public enum HOGAdjustEvent : ulong
  {
    HOGAdjust_REGISTRATION = 0x1,
    HOGAdjust_BECOME_DEPOSITOR = 0x2,
    HOGAdjust_DAY_1_RETENTION = 0x4,
    HOGAdjust_DAY_7_RETENTION = 0x8,
    HOGAdjust_DAY_30_RETENTION = 0x10,
    HOGAdjust_COMPLETE_TUTORIAL = 0x20,
    HOGAdjust_DEPOSIT = 0x40,
    HOGAdjust_REACH_LVL_5 = 0x80,
    HOGAdjust_REACH_LVL_10 = 0x100,
    HOGAdjust_2_SESSIONS_ON_INSTALL_DAY = 0x200,
    HOGAdjust_REFUND = 0x400
  }



  private static string getEventToken(HOGAdjustEvent event_type)
  {
    switch(event_type)
    {
    case HOGAdjustEvent.HOGAdjust_DAY_30_RETENTION:
      return "ADJUST_EVENT_TOKEN_DAY_30_RETENTION";

    case HOGAdjustEvent.HOGAdjust_COMPLETE_TUTORIAL:
      return "ADJUST_EVENT_TOKEN_COMPLETE_TUTORIAL";

    case HOGAdjustEvent.HOGAdjust_DEPOSIT:
      return "ADJUST_EVENT_TOKEN_DEPOSIT";

    case HOGAdjustEvent.HOGAdjust_REACH_LVL_5:
      return "ADJUST_EVENT_TOKEN_REACH_LVL_5";

    case HOGAdjustEvent.HOGAdjust_REACH_LVL_10:
      return "ADJUST_EVENT_TOKEN_REACH_LVL_10";

    case HOGAdjustEvent.HOGAdjust_2_SESSIONS_ON_INSTALL_DAY:
      return "ADJUST_EVENT_TOKEN_2_SESSIONS_ON_INSTALL_DAY";

    case HOGAdjustEvent.HOGAdjust_REFUND:
      return "ADJUST_EVENT_TOKEN_REFUND";

    case HOGAdjustEvent.HOGAdjust_REGISTRATION:
      return "ADJUST_EVENT_TOKEN_REGISTRATION";

    case HOGAdjustEvent.HOGAdjust_DAY_1_RETENTION:
      return "ADJUST_EVENT_TOKEN_DAY_1_RETENTION";

    case HOGAdjustEvent.HOGAdjust_DAY_7_RETENTION:
      return "ADJUST_EVENT_TOKEN_DAY_7_RETENTION";

    case HOGAdjustEvent.HOGAdjust_BECOME_DEPOSITOR:
      return "ADJUST_EVENT_TOKEN_BECOME_DEPOSITOR";
    }

    // Reached for any value that has no case, including zero or combined bits; the event is then
    // created with an empty token.
    return string.Empty;
  }

  public static void parseAndCallEvent(MyBinaryReader bytes)
	{
		ulong		value = bytes.ReadUInt64();
    HOGAdjustEvent ev = (HOGAdjustEvent)value;
    if ((ulong)ev == (ulong)HOGAdjustEvent.HOGAdjust_REGISTRATION)
    {
      parseAndCallRegistration(bytes);
      return;
    }

    callSimpleEvent(ev);
	}

  private static void callSimpleEvent(HOGAdjustEvent type)
	{
    Dbg.logFormat("ParseAdjust.callSimpleEvent( {0} )", type);

    com.adjust.sdk.AdjustEvent adjust_event = new com.adjust.sdk.AdjustEvent( getEventToken(type) );
		callEv(adjust_event);
	}

  private static void parseAndCallRegistration(MyBinaryReader bytes)
  {
    Dbg.log("ParseAdjust.parseAndCallRegistration()", true);

    // The uid follows the 8-byte event code in the same stream, so it is read only on the
    // registration path.
    BigUid uid = bytes.ReadBigUid();

    com.adjust.sdk.AdjustEvent adjust_event = new com.adjust.sdk.AdjustEvent( getEventToken(HOGAdjustEvent.HOGAdjust_REGISTRATION) );
    // Tags the event with the uid as a partner parameter; for a uid of 42 the value is "u:42".
    adjust_event.addPartnerParameter("id", string.Format("u:{0}", uid.uid));
    callEv(adjust_event);
  }

  private static void callEv(com.adjust.sdk.AdjustEvent ev)
  {
    // The closure captures ev, so the event built above is the one tracked when invoke runs the
    // action.
    Action track_action = delegate()
    {
	    com.adjust.sdk.Adjust.trackEvent(ev);
    };
    ClientEventManagerBase.invoke(track_action);
  }
}
