public class ServerEventManagerPayments {
    public delegate void OnPaymentInitiated(ProductId product_id, string developer_payload);
    public static OnPaymentInitiated onPaymentInitiated = delegate { return; };

    public delegate void OnPaymentCompleted(ProductId product_id, bool vip_level_changed);
    public static OnPaymentCompleted onPaymentCompleted = delegate { return; };

    public delegate void OnPaymentRefunded(ProductId product_id);
    public static OnPaymentRefunded onPaymentRefunded = delegate { return; };
}
