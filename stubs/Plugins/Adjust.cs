// Stand-in for the Adjust SDK (com.adjust.sdk), the analytics service: nothing is sent anywhere.
namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		public AdjustEvent(string eventToken) { }

		public void addPartnerParameter(string key, string value) { }
	}

	public static class Adjust
	{
		public static void trackEvent(AdjustEvent adjustEvent) { }
	}
}
