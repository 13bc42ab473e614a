/// <summary>
/// Notification permission states, with explicit values for undetermined, denied and authorized.
/// </summary>
public enum OSNotificationPermission
{
    NotDetermined = 0,
    Denied        = 1,
    Authorized    = 2
}
