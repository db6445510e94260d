/*
 * Connects the game's payment flow to Unity IAP through a lazily created singleton. initialize
 * builds the receipt validator, registers the catalog through MyIAPManagerEx and starts store
 * setup, blocking the GUI until OnInitialized stores the controller or OnInitializeFailed raises
 * an error. A request arriving through ClientEventManagerPayments.onPaymentInitiated maps the
 * ProductId to a store name and starts a purchase, blocking the GUI again. The store then calls
 * either ProcessPurchase, which on Android and iOS validates the receipt and sends the Google Play
 * payload and signature to ServerPayment, or OnPurchaseFailed; both unblock the GUI.
 */
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

public sealed class MyIAPManager : IStoreListener {

    /// <summary>
    /// Single shared manager; once set, later initialize calls return at once, so the constructor's
    /// event subscription is added only once.
    /// </summary>
    private static MyIAPManager instance = null;
    /// <summary>
    /// Set only in OnInitialized; while it is null, payment requests are logged and dropped.
    /// </summary>
    private IStoreController controller;
    /// <summary>
    /// Checks store receipts against the bundled Google Play and Apple tangle data and this app's
    /// identifier.
    /// </summary>
    private CrossPlatformValidator validator;

    // ====================================================================================================================
    private MyIAPManager() {
        // Subscribing here ties every payment request to the single instance that initialize
        // creates.
        ClientEventManagerPayments.onPaymentInitiated += onPaymentInitiated;
    }

