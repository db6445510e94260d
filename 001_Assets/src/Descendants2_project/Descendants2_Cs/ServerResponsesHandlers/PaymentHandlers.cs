/// <summary>
/// Handles payment replies. Each method lets ParsePayments read the packet, then raises the
/// matching ServerEventManagerPayments event with the parsed product id. Initiation also passes the
/// order id, and completion passes the completed flag.
/// </summary>
public class PaymentHandlers
{
  public static void onPaymentInitiated(MyBinaryReader bytes)
  {
    ProductId		product_id = ProductId.PI_DEFAULT;
    string		order_id = string.Empty;
    ParsePayments.parsePaymentInitiated(bytes, out product_id, out order_id);

    ServerEventManagerPayments.onPaymentInitiated.Invoke(product_id, order_id);
  }

  public static void onPaymentCompleted(MyBinaryReader bytes)
  {
    ProductId		product_id = ProductId.PI_DEFAULT;
    bool			is_completed = false;
    ParsePayments.parsePaymentCompleted(bytes, out product_id, out is_completed);

    ServerEventManagerPayments.onPaymentCompleted.Invoke(product_id, is_completed);
  }

  public static void onPaymentRefunded(MyBinaryReader bytes)
  {
    ProductId product_id = ParsePayments.parsePaymentRefunded(bytes);
    ServerEventManagerPayments.onPaymentRefunded.Invoke(product_id);
  }
}
