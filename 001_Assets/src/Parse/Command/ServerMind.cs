/*
 * Sends the handshake and the all-servers info request to whichever server kind the caller names,
 * using raw command numbers 1 and 2 through the same Send.call overload as the main handshake.
 */
using UnityEngine;

public static class ServerMind
{
   ///////////////////////////////////////////////////////////////////////////////
   public static void sendMindHandshake (ServerConst.ServerKind kind, string app_version)
   {
      Dbg.logFormat ("ServerMain.sendMindHandshake( kind {0} )", kind);

      ByteArray bytes = new ByteArray ();

      GlobalCache.viewer_id.toBytes (bytes);
      bytes.writeSignedByte (MyTime.clientTimeZone);
      // The server id is cast to uint and written as an unsigned 32-bit value, between the time
      // zone byte and the region string.
      bytes.writeUnsignedInt ((uint) ViewerConsts.cur_server_id);
      bytes.writeString (PreciseLocale.region);
      bytes.writeString (app_version);

      Send.call (kind, 1, bytes, 0, true);
   }

   ///////////////////////////////////////////////////////////////////////////////
   public static void sendGetAllServersInfo (ServerConst.ServerKind kind)
   {
      Dbg.logFormat ("ServerMain.sendGetAllServersInfo( kind {0} )", kind);

      ByteArray bytes = new ByteArray ();

      // The request sends an empty ByteArray through the ServerKind overload rather than using
      // call_nodata.
      Send.call (kind, 2, bytes, 0, true);
   }
}
