public class ClientEventManagerPayments : ClientEventManagerBase {
	public static OnPaymentInitiated onPaymentInitiated = delegate {};
	public delegate void OnPaymentInitiated ( ProductId product_id, string developer_payload );

	public static OnPaymentCompleted onPaymentCompleted = delegate {};
	public delegate void OnPaymentCompleted ( ProductId product_id, bool vip_level_changed );

	public static OnPaymentRefunded onPaymentRefunded = delegate {};
	public delegate void OnPaymentRefunded ( ProductId product_id );
}
