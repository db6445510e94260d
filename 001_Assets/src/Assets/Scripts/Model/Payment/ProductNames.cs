/// <summary>
/// String identifiers for the products, grouped into basic, hot cheap, hot expensive, subscription,
/// disposable and limited sets. Each value is the constant's name in lowercase with the
/// PRODUCT_NAME_ prefix replaced by "pi_", so PRODUCT_NAME_BASIC_2 is "pi_basic_2". The basic set
/// is numbered from 2, the others from 1.
/// </summary>
public class ProductNames {
	public const string	PRODUCT_NAME_BASIC_2			= "pi_basic_2";
	public const string	PRODUCT_NAME_BASIC_3			= "pi_basic_3";
	public const string	PRODUCT_NAME_BASIC_4			= "pi_basic_4";
	public const string	PRODUCT_NAME_BASIC_5			= "pi_basic_5";
	public const string	PRODUCT_NAME_BASIC_6			= "pi_basic_6";

	public const string PRODUCT_NAME_HOT_CHEAP_1		= "pi_hot_cheap_1";
	public const string PRODUCT_NAME_HOT_CHEAP_2		= "pi_hot_cheap_2";
	public const string PRODUCT_NAME_HOT_CHEAP_3		= "pi_hot_cheap_3";
	public const string PRODUCT_NAME_HOT_CHEAP_4		= "pi_hot_cheap_4";

	public const string PRODUCT_NAME_HOT_EXPENSIVE_1	= "pi_hot_expensive_1";
	public const string PRODUCT_NAME_HOT_EXPENSIVE_2	= "pi_hot_expensive_2";
	public const string PRODUCT_NAME_HOT_EXPENSIVE_3	= "pi_hot_expensive_3";
	public const string PRODUCT_NAME_HOT_EXPENSIVE_4	= "pi_hot_expensive_4";

	/// <summary>
	/// One plain subscription entry, followed by four numbered hot subscription entries.
	/// </summary>
	public const string PRODUCT_NAME_SUBSCRIPTION_1		= "pi_subscription_1";
	public const string PRODUCT_NAME_SUBSCRIPTION_HOT_1	= "pi_subscription_hot_1";
	public const string PRODUCT_NAME_SUBSCRIPTION_HOT_2	= "pi_subscription_hot_2";
	public const string PRODUCT_NAME_SUBSCRIPTION_HOT_3	= "pi_subscription_hot_3";
	public const string PRODUCT_NAME_SUBSCRIPTION_HOT_4	= "pi_subscription_hot_4";

	public const string PRODUCT_NAME_DISPOSABLE_1		= "pi_disposable_1";
	public const string PRODUCT_NAME_DISPOSABLE_2		= "pi_disposable_2";
	public const string PRODUCT_NAME_DISPOSABLE_3		= "pi_disposable_3";

	public const string	PRODUCT_NAME_LIMITED_1			= "pi_limited_1";
}
