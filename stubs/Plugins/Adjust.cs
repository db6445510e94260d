// Stand-in for the Adjust SDK (com.adjust.sdk), the analytics service: nothing is sent anywhere;
// the events tracked are kept, in order, in Adjust.trackedEvents.
using System.Collections.Generic;

namespace com.adjust.sdk
{
	public class AdjustEvent
	{
		public string eventToken;

		// Partner parameters as key, value, key, value...
		public List<string> partnerList;

		public AdjustEvent(string eventToken)
		{
			this.eventToken = eventToken;
		}

		public void addPartnerParameter(string key, string value)
		{
			if (partnerList == null)
			{
				partnerList = new List<string>();
			}
			partnerList.Add(key);
			partnerList.Add(value);
		}
	}

	public static class Adjust
	{
		public static readonly List<AdjustEvent> trackedEvents = new List<AdjustEvent>();

		public static void trackEvent(AdjustEvent adjustEvent)
		{
			trackedEvents.Add(adjustEvent);
		}
	}
}
