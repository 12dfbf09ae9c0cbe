#define DEBUG_TRACE
using System.Text;
using UnityEngine;
using TorriRo;
using SimpleJSON;

namespace TorriRo {
    public class AVNotificationManager : Singleton<AVNotificationManager> {

        bool waitingOnRegistration = false;

        public static System.TimeSpan NotificationSuppressionStartTime = new System.TimeSpan(19, 0, 0);
        public static System.TimeSpan NotificationSuppressionEndTime = new System.TimeSpan(10, 0, 0);

        public void Prepare() {
            RegisterLocalNotifications();
        }

        #region Android

        public static bool IsRegistered()
        {
            return AVAndroidInterface.Notifications.IsPushRegistered() && hasGcmRegistrationId() && hasRegisteredOnThisVersion();
        }

        public static void RegisterLocalNotifications()
        {
        }

        public static void RegisterPushNotifications()
        {
            Singleton<AVNotificationManager>.Instance.CreateInstanceRegisterForPush();
        }

        public static void UnregisterPushNotifications()
        {
            string gcmid = AVPrefs.GetString("avnotifications.registrationid", string.Empty);
            if (string.IsNullOrEmpty(gcmid))
                return;

            AVAndroidInterface.Notifications.UnregisterPushNotifications();
            AVPrefs.SetString("avnotifications.registrationid", string.Empty);
            AVPrefs.SetString("avnotifications.registeredversion", string.Empty);
            AVPrefs.Save();
        }

        public static void ScheduleLocalNotification(string title, string message, long secondsDelay, int identifier)
        {
            AVAndroidInterface.Notifications.ScheduleLocalNotification(title, message, secondsDelay, identifier);
        }

        public static void ClearAllLocalNotifications()
        {
            AVAndroidInterface.Notifications.ClearAllLocalNotifications();
        }

        static bool hasGcmRegistrationId()
        {
            string gcmid = AVPrefs.GetString("avnotifications.registrationid", string.Empty);
            return !string.IsNullOrEmpty(gcmid);
        }

        static bool hasRegisteredOnThisVersion()
        {
            string registeredVersion = AVPrefs.GetString("avnotifications.registeredversion", string.Empty);
            if (string.IsNullOrEmpty(registeredVersion))
                return false;

            return registeredVersion == CurrentBundleVersion.version;
        }

        #endregion Android

        public void CreateInstanceRegisterForPush()
        {
            // Unity does not provide a callback mechanism for when UnitySendMessage is called, so until we
            // find a better solution, each time we need the completion for a certain object.
            this.gameObject.name = "TorriRo.AVNotificationManager";

            waitingOnRegistration = true;

#if DEBUG_TRACE
            Debug.Trace("Waiting for Push Token response.");
#endif
        }

        void GcmidRegistered(string gcmid)
        {
#if DEBUG_TRACE
            Debug.Trace("GCMID Registered: " + gcmid);
#endif

            AVPrefs.SetString("avnotifications.registrationid", gcmid);
            AVPrefs.SetString("avnotifications.registeredversion", CurrentBundleVersion.version);
            AVPrefs.Save();
            
            AVNotificationManager.instance = null;

            if (waitingOnRegistration) {
                waitingOnRegistration = false;
            }
        }

        public static string ByteArrayToString(byte[] ba)
        {
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }

        void Update()
        {
        }

        void OnOpenFromLocalNotification(string data) {
            JSONNode json = JSON.Parse(data);
#if DEBUG_TRACE
            Debug.Trace("Local Notification JSON: " + json);
#endif

            GA.Event(GAFlag.Notifications, "LocalNotification", data, 0L);
        }

        void OnOpenFromRemoteNotification(string data) {
            JSONNode json = JSON.Parse(data);
#if DEBUG_TRACE
            Debug.Trace("Remote Notification JSON: " + json);
#endif

            GA.Event(GAFlag.Notifications, "RemoteNotification", data, 0L);
        }
    }
}
