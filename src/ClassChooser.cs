/*
 * Builds the six-button subject menu, keeps the shared background music playing, and turns a
 * button press into a scene change request. Awake finds the persistent Player by tag, Start
 * creates the buttons and wires each one to HandleButtonPressedEvent, and Update and OnGUI poll
 * and draw them every frame. A subject press hands a scene name to LoadingScreen and sets
 * GameModel._GameScene to Scene. From then on this menu takes no input and draws nothing. The
 * story button opens a store page instead.
 */
using UnityEngine;

public class ClassChooser : MonoBehaviour {

	public const int ALPHABET_BUTTON = 1;
	public const int COLOR_BUTTON = 2;
	public const int COUNTING_BUTTON = 3;
	public const int FRUITS_BUTTON = 4;
	public const int SHAPES_BUTTON = 5;
	public const int STORY_AtoZ_BUTTON = 6;



	//Varibales
	Player mAudio;
	private GuiButton[] mClassButtons = new GuiButton[6];
    /// <summary>
    /// Index i pairs with the name and position arrays in Start, so the ids are not in numeric
    /// order: index 1 is "Counting" and gets COUNTING_BUTTON (3).
    /// </summary>
    int[] id = { ALPHABET_BUTTON, COUNTING_BUTTON, COLOR_BUTTON, FRUITS_BUTTON, SHAPES_BUTTON, STORY_AtoZ_BUTTON };

	void Awake()
	{
		GameObject go = GameObject.FindGameObjectWithTag("AudioPlay");
		mAudio = go.GetComponent<Player>();

		if (GameModel._isSoundEnabled)
		{
			// Music starts only if it is not already playing, so coming back to this menu keeps
			// the running track instead of restarting it.
			if (!mAudio.IsAudioPlaying)
			{
				mAudio.PlaySound();
			}
		}
	}

	// Use this for initialization
	void Start () {

		// Positions are in the 800x480 design space that GuiButton scales, laid out as two rows of
		// three; for example, index 4 sits at (275, 265).
		float[] mButtonXPosition = { 15, 275, 535, 15, 275, 535 };
		float[] mButtonYPosition = { 65, 65, 65, 265, 265, 265 };

        string[] normalButton = { "Alphabets", "Counting", "Colors", "Fruits", "Shapes", "StoryAtoZ" };

		for (int i = 0; i < mClassButtons.Length; i++)
        {
            mClassButtons[i] = new GuiButton("ClassChooser/" + normalButton[i], mButtonXPosition[i], mButtonYPosition[i], id[i], false);
			mClassButtons[i].ButtonPressedEvent += new GuiButton.ButtonPressed(HandleButtonPressedEvent);		
		}
        InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
	}
	void HandleButtonPressedEvent(int id)
	{
		switch (id)
		{
			case ALPHABET_BUTTON:
				if (GameModel._isSoundEnabled)
				{
					// Music is stopped before the scene request so it does not carry over into the
					// lesson; the fields set below are the same ones ChangeScene sets.
					mAudio.StopSound();
				}
                InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
				LoadingScreen.mScreenName = "AtoZClass";
				GameModel._GameScene = GameModel.GameScene.Scene;
                LoadingScreen._isLaodingScene = true;
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
				break;

			case COLOR_BUTTON:
                InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
				if (GameModel._isSoundEnabled)
				{
					mAudio.StopSound();
				}
				ChangeScene("ColorClass");
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
				break;

			case COUNTING_BUTTON:
                InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
				if (GameModel._isSoundEnabled)
				{
					mAudio.StopSound();
				}
				ChangeScene("CountingClass");
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
				break;

			case FRUITS_BUTTON:
                InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();

                if (GameModel._isSoundEnabled)
				{
					mAudio.StopSound();
				}
				ChangeScene("FruitClass");
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
				break;
			case SHAPES_BUTTON:
                InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();

                if (GameModel._isSoundEnabled)
				{
					mAudio.StopSound();
				}
				ChangeScene("ShapeClass");
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
				break;
			case STORY_AtoZ_BUTTON:
                // Hides the top banner and leaves the app for a store page, so _GameScene is
                // unchanged and the menu keeps responding afterwards.
                InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
                string url = "market://details?id=com.meltevo.rhymes_storystore";

                Application.OpenURL(url);
                break;
		}
	}
	
    /// <summary>
    /// Hands the target scene name to LoadingScreen and marks a load as pending; from the next
    /// frame, Update and OnGUI stop handling and drawing the buttons.
    /// </summary>
    public void ChangeScene(string sceneName)
    {
        LoadingScreen.mScreenName = sceneName;
        GameModel._GameScene = GameModel.GameScene.Scene;
        LoadingScreen._isLaodingScene = true;
    }

	// Update is called once per frame
	void Update () {

        // Once a press has set Scene, input is ignored, which blocks a second press while the load
        // is pending.
        if (GameModel._GameScene != GameModel.GameScene.Scene)
        {

                for (int i = 0; i < mClassButtons.Length; i++)
                {
                    mClassButtons[i].HandleInput();
                }
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // Escape returns to Menu with a direct level load instead of going through
                    // LoadingScreen.
                    GameModel._GameScene = GameModel.GameScene.Menu;
                    Application.LoadLevel("Menu");

                    Resources.UnloadUnusedAssets();
                    System.GC.Collect();
                }   
        }
	}	
	
	void OnGUI()
	{
        if (GameModel._GameScene != GameModel.GameScene.Scene)
        {
            for (int i = 0; i < mClassButtons.Length; i++)
            {
                mClassButtons[i].OnGui();
            }
        }
	}
}
