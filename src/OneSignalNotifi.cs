/*
 * Starts OneSignal push notifications when the object starts, shows notifications even while the
 * app has focus, and takes no action when one is opened.
 */
using UnityEngine;

public class OneSignalNotifi : MonoBehaviour {

    void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
            .HandleNotificationOpened(HandleNotificationOpened)
            .EndInit();

        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {

    }
}
