// Stand-in for the OneSignal push plug-in: keeps the app id, the opened-notification handler and
// the in-focus display option that the game hands it at start.
public class OSNotificationOpenedResult { }

public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);
    public enum OSInFocusDisplayOption { None, InAppAlert, Notification }

    public static OSInFocusDisplayOption inFocusDisplayType { get; set; }
    public static string appId;
    public static NotificationOpened openedHandler;
    public static bool initialized;

    public static Builder StartInit(string appId)
    {
        OneSignal.appId = appId;
        initialized = false;
        return new Builder();
    }

    public class Builder
    {
        public Builder HandleNotificationOpened(NotificationOpened handler)
        {
            openedHandler = handler;
            return this;
        }
        public void EndInit() => initialized = true;
    }
}