    // ====================================================================================================================
    public static void initialize() {
        if( instance != null ) {
            return;
        }

        instance = new MyIAPManager();

        instance.validator = new CrossPlatformValidator( GooglePlayTangle.Data(), AppleTangle.Data(), UnityEngine.Application.identifier );

        StandardPurchasingModule module = StandardPurchasingModule.Instance();
        // In Unity's fake store, StandardUser mode shows a simple accept-or-cancel dialog for each
        // purchase.
        module.useFakeStoreUIMode = FakeStoreUIMode.StandardUser;

        ConfigurationBuilder builder = ConfigurationBuilder.Instance( module );
        MyIAPManagerEx.addProducts( builder );


        // Stays blocked until the store answers; OnInitialized and OnInitializeFailed each release
        // it.
        Managers.blockedGUI().blockClient();

        Dbg.log( "MyIAPManager.initialize()", true );

        // Returns at once; the result arrives later through this instance's IStoreListener
        // methods.
        UnityPurchasing.Initialize( instance, builder );
    }
    // ====================================================================================================================
    private void onPaymentInitiated( ProductId product_id, string developer_payload ) {
        Dbg.logFormat( "MyIAPManager.onPaymentInitiated( product_id {0}  developer_payload {1}", product_id, developer_payload );

        if( instance == null ) {
            Dbg.logFormat( "MyIAPManager.onPaymentInitiated( product_id {0}  developer_payload {1} )  instance is null", product_id, developer_payload );
            return;
        }

        if( instance.controller == null ) {
            Dbg.logFormat( "MyIAPManager.onPaymentInitiated( product_id {0}  developer_payload {1} )  controller is null", product_id, developer_payload );
            return;
        }

        // An unknown id maps to an empty name, which WithID does not find, so the request ends at
        // the not-found log below.
        string product_name = MyIAPManagerEx.productNameById( product_id );
        Product product = instance.controller.products.WithID( product_name );
        if( product == null ) {
            Dbg.logFormat( "MyIAPManager.onPaymentInitiated( product_id {0}  developer_payload {1} )  product_name {2}  product not found", product_id, developer_payload, product_name );
            return;
        }

        // Released by ProcessPurchase or OnPurchaseFailed, whichever the store calls.
        Managers.blockedGUI().blockClient();

        instance.controller.InitiatePurchase( product, developer_payload );
    }
    // ====================================================================================================================
    //  IStoreListener
    public void OnInitialized( IStoreController controller, IExtensionProvider extensions ) {
        Dbg.logFormat( "MyIAPManager.OnInitialized()" );
        
        // Kept for onPaymentInitiated; the extensions provider is not stored.
        this.controller = controller;

        Managers.blockedGUI().unblockClient();
    }
    // ====================================================================================================================
    public void OnInitializeFailed( InitializationFailureReason error ) {
        // The GUI is released before the error event so the error can be shown to the player.
        Managers.blockedGUI().unblockClient();

        Dbg.logFormat( "MyIAPManager.OnInitializeFailed()  error {0}", error.ToString() );
        // Only three reasons get an extra hint; any other reason is logged by name alone above.
        switch( error ) {
            case InitializationFailureReason.AppNotKnown:
                Dbg.logFormat( "MyIAPManager.OnInitializeFailed()  Is your App correctly uploaded on the relevant publisher console?" );
                break;
            case InitializationFailureReason.PurchasingUnavailable:
                Dbg.logFormat( "MyIAPManager.OnInitializeFailed()  Billing disabled!" );
                break;
            case InitializationFailureReason.NoProductsAvailable:
                Dbg.logFormat( "MyIAPManager.OnInitializeFailed()  No products available for purchase!" );
                break;
        }

        ClientEventManagerBase.invokeError( "Bank initialization failed" );
    }
    // ====================================================================================================================
    public PurchaseProcessingResult ProcessPurchase( PurchaseEventArgs purchase_event_args ) {
        // Releases the block set in onPaymentInitiated before any validation work starts.
        Managers.blockedGUI().unblockClient();

        Dbg.logFormat( "MyIAPManager.ProcessPurchase()  purchase_event_args {0}", purchase_event_args );

        Product product = purchase_event_args.purchasedProduct;

        string transaction_id = product.transactionID;
        // A null transaction id becomes empty, so ServerPayment always receives a string.
        if( transaction_id == null ) {
            transaction_id = string.Empty;
        }

        string receipt = product.receipt;

        Dbg.logFormat( "      transaction_id {0}", transaction_id );
        Dbg.logFormat( "      receipt {0}", receipt );

        // Validation and server reporting happen only on Android and iPhone; on any other
        // platform, such as the editor's fake store, the purchase is completed without reaching
        // ServerPayment.
        if( UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android ||
            UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer ) {
            try {
                // Throws IAPSecurityException when the receipt fails the check, which the first
                // catch below handles.
                IPurchaseReceipt[] purchase_receipts = validator.Validate( receipt );

                // An empty result counts as a failure: it lands in the general catch below and
                // produces Payment error 2.
                if( purchase_receipts.Length == 0 ) {
                    throw new System.Exception( string.Format( "Invalid receipt validation!", receipt ) );
                }

                Dbg.logFormat( "      Receipt is valid. Contents:" );

                for( int i = 0; i < purchase_receipts.Length; ++i ) {
                    IPurchaseReceipt purchase_receipt = purchase_receipts[i];
                    Dbg.logFormat( "            productID {0}", purchase_receipt.productID );
                    Dbg.logFormat( "            purchaseDate {0}", purchase_receipt.purchaseDate );
                    Dbg.logFormat( "            transactionID {0}", purchase_receipt.transactionID );

                    // Only Google Play receipts pass this check, so iOS receipts are validated and
                    // logged but not sent to ServerPayment.
                    if( googlePlayReceiptVerification( purchase_receipt, product ) ) {
                        string json;
                        string signature;
                        // The whole raw receipt is parsed again for each entry; only a successful
                        // parse reaches the server.
                        bool success = getPayloadJsonAndSignature( receipt, i, out json, out signature );
                        if( success ) {
                            ServerPayment.processPayment( transaction_id, json, signature );
                        }
                    }
                }
            }
            catch( IAPSecurityException e ) {
                Dbg.logException( "      Invalid receipt, not unlocking content  \n message {0}  \n stack\n{1}", e.Message, e.StackTrace );
                ClientEventManagerBase.invokeError( "Payment error 1" );

                // Pending leaves the transaction open, so Unity IAP can deliver it to
                // ProcessPurchase again later instead of consuming it.
                return PurchaseProcessingResult.Pending;
            }
            catch( System.Exception e ) {
                Dbg.logException( "      message {0}", e.Message );
                ClientEventManagerBase.invokeError( "Payment error 2" );
                
                return PurchaseProcessingResult.Pending;
            }
        }

        // Complete tells Unity IAP the purchase is handled, so the consumable can be bought again.
        return PurchaseProcessingResult.Complete;
    }
    // ====================================================================================================================
    private  bool googlePlayReceiptVerification( IPurchaseReceipt purchase_receipt, Product purchased_product ) {
        // Any receipt type other than GooglePlayReceipt returns false; a Google Play receipt
        // returns true after its fields are logged.
        GooglePlayReceipt google_play_receipt = purchase_receipt as GooglePlayReceipt;
        if( google_play_receipt == null ) {
            return false;
        }

        Dbg.logFormat( "            packageName   {0}", google_play_receipt.packageName );
        Dbg.logFormat( "            purchaseState {0}", google_play_receipt.purchaseState );
        Dbg.logFormat( "            purchaseToken {0}", google_play_receipt.purchaseToken );

        return true;
    }
    // ====================================================================================================================
    private static bool getPayloadJsonAndSignature( string receipt, int purchase_receipt_idx, out string json, out string signature ) {
        json		= string.Empty;
        signature	= string.Empty;

        Dbg.logFormat( "MyIAPManager.getPayloadJsonAndSignature( receipt {0} )", receipt );

        // Removing every backslash unescapes the nested JSON strings, so the quote and brace
        // searches below see plain characters.
        receipt	= receipt.Replace( "\\", string.Empty );

        Dbg.logFormat( "MyIAPManager.getPayloadJsonAndSignature( receipt {0} )", receipt );

        // Finds the first "json" text, then the next {, then the first } after that brace; a flat
        // object such as {"orderId":"a","productId":"b"} is copied whole.
        int json_start_idx = receipt.IndexOf( "json" );
        if( json_start_idx < 0 ) {
            Dbg.logFormat( "MyIAPManager.getPayloadJsonAndSignature( receipt {0} )  json not found", receipt );
            return false;
        }
        json_start_idx = receipt.IndexOf( "{", json_start_idx );
        if( json_start_idx < 0 ) {
            Dbg.logFormat( "MyIAPManager.getPayloadJsonAndSignature( receipt {0} )  incorrect json", receipt );
            return false;
        }
        int json_end_idx = receipt.IndexOf( "}", json_start_idx );
        if( json_end_idx < 0 ) {
            Dbg.logFormat( "MyIAPManager.getPayloadJsonAndSignature( receipt {0} )  incorrect json", receipt );
            return false;
        }

        // The +1 keeps the closing brace: start 10 and end 40 give 31 characters.
        int json_length = json_end_idx - json_start_idx + 1;
        json = receipt.Substring( json_start_idx, json_length );
        Dbg.logFormat( "MyIAPManager.getPayloadJsonAndSignature( receipt {0} )  json {1}", receipt, json );


            // Searching from the end of the json object skips any earlier text in the receipt.
            int signature_start_idx = receipt.IndexOf( "signature", json_end_idx );
            if( signature_start_idx < 0 ) {
                Dbg.logFormat( "MyIAPManager.getPayloadJsonAndSignature( receipt {0} )  signature not found", receipt );
                return false;
            }
            // For "signature":"abc", the first search finds the quote that closes the key and +1
            // steps past it; the second finds the quote that opens the value and +1 lands on a.
            signature_start_idx = receipt.IndexOf( "\"", signature_start_idx ) + 1;
            signature_start_idx = receipt.IndexOf( "\"", signature_start_idx ) + 1;
            if( signature_start_idx < 0 ) {
                Dbg.logFormat( "MyIAPManager.getPayloadJsonAndSignature( receipt {0} )  incorrect signature", receipt );
                return false;
            }
            // The next quote closes the value; for abc it sits three past the start, so the length
            // is 3 and the quote itself is left out.
            int signature_end_idx = receipt.IndexOf( "\"", signature_start_idx );
            if( signature_end_idx < 0 ) {
                Dbg.logFormat( "MyIAPManager.getPayloadJsonAndSignature( receipt {0} )  incorrect signature", receipt );
                return false;
            }

            int signature_length = signature_end_idx - signature_start_idx;
            signature = receipt.Substring( signature_start_idx, signature_length );
            Dbg.logFormat( "MyIAPManager.getPayloadJsonAndSignature( receipt {0} )  signature {1}", receipt, signature );

        return true;
    }

    // ====================================================================================================================
    public void OnPurchaseFailed( Product product, PurchaseFailureReason failure_reason ) {
        // Logs the receipt and reason, then releases the GUI blocked in onPaymentInitiated; no
        // error event is raised here.
        Dbg.logFormat( "MyIAPManager.OnPurchaseFailed()  product {0}  failure_reason {1}", product.receipt, failure_reason.ToString() );
        Managers.blockedGUI().unblockClient();
    }
    // ====================================================================================================================
    private void OnDeferred( Product item ) { Dbg.logFormat( "MyIAPManager.OnDeferred()  item id {0}  Purchase deferred", item.definition.id ); }
}
