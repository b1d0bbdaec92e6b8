// Stand-in for the OneSignal push-notification SDK: the builder keeps the handler given to it;
// OpenNotification, which the player calls, opens a notification and calls that handler.
public class OSNotificationOpenedResult
{
}

public class OneSignal
{
    public delegate void NotificationOpened(OSNotificationOpenedResult result);

    public enum OSInFocusDisplayOption
    {
        Notification,
    }

    public static OSInFocusDisplayOption inFocusDisplayType;

    static NotificationOpened opened;

    public static Builder StartInit(string appId)
    {
        return new Builder();
    }

    public static void OpenNotification()
    {
        UnityEngine.Debug.Log("OneSignal: notification opened");
        opened?.Invoke(new OSNotificationOpenedResult());
    }

    public class Builder
    {
        NotificationOpened handler;

        public Builder HandleNotificationOpened(NotificationOpened notificationOpened)
        {
            handler = notificationOpened;
            return this;
        }

        public void EndInit()
        {
            opened = handler;
        }
    }
}
