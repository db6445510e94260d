/*
 * Passes server payment events on to client events, recording a statistics event first for each
 * one. A completed payment also records its dollar value under a bucket chosen by the viewer's
 * level. initListeners must run before any event is passed on. initiatePayment is the only
 * outgoing request that changes local state.
 */
using UnityEngine;

class PaymentModel {
	static ServerEventManagerPayments.OnPaymentInitiated	on_payment_initiated	= onPaymentInitiated;
	static ServerEventManagerPayments.OnPaymentCompleted	on_payment_completed	= onPaymentCompleted;
	static ServerEventManagerPayments.OnPaymentRefunded	on_payment_refunded		= onPaymentRefunded;

	/// <summary>
	/// Each call adds another subscription, so calling it twice sends every event twice.
	/// </summary>
	public static void initListeners() {
		ServerEventManagerPayments.onPaymentInitiated	+= on_payment_initiated;
		ServerEventManagerPayments.onPaymentCompleted	+= on_payment_completed;
		ServerEventManagerPayments.onPaymentRefunded	+= on_payment_refunded;
	}

	static void onPaymentInitiated(ProductId product_id, string developer_payload) {
		MyStatistics.trackEvent(StatisticsId.bankPaymentInitiated, product_id.ToString());
		ClientEventManagerBase.invoke(ClientEventManagerPayments.onPaymentInitiated, product_id, developer_payload);
	}

	static void onPaymentCompleted(ProductId product_id, bool vip_level_changed) {		
		//Statistics
		MyStatistics.trackEvent(StatisticsId.bankPaymentCompleted, product_id.ToString());

		// The dollar value comes from BankModel, not from the payment event.
		int valuta_value = BankModel.usdForAnyProductId(product_id);
		// Integer division puts levels into buckets of ten: level 27 gives 2, so
		// paymentBefore30lvl. Level 90 and above goes to paymentOtherLevels.
		switch ( GlobalCache.p_viewer.getLevel/10 ) {
		case 0:
			MyStatistics.trackEvent(StatisticsId.paymentBefore10lvl, valuta_value.ToString());
			break;
		case 1:
			MyStatistics.trackEvent(StatisticsId.paymentBefore20lvl, valuta_value.ToString());
			break;
		case 2:
			MyStatistics.trackEvent(StatisticsId.paymentBefore30lvl, valuta_value.ToString());
			break;
		case 3:
			MyStatistics.trackEvent(StatisticsId.paymentBefore40lvl, valuta_value.ToString());
			break;
		case 4:
			MyStatistics.trackEvent(StatisticsId.paymentBefore50lvl, valuta_value.ToString());
			break;
		case 5:
			MyStatistics.trackEvent(StatisticsId.paymentBefore60lvl, valuta_value.ToString());
			break;
		case 6:
			MyStatistics.trackEvent(StatisticsId.paymentBefore70lvl, valuta_value.ToString());
			break;
		case 7:
			MyStatistics.trackEvent(StatisticsId.paymentBefore80lvl, valuta_value.ToString());
			break;
		case 8:
			MyStatistics.trackEvent(StatisticsId.paymentBefore90lvl, valuta_value.ToString());
			break;
		default:
			MyStatistics.trackEvent(StatisticsId.paymentOtherLevels, valuta_value.ToString());
			break;
		}
	
		ClientEventManagerBase.invoke(ClientEventManagerPayments.onPaymentCompleted, product_id, vip_level_changed);
	}

	static void onPaymentRefunded(ProductId product_id) {
		MyStatistics.trackEvent(StatisticsId.bankPaymentRefunded, product_id.ToString());
		ClientEventManagerBase.invoke(ClientEventManagerPayments.onPaymentRefunded, product_id);
	}

	/// <summary>
	/// Only when the server accepts the start does vip_info run savePrevLevelAndPoints.
	/// </summary>
	public static bool initiatePayment(ProductId product_id) {
		bool b = ServerPayment.initiatePayment(product_id);
		if (b) {
			GlobalCache.p_viewer.vip_info.savePrevLevelAndPoints();
		}
		return b;
	}

	public static bool limitedOfferShown() {
		return ServerPayment.limitedOfferShown();
	}
}
