using UnityEngine;

/// <summary>
/// Loads the scene named in mScreenName once _isLaodingScene is set, and clears the flag.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    public static string mScreenName;
    public static bool _isLaodingScene;

    void Update()
    {
        if (_isLaodingScene)
        {
            _isLaodingScene = false;
            Application.LoadLevel(mScreenName);
        }
    }
}
