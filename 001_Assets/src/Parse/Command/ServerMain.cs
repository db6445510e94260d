/*
 * Builds and sends client-to-server commands. Each method writes its arguments into a fresh
 * ByteArray in a fixed order and passes it to Send.call with a CommandFromClient code; commands
 * with no payload go through Send.call_nodata instead. Most methods return Send.call's bool
 * result, while sendBraredexRef and sendMainHandshake discard it. The order and width of each
 * write set the message layout, so reordering or retyping a write changes what the receiver gets.
 * sendMainHandshake is the exception: it addresses ServerConst.ServerKind.MAIN directly with
 * command 1 and takes its fields from GlobalCache, MyData and MyTime.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////
public static class ServerMain
{
   //////////////////////////////////////////////////////////////////////
   public static void sendBraredexRef ( string url_params
                           , TrackerPlatformId platform_id
                           , TrackerCluster  cluster
                           , string          platform_version
                           , string          device_name
                           , string          device_advertising_id
                           , string          referrer
                           , string          the_locale
                           , string          email)
   {
      // Nine fields are written in argument order. The two enums are narrowed to one byte each, so
      // any value above 255 would be truncated by the cast.
      var bytes = new ByteArray ();
   	bytes.writeString (url_params);
   	bytes.writeByte ((byte) platform_id);
   	bytes.writeByte ((byte) cluster);
   	bytes.writeString (platform_version);
   	bytes.writeString (device_name);
   	bytes.writeString (device_advertising_id);
   	bytes.writeString (referrer);
   	bytes.writeString (the_locale);
      bytes.writeString (email);

      // This command passes 0x8000 as the last argument where every other command here passes 0,
      // and its Send.call result is not returned.
      Send.call (CommandFromClient.SEND_BRAREDEX_REF, bytes, 0x8000);
   }

   //////////////////////////////////////////////////////////////////////
   public static bool setPlayerName (string name, bool is_free_of_charge)
   {
      ByteArray bytes = new ByteArray ();
      bytes.writeString (name);
      bytes.writeBool (is_free_of_charge);

      // The name string comes before the one-bool flag, and Send.call's result is returned
      // unchanged.
      return Send.call (CommandFromClient.SET_PLAYER_NAME, bytes, 0);
   }

   //////////////////////////////////////////////////////////////////////
   public static bool setSocialNetworkRated (SocialNetworkType social_network_type)
   {
      ByteArray bytes = new ByteArray ();
      bytes.writeByte ((byte) social_network_type);

      return Send.call (CommandFromClient.SET_SOCIAL_NETWORK_RATED, bytes, 0);
   }

   //////////////////////////////////////////////////////////////////////
   public static bool setLocation (SceneLocationId loc)
   {
      Dbg.logFormat ("setLocation( {0} )", loc);

      ByteArray bytes = new ByteArray ();
      bytes.writeByte ((byte) loc);
      
      return Send.call (CommandFromClient.SET_LOCATION, bytes, 0);
   }

   //////////////////////////////////////////////////////////////////////
   public static bool changeTutorialTask (TutorialTask tutorial_task)
   {
      ByteArray bytes = new ByteArray ();
      bytes.writeByte ((byte) tutorial_task);

      return Send.call (CommandFromClient.CHANGE_TUTORIAL_TASK, bytes, 0);
   }

   //////////////////////////////////////////////////////////////////////
   public static bool getAnotherPersonInfo (BigUid uid)
   {
      ByteArray bytes = new ByteArray ();
      // The uid writes itself into the buffer, so the payload is exactly what BigUid.toBytes
      // produces, with nothing after it.
      uid.toBytes (bytes);

      return Send.call (CommandFromClient.GET_ANOTHER_PERSON_INFO, bytes, 0);
   }

   //////////////////////////////////////////////////////////////////////
   public static bool buyEnergyFull ()
   {
      // There are no arguments, so no ByteArray is built and call_nodata sends the command code
      // alone.
      return Send.call_nodata (CommandFromClient.BUY_ENERGY_FULL, 0);
   }

   //////////////////////////////////////////////////////////////////////
   public static bool getMoneyForBonusPoints ()
   {
      return Send.call_nodata (CommandFromClient.GET_MONEY_FOR_BONUS_POINTS, 0);
   }

   //////////////////////////////////////////////////////////////////////
   public static bool moneyInfoRequest ()
   {
      return Send.call_nodata (CommandFromClient.REQUEST_MONEY_INFO, 0);
   }

   //////////////////////////////////////////////////////////////////////
   public static bool timeInfoRequest ()
   {
      return Send.call_nodata (CommandFromClient.REQUEST_TIME_INFO, 0);
   }

   //////////////////////////////////////////////////////////////////////
   public static void sendMainHandshake (string app_version)
   {
      Dbg.logFormat ("ServerMain.sendMainHandshake( app_version {0} )   market_device_id {1}    viewer_id {2}", app_version, MyData.market_device_id, GlobalCache.viewer_id.uid);

      ByteArray bytes = new ByteArray ();

      // The payload is the viewer uid, then the hashed id as an unsigned long, the social network
      // as one byte, the device id and app version strings, and the time zone as a signed byte, so
      // the zone value must fit in -128..127.
      GlobalCache.viewer_id.toBytes (bytes);
      bytes.writeUnsignedLong (GlobalCache.hashed_id);
      bytes.writeByte ((byte) MyData.current_social_network);
      bytes.writeString (MyData.market_device_id);
      bytes.writeString (app_version);
      bytes.writeSignedByte (MyTime.clientTimeZone);

      Dbg.logFormat ("    current_social_network {0}   bytes.size {1}", MyData.current_social_network, bytes.size);
      // The handshake uses a ServerKind with raw command number 1 and a trailing true instead of a
      // CommandFromClient code, the same form ServerMind uses.
      Send.call (ServerConst.ServerKind.MAIN, 1, bytes, 0, true);
   }
}
