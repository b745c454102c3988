/*
 * Static helpers that reach the Android activity through Unity's Java bridge. They check whether a
 * package is installed, read the app's package name and label, and launch a plain-text share
 * intent. GetUnityActivity caches the activity in a static field, and every other method goes
 * through it. Each method returns a fallback value when there is no activity or a Java call
 * throws. ShareApUrl runs ShareAppUrlHandler as a coroutine on a caller-supplied MonoBehaviour,
 * and the shared mIsProcessing flag keeps a second share from starting while one is under way.
 */
using UnityEngine;
using System.Collections;

public class ElnonorUtilityAndroid {

    /// <summary>
    /// True from the first step of ShareAppUrlHandler until its last line; ShareApUrl reads it.
    /// </summary>
    private static bool mIsProcessing;

    private static AndroidJavaObject m_unityActivity = null;

    //This method will return the current context.
    private static AndroidJavaObject GetUnityActivity()
    {
        // A failed lookup leaves the cache null, so the next call tries again.
        if (m_unityActivity == null)
        {
            try
            {
                AndroidJavaClass activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                m_unityActivity = activityClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            catch (AndroidJavaException ajex)
            {
                Debug.Log("AndroidJavaException : " + ajex.Message);
                m_unityActivity = null;
            }
        }

        return m_unityActivity;
    }

    //Check package is install or not.
    public static bool IsPackageInstalled(string aPackageName)
    {
        AndroidJavaObject currentActivity = GetUnityActivity();
        if (currentActivity != null)
        {
            int GET_META_DATA = new AndroidJavaClass("android.content.pm.PackageManager").GetStatic<int>("GET_META_DATA");
            AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

            int GET_ACTIVITIES = new AndroidJavaClass("android.content.pm.PackageManager").GetStatic<int>("GET_ACTIVITIES");

            try
            {
                // getPackageInfo throws when no package has that name, and the catch turns that
                // into false; returning normally means the package is installed.
                AndroidJavaObject info = packageManager.Call<AndroidJavaObject>("getPackageInfo", new object[] { aPackageName, GET_ACTIVITIES });
                return true;
            }
            catch
            {
                return false;
            }
        }
        // No activity also gives false.
        return false;
    }
    //Returns the package name.
    public static string GetPackageName()
    {
        // Returned unchanged when there is no activity or the Java call fails.
        string lRetStr = "Not Set";
        AndroidJavaObject currentActivity = GetUnityActivity();
        if (currentActivity != null)
        {
            try
            {
                lRetStr = currentActivity.Call<string>("getPackageName");
            }
            catch (AndroidJavaException ajex)
            {
                Debug.Log("AndroidJavaException : " + ajex.Message);
            }
        }

        return lRetStr;
    }

    //Returns the game name.
    public static string GetGameName()
    {
        // "Not found" means no activity was available; an empty string means a Java call failed
        // part way through.
        string appName = "Not found";
        AndroidJavaObject activityContext = GetUnityActivity();

        if (activityContext != null)
        {
            try
            {
                string packageName = GetPackageName();

                AndroidJavaObject PackageManager = activityContext.Call<AndroidJavaObject>("getPackageManager");
                // Flag 0 asks for basic package info only; its applicationInfo is all that
                // getApplicationLabel needs to resolve the display label.
                AndroidJavaObject packageInfo = PackageManager.Call<AndroidJavaObject>("getPackageInfo", packageName, 0);
                AndroidJavaObject applicationInfo = packageInfo.Get<AndroidJavaObject>("applicationInfo");
                AndroidJavaObject appLabel = PackageManager.Call<AndroidJavaObject>("getApplicationLabel", applicationInfo);
                // The label comes back as a Java CharSequence, so toString is what yields a C#
                // string.
                appName = appLabel.Call<string>("toString");

            }
            catch (AndroidJavaException ajex)
            {
                Debug.Log("AndroidJavaException : " + ajex.Message);
                appName = string.Empty;
            }
        }

        return appName;
    }

    //Share game with other.
    public static void ShareApUrl(MonoBehaviour aMonoBehavior)
    {
        // The flag blocks a second share while one is running. The routine is this class's own,
        // so it is started itself on aMonoBehavior.
        if (!mIsProcessing)
        {
            aMonoBehavior.StartCoroutine(ShareAppUrlHandler());
        }
    }

    //Wait for some os process ends.
    public static IEnumerator ShareAppUrlHandler()
    {
        string subject = "Game for You";
        // Both names are read before the flag is set and before the wait.
        string body = "Hi! sharing you awesome game " + GetGameName() + ". https://play.google.com/store/apps/details?id=" + GetPackageName();
        
        mIsProcessing = true;
        // The intent is sent only after the current frame has finished drawing.
        yield return new WaitForEndOfFrame();

        // In the editor no Java call is made, and the flag is simply cleared.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            // Each Intent setter returns the Intent itself, which is why the calls are typed as
            // AndroidJavaObject; the returned values are discarded.
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Share Via");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
        // Cleared so that ShareApUrl accepts the next request.
        mIsProcessing = false;
    }
}
