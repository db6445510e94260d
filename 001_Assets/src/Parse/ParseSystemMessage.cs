/*
 * Reads a presaved system message as a byte id and a UInt64 time and hands both to
 * GlobalCache.cachePresavedSystemMessage.
 */
using UnityEngine;

//////////////////////////////////////////////////////////////////////
public static class ParseSystemMessage
{
   ///////////////////////////////////////////////////////////////////////////////
   public static void parsePresavedSystemMessage (MyBinaryReader bytes)
   {
      byte mid = bytes.ReadByte ();
      ulong time = bytes.ReadUInt64 ();

      GlobalCache.cachePresavedSystemMessage (mid, time);
   }
}  
