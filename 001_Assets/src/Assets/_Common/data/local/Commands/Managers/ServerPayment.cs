/// <summary>
/// Sends purchase requests to the main server. Product ids go out as 16-bit values, and a completed
/// store purchase goes out as three strings for the server to process.
/// </summary>
public class ServerPayment
{
    //========================================================
    public static
    bool initiatePayment( ProductId product_id )
    {
        ByteArray vec = new ByteArray();
        // The double cast keeps all 16 bits. Example: a product id of 40000 is written as the
        // short -25536, which has the same bit pattern.
        vec.writeShort( (short)(ushort)product_id );
        return Send.call( CommandFromClient.INITIATE_PAYMENT, vec );
    }

    /// <summary>
    /// Same payload as initiatePayment; only the command id differs.
    /// </summary>
    public static
    bool initiatePaymentDev( ProductId product_id )
    {
        ByteArray vec = new ByteArray();
        vec.writeShort( (short)(ushort)product_id );
        return Send.call( CommandFromClient.INITIATE_PAYMENT_DEV, vec );
    }

    public static
    bool limitedOfferShown()
    {
        return Send.call_nodata( CommandFromClient.LIMITED_OFFER_SHOWN, 0 );
    }


    //========================================================
    public static
    bool processPayment( string unity_purchase_id, string json, string signature )
    {
        // The json and signature strings are written to the log in full.
        Dbg.logFormat( "PaymentServer.processPayment( unity_purchase_id {0}  json {1}  signature {2} )",
                       unity_purchase_id, json, signature );

        ByteArray vec = new ByteArray();
        // The order id, json and signature must be written in this order; each string's byte
        // format is set by writeString.
        vec.writeString( unity_purchase_id ); // unity_purchase_id -- НЕ NULL-ТЕРМИНИРОВАННАЯ СТРОКА
        vec.writeString( json );
        vec.writeString( signature );
        return Send.call( CommandFromClient.PROCESS_PAYMENT, vec );
    }
}
