/*
 * Small icon choices for notifications; NotificationExample always uses Event.
 */
using UnityEngine.UI;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell,
        Clock,
        Event,
        Heart,
        Message,
        Star
    }
}
