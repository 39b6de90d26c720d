// Stand-in for the GameAnalytics SDK: each event is written to the log and nothing is sent.
using System.Collections.Generic;
using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAResourceFlowType
	{
		Source = 1,
		Sink = 2
	}

	public static class GameAnalytics
	{
		public static void NewDesignEvent(string eventName, IDictionary<string, object> fields = null)
		{
			Debug.Log("GameAnalytics design event: " + eventName);
		}

		public static void NewResourceEvent(GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId, IDictionary<string, object> fields = null)
		{
			Debug.Log("GameAnalytics resource event: " + flowType + " " + amount + " " + currency + " (" + itemType + ":" + itemId + ")");
		}
	}
}
