/*
 * Takes a screenshot and opens the Android share sheet with it. The old file is deleted, a new
 * capture is requested, and a coroutine polls until the file appears before building the share
 * intent. Share relies on Android JNI classes.
 */
using UnityEngine;
using System.Collections;
using System.IO;

namespace Assets.Script.API.Share
{
    public class ShareHandler : MonoBehaviour
    {
        public string name = "screen.png";

        public void ShareScreenshot()
        {
            string screenShotPath = Application.persistentDataPath + "/screenshot.png";

            // Deleting first lets the poll below tell the new capture from an old one.
            if (File.Exists(screenShotPath))
            {
                File.Delete(screenShotPath);
            }
            // On mobile, the relative name is written under persistentDataPath, the path checked
            // here. The file appears in a later frame.
            ScreenCapture.CaptureScreenshot("screenshot.png");
            StartCoroutine(DelayedShare(screenShotPath));
        }
        IEnumerator DelayedShare(string screenShotPath)
        {
            // Checks every 0.05 seconds with no limit, so a capture that never lands keeps this
            // coroutine running.
            while (!File.Exists(screenShotPath))
            {
                yield return new WaitForSeconds(0.05f);
            }
            Share("Hello", screenShotPath, string.Empty, string.Empty);
        }
        void Share(string shareText, string imagePath, string url, string subject = "")
        {

            // Get intent, action and MIME type
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + imagePath);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);


            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);

            // Create user prompted activity
            AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");

            // The chooser lets the user pick the receiving app. Its title is subject, which is
            // empty here.
            AndroidJavaObject jChooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, subject);
            unityActivity.Call("startActivity", jChooser);
        }
    }
}
