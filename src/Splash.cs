/*
 * Shows a full-screen splash image and, after three seconds of play time or any touch, hands off
 * to the menu's sound popup through the ad handler.
 */
using UnityEngine;
public class Splash : MonoBehaviour
{
    Texture2D _mBgTexture;
    Rect _mBgRect;
    // Use this for initialization
    void Start()
    {

        _mBgTexture = Resources.Load<Texture2D>("Splash/splash");
        _mBgRect = new Rect(0, 0, Screen.width, Screen.height);

    }



    // Update is called once per frame
    void Update()
    {
        // The condition stays true, so these calls repeat on every frame until the scene changes.
        if (Time.time > 3 || Input.touchCount > 0)
        {
            Menu._PageIndex = Menu.PageIndex.Popup;
            InitializeAddHandler.StartSkipFullAdd(InitializeAddHandler.AddPosition.Start, "Menu");
            GameModel._GameScene = GameModel.GameScene.Menu;
            
        }
    }

    void OnGUI()
    {
        GUI.DrawTexture(_mBgRect, _mBgTexture);
    }
}
