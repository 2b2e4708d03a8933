// Plain stand-in for the OneSignal push-notification service: Init keeps the handler; no
// notification arrives here.
using System.Collections.Generic;

public static class OneSignal
{
	public delegate void NotificationReceived (string message, Dictionary<string, object> additionalData, bool isActive);

	public static NotificationReceived Handler { get; private set; }

	public static void Init (string appId, string googleProjectNumber, NotificationReceived notificationDelegate)
	{
		Handler = notificationDelegate;
	}
}
