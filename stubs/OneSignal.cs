// Stand-in for the OneSignal push service: it keeps the handler and prints that it started; no
// notification arrives.
using UnityEngine;

public class OneSignal
{
	public delegate void NotificationOpened (OSNotificationOpenedResult result);

	public enum OSInFocusDisplayOption { None, Notification }

	public static OSInFocusDisplayOption inFocusDisplayType;
	public static NotificationOpened notificationOpened;

	public static InitBuilder StartInit (string appId) { return new InitBuilder { appId = appId }; }

	public class InitBuilder
	{
		internal string appId;
		NotificationOpened handler;

		public InitBuilder HandleNotificationOpened (NotificationOpened handler)
		{
			this.handler = handler;
			return this;
		}

		public void EndInit ()
		{
			notificationOpened = handler;
			Debug.Log ("OneSignal: started for '" + appId + "', notifications opened go to " + handler.Method.Name);
		}
	}
}

public class OSNotificationOpenedResult
{
}
