// Stand-in for the Simple Android Notifications plug-in: keeps the scheduled reminders in a
// list, as the device would.
using System.Collections.Generic;

namespace Assets.SimpleAndroidNotifications
{
    public static class NotificationManager
    {
        public static readonly List<NotificationParams> scheduled = new List<NotificationParams>();
        public static void SendCustom(NotificationParams notificationParams) => scheduled.Add(notificationParams);
        public static void CancelAll() => scheduled.Clear();
    }
}
