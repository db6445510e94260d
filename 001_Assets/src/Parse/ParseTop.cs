/*
 * Reads three ranking lists and stores each through TopModel.setTop. Each list is a UInt32 count
 * followed by that many self-decoding TopPerson entries.
 */
using System.Collections.Generic;

using UnityEngine;

public class ParseTop
{   
   //////////////////////////////////////////////////////////////////////
   public static void parseTop (MyBinaryReader bytes)
   {
      // The order of these calls must match the order of the lists in the stream: offline arena,
      // rate, then level.
      TopModel.setTop (parseTopList (bytes), TopModel.TopType.TOP_OFFLINE_ARENA);
      TopModel.setTop (parseTopList (bytes), TopModel.TopType.TOP_RATE);
      TopModel.setTop (parseTopList (bytes), TopModel.TopType.TOP_LEVEL);
   }

   //////////////////////////////////////////////////////////////////////
   static List <TopPerson> parseTopList (MyBinaryReader bytes)
   {
      uint count = bytes.ReadUInt32 ();

      List <TopPerson> l = new List <TopPerson> ();

      for (uint i = 0; i < count; ++i)
      {
         TopPerson tp = new TopPerson (null);
         tp.fromBytes (bytes);

         l.Add (tp);
      }

      return l;
   }

}
