/*
 * Holds the store catalog: maps each ProductId to the product name used with Unity IAP and
 * registers the product list on the ConfigurationBuilder that MyIAPManager.initialize passes in.
 * MyIAPManager also calls productNameById when a payment starts, so the same name is used to
 * register a product and to find it for purchase.
 */
using UnityEngine.Purchasing;

public static class MyIAPManagerEx {
    // ====================================================================================================================
    public static void addProducts( ConfigurationBuilder builder ) {
        addProduct( builder, ProductId.PI_BASIC_2 );
        addProduct( builder, ProductId.PI_BASIC_3 );
        addProduct( builder, ProductId.PI_BASIC_4 );
        addProduct( builder, ProductId.PI_BASIC_5 );
        addProduct( builder, ProductId.PI_BASIC_6 );
        addProduct( builder, ProductId.PI_HOT_CHEAP_1 );
        addProduct( builder, ProductId.PI_HOT_CHEAP_2 );
        addProduct( builder, ProductId.PI_HOT_CHEAP_3 );
        addProduct( builder, ProductId.PI_HOT_CHEAP_4 );
        addProduct( builder, ProductId.PI_HOT_EXPENSIVE_1 );
        addProduct( builder, ProductId.PI_HOT_EXPENSIVE_2 );
        addProduct( builder, ProductId.PI_HOT_EXPENSIVE_3 );
        addProduct( builder, ProductId.PI_HOT_EXPENSIVE_4 );
        addProduct( builder, ProductId.PI_SUBSCRIPTION_1 );
        addProduct( builder, ProductId.PI_SUBSCRIPTION_HOT_1 );
        addProduct( builder, ProductId.PI_SUBSCRIPTION_HOT_2 );
        addProduct( builder, ProductId.PI_SUBSCRIPTION_HOT_3 );
        addProduct( builder, ProductId.PI_SUBSCRIPTION_HOT_4 );
        addProduct( builder, ProductId.PI_DISPOSABLE_1 );
        addProduct( builder, ProductId.PI_DISPOSABLE_2 );
        addProduct( builder, ProductId.PI_DISPOSABLE_3 );
        addProduct( builder, ProductId.PI_LIMITED_1 );
    }
    // ====================================================================================================================
    private static void addProduct( ConfigurationBuilder builder, ProductId product_id ) {
        string product_name = productNameById( product_id );
        // Every product, subscription-named ones included, is registered as Consumable, with the
        // same name given as its Google Play id.
        builder.AddProduct( product_name, UnityEngine.Purchasing.ProductType.Consumable, new IDs { { product_name, GooglePlay.Name } } );
    }
    // ====================================================================================================================
    public static string productNameById( ProductId product_id ) {
        switch( product_id ) {
            case ProductId.PI_BASIC_2:
                return "pi_basic_2";
            case ProductId.PI_BASIC_3:
                return "pi_basic_3";
            case ProductId.PI_BASIC_4:
                return "pi_basic_4";
            case ProductId.PI_BASIC_5:
                return "pi_basic_5";
            case ProductId.PI_BASIC_6:
                return "pi_basic_6";
            case ProductId.PI_BASIC_DISPOSABLE_2:
                return "pi_basic_2";
            case ProductId.PI_BASIC_DISPOSABLE_3:
                return "pi_basic_3";
            case ProductId.PI_BASIC_DISPOSABLE_4:
                return "pi_basic_4";
            case ProductId.PI_BASIC_DISPOSABLE_5:
                return "pi_basic_5";
            case ProductId.PI_BASIC_DISPOSABLE_6:
                return "pi_basic_6";
            case ProductId.PI_HOT_CHEAP_1:
                return "pi_hot_cheap_1";
            case ProductId.PI_HOT_CHEAP_2:
                return "pi_hot_cheap_2";
            case ProductId.PI_HOT_CHEAP_3:
                return "pi_hot_cheap_3";
            case ProductId.PI_HOT_CHEAP_4:
                return "pi_hot_cheap_4";
            case ProductId.PI_HOT_EXPENSIVE_1:
                return "pi_hot_expensive_1";
            case ProductId.PI_HOT_EXPENSIVE_2:
                return "pi_hot_expensive_2";
            case ProductId.PI_HOT_EXPENSIVE_3:
                return "pi_hot_expensive_3";
            case ProductId.PI_HOT_EXPENSIVE_4:
                return "pi_hot_expensive_4";
            case ProductId.PI_SUBSCRIPTION_1:
                return "pi_subscription_1";
            case ProductId.PI_SUBSCRIPTION_HOT_1:
                return "pi_subscription_hot_1";
            case ProductId.PI_SUBSCRIPTION_HOT_2:
                return "pi_subscription_hot_2";
            case ProductId.PI_SUBSCRIPTION_HOT_3:
                return "pi_subscription_hot_3";
            case ProductId.PI_SUBSCRIPTION_HOT_4:
                return "pi_subscription_hot_4";
            case ProductId.PI_DISPOSABLE_1:
                return "pi_disposable_1";
            case ProductId.PI_DISPOSABLE_2:
                return "pi_disposable_2";
            case ProductId.PI_DISPOSABLE_3:
                return "pi_disposable_3";
            case ProductId.PI_LIMITED_1:
                return "pi_limited_1";

            // Unlisted ids yield an empty string; onPaymentInitiated then finds no product and
            // stops.
            default:
                return string.Empty;
        }
    }
}
