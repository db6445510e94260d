/*
 * Decodes payment messages for initiated, completed and refunded payments. Each starts with a
 * product id; the decoded values are logged and returned, and no cached state changes.
 */
using UnityEngine;
using System;

//////////////////////////////////////////////////////////////////////
public static class ParsePayments
{
   ///////////////////////////////////////////////////////////////////////////////
   public static void parsePaymentInitiated (MyBinaryReader bytes, out ProductId product_id, out string developer_payload)
   {
      // The id is read as Int16 and reinterpreted as ushort before the enum cast, so wire values
      // 32768–65535 keep their unsigned value instead of turning negative.
      product_id = (ProductId) (ushort) bytes.ReadInt16 ();

      // The payload is the decimal text of a UInt64; for example, 42 on the wire becomes "42".
      developer_payload = String.Format ("{0}", bytes.ReadUInt64 ());

      Dbg.logFormat ("ParsePayments.parsePaymentInitiated()  product_id {0}  developer_payload {1}", product_id, developer_payload);
   }   

   ///////////////////////////////////////////////////////////////////////////////
   public static void parsePaymentCompleted (MyBinaryReader bytes, out ProductId product_id, out bool vip_level_changed)
   {
      product_id = (ProductId) (ushort) bytes.ReadInt16 ();

      // Any nonzero byte counts as true.
      vip_level_changed = bytes.ReadByte () == 0 ? false : true;

      Dbg.logFormat ("ParsePayments.parsePaymentCompleted()  product_id {0}  vip_level_changed {1}", product_id, vip_level_changed);
   }

   ///////////////////////////////////////////////////////////////////////////////
   public static ProductId parsePaymentRefunded (MyBinaryReader bytes)
   {
      ProductId product_id = (ProductId) (ushort) bytes.ReadInt16 ();

      Dbg.logFormat ("ParsePayments.parsePaymentRefunded()  product_id {0}", product_id);

      return product_id;
   }   
}  // end class ParsePayments
