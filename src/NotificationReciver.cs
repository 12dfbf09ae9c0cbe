/*
 * On start, asks the Android notifications interface for a pending message and, if one is present,
 * logs it and sends it as the label of a Notifications analytics event.
 */
using UnityEngine;

public class NotificationReciver : MonoBehaviour
{
    void Start()
    {
        Debug.Log("Asking:");
        RequestInfo();
    }
    public void RequestInfo()
    {
        var message = AVAndroidInterface.Notifications.GetNotificationsMessage();
        // A null or empty result reports nothing.
        if (!string.IsNullOrEmpty(message))
        {
            ReciveLocalNotification(message);
        }
    }

    private void ReciveLocalNotification(string data)
    {
        Debug.Log("Unity: ReciveLocalNotification " + data);
        GA.Event(GAFlag.Notifications, "Local", data, 0);
    }
    private void ReciveRemoteNotification(string data)
    {
        Debug.Log("Unity: ReciveRemoteNotification " + data);
        GA.Event(GAFlag.Notifications, "Remote", data, 0);
    }

}
