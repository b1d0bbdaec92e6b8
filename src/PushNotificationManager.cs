/*
 * Starts OneSignal push notifications, shows them even while the app is in focus, and loads the
 * main menu scene when a user opens one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PushNotificationManager : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
              .HandleNotificationOpened(HandleNotificationOpened)
              .EndInit();

        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
    }
    static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {
        SceneManager.LoadScene("Mainmenu");
    }
}
