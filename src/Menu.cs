/*
 * Runs the main menu scene as four pages chosen by the static _PageIndex: the menu buttons,
 * full-screen About and help images, and a sound yes/no popup that slides down from above the
 * screen. Update handles input and page changes each frame, and OnGUI draws the current page only
 * while GameModel._GameScene is Menu. All buttons report through MenuButtonClickedEvent. Choosing
 * yes or no sets the sound flag and may raise the rate-us prompt through a counter kept in
 * PlayerPrefs. Banner visibility is switched together with every page change through BannerAddImp
 * and the top banner in InitializeAddHandler.
 */
using UnityEngine;
public class Menu : MonoBehaviour
{
    /// <summary>
    /// Ids 1 to 6 belong to the six main menu buttons built in LoadButtons, and 8 and 9 to the
    /// popup's yes and no buttons; all are dispatched in MenuButtonClickedEvent.
    /// </summary>
    const int  BUTTON_ID_PLAY    = 1;
    const int  BUTTON_ID_STORE   = 2;
    const int  BUTTON_ID_RATE_US = 3;
    const int  BUTTON_ID_LIKE    = 4;
    const int  BUTTON_ID_ABOUT   = 5;
    const int  BUTTON_ID_HELP    = 6;
    

    const int  BUTTON_ID_OK      = 8;
    const int  BUTTON_ID_NO      = 9;
    
    /// <summary>
    /// Static, so a value set by another scene (Splash sets Popup) is what Start and Update read
    /// when this component starts.
    /// </summary>
    public static PageIndex  _PageIndex;
    public  enum PageIndex
    {
        Menu, About, help, Popup
    }
    
    
    
    /// <summary>
    /// While its IsRateUsShow is true, this prompt takes the Menu page's input and drawing in place
    /// of the menu buttons.
    /// </summary>
    RateusPopup  _mRateusPopup;
    Texture2D    _mAboutTexture;
    Texture2D    _mHelpTexture;
    Rect         _mBgRect;
    /// <summary>
    /// Six slots, matching the six entries of the id and offset arrays in LoadButtons.
    /// </summary>
    GuiButton[]  mMenuButtons = new GuiButton[6];
    	GuiButton   mButtonSoundOk;
	GuiButton   mButtonSoundNo;
	Texture2D   blackTexture;
    

    Texture2D _TexturePopup;
    /// <summary>
    /// Starts fully above the screen and is moved down by MovePopup until it reaches
    /// _m_Popup_Max_Height.
    /// </summary>
    Rect  _RectPopup;


    AudioPlayer  _mAudioPlayer;
    Player       mAudio;
    BannerAddImp _BannerAddImp;





    /// <summary>
    /// Read in Awake; the value "3" switches the ad handler to full-version mode.
    /// </summary>
    string mAdsId = string.Empty;     
    /// <summary>
    /// Target y at which the popup is vertically centred.
    /// </summary>
    float  _m_Popup_Max_Height;

    /// <summary>
    /// Must run after Start has set _RectPopup, because the popup buttons are placed relative to
    /// it.
    /// </summary>
    void LoadButtons()
    {
    	
		mButtonSoundOk = new GuiButton("Menu/Popup/yes", "Menu/Popup/yesp",  0, 0, BUTTON_ID_OK);
        mButtonSoundNo = new GuiButton("Menu/Popup/no",  "Menu/Popup/nop",   0, 0, BUTTON_ID_NO);
        
        // Offsets are design units converted by Scale, so the yes button sits 62 units right of
        // and 202 units below the popup's top-left corner; since the popup starts off screen, the
        // buttons do too.
        mButtonSoundOk.X = _RectPopup.x + Scale.SetX(62);
        mButtonSoundOk.Y = _RectPopup.y + Scale.SetY(202);
        
        mButtonSoundNo.X = _RectPopup.x + Scale.SetX(311);
        mButtonSoundNo.Y = _RectPopup.y + Scale.SetY(202);




        mButtonSoundOk.ButtonPressedEvent += MenuButtonClickedEvent;
        mButtonSoundNo.ButtonPressedEvent += MenuButtonClickedEvent;





        // Parallel arrays indexed together: button i loads textures under "Menu/Buttons/" + (i+1),
        // so Play (i = 0) uses "Menu/Buttons/1" at (492, 229), and the other five share y 397.
        int[] _Id      = { BUTTON_ID_PLAY,       BUTTON_ID_STORE,   BUTTON_ID_RATE_US,    BUTTON_ID_LIKE,    BUTTON_ID_ABOUT,    BUTTON_ID_HELP    };
        int[] _XOffset = { 492  ,   351 ,  437,       523 ,    609,        695            };
        int[] _Yoffset = { 229, 397 , 397,       397 ,    397,        397              };
        for (int i = 0; i < mMenuButtons.Length; i++)
        {
            mMenuButtons[i] = new GuiButton("Menu/Buttons/"+(i+1), _XOffset[i], _Yoffset[i] , _Id[i], false);
            mMenuButtons[i].ButtonPressedEvent += MenuButtonClickedEvent;
        }
    }

    /// <summary>
    /// A single handler for all eight buttons, chosen by the id each GuiButton was built with.
    /// </summary>
    void MenuButtonClickedEvent(int id)
    {
        switch (id)
        {
            case BUTTON_ID_PLAY:   
                 
                // Both banner paths are hidden before the scene is left.
                _BannerAddImp.SetXAndYCordi(true, 200f, 400f, 55f, false);
                       InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
            	 Application.LoadLevel("ClassChooser");
                break;

            case BUTTON_ID_STORE:
			 
                string url = "http://apps.example/UC.ASPX?type=2"; 
                Application.OpenURL( url );
                break;


            case BUTTON_ID_ABOUT:
                // Music is stopped for the About page; the Escape handling in Update restarts it
                // on return.
                if (mAudio.IsAudioPlaying)
                {
                    mAudio.StopSound();
                }
                _PageIndex = PageIndex.About;
                break;


            case BUTTON_ID_LIKE:         
	           
	             string fb = "https://www.facebook.com/pages/Example-Games/0000000000";
                Application.OpenURL(fb);
                
                break;

            case BUTTON_ID_RATE_US:
                if (mAudio.IsAudioPlaying)
                {
                    mAudio.StopSound();
                }
                // Only the flag is set here; from the next frame Update routes input to the prompt
                // and OnGUI draws it.
                _mRateusPopup.IsRateUsShow = true;
                break;

            case BUTTON_ID_HELP:
                _PageIndex = PageIndex.help; 
                if (mAudio.IsAudioPlaying)
                {
                    mAudio.StopSound();
                }
                break;


            // Yes and no differ only in the sound flag; both return to the menu, count a visit in
            // ShowRateUsPopup and show the banner again.
            case BUTTON_ID_OK:
                GameModel._isSoundEnabled = true;
                 _PageIndex = PageIndex.Menu;
                 ShowRateUsPopup();
                 _BannerAddImp.SetXAndYCordi(true, 200f, 400f, 55f, true);
                  break;

            case BUTTON_ID_NO:
                GameModel._isSoundEnabled = false;
                _PageIndex = PageIndex.Menu;
                ShowRateUsPopup();
                _BannerAddImp.SetXAndYCordi(true, 200f, 400f, 55f, true);
                break;
        }
    }



    void Awake()
    {
         // The key defaults to "0" when it has never been saved.
         mAdsId = PlayerPrefs.GetString("AdsId", "0");
         if (mAdsId == "3")
         {
             InitializeAddHandler.mIsApplicationFullVersion = true;  
         }
    }
    
    
    
    // Use this for initialization
    void Start()
    {
        // The banner is shown and then hidden again at once unless the scene starts on the Menu
        // page, such as on the sound popup.
        InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
        if (_PageIndex != PageIndex.Menu)
        {
            InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
        }
        _BannerAddImp = gameObject.GetComponent<BannerAddImp>();
        _BannerAddImp.SetXAndYCordi(true, 200f, 400f, 55f, true);


        // The popup is sized by Scale and centred horizontally, with y set to -height so it begins
        // above the screen; for example, a screen height of 720 and a scaled height of 320 give a
        // target y of (720 − 320) / 2 = 200.
        _TexturePopup = Resources.Load("Menu/Popup/bg") as Texture2D;
        float _width = Scale.SetX(_TexturePopup.width);
        float _height = Scale.SetY(_TexturePopup.height);
        _m_Popup_Max_Height = (Screen.height - _height) / 2.0f;
        _RectPopup = new Rect(((Screen.width - _width) / 2.0f), -_height, _width, _height);

        // A 1×1 black texture, stretched over the screen at half alpha in OnGUI to dim the menu
        // behind the popup.
        blackTexture = new Texture2D(1, 1);
        blackTexture.SetPixel(0, 0, Color.black);
        blackTexture.Apply();

        _mHelpTexture  = Resources.Load("Menu/help") as Texture2D;
        _mAboutTexture = Resources.Load<Texture2D>("Menu/about-A");
        _mBgRect = new Rect(0, 0, Screen.width, Screen.height);
        LoadButtons();
        _mRateusPopup = new RateusPopup();

        GameObject ob;
        // These tagged objects must be in the scene; otherwise ob or obj is null and GetComponent
        // throws.
        ob = GameObject.FindGameObjectWithTag("AudioPlayer");
        _mAudioPlayer = ob.GetComponent<AudioPlayer>();
        GameObject obj;
        obj = GameObject.FindGameObjectWithTag("AudioPlay");
        mAudio = obj.GetComponent<Player>();
        if (_PageIndex != PageIndex.Menu)
        {
            _BannerAddImp.SetXAndYCordi(true, 200f, 400f, 55f, false);
            
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Exactly one page branch runs per frame.
        if (_PageIndex == PageIndex.Menu)
        {

            // Menu buttons take input only while the rate-us prompt is closed.
            if (!_mRateusPopup.IsRateUsShow)
            {
                // Restarts the menu music whenever it stops, for as long as sound is enabled.
                if (GameModel._isSoundEnabled)
                {
                    if (!mAudio.IsAudioPlaying)
                    {
                        mAudio.PlaySound();
                    }
                }
                for (int i = 0; i < mMenuButtons.Length; i++)
                {
                    mMenuButtons[i].HandleInput();
                }
                // Escape on the menu stops the music, hides both banner paths and loads the
                // "Promotion" scene.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                      if (mAudio.IsAudioPlaying)
                      {
                          mAudio.StopSound();
                      }          
                     _BannerAddImp.SetXAndYCordi(true, 200f, 400f, 55f, false);
                       InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
                     Application.LoadLevel("Promotion");
                }
            }
            else
            {
                // If the prompt closes itself during this frame, the music resumes when sound is
                // enabled.
                _mRateusPopup.HandleInput();
                if (!_mRateusPopup.IsRateUsShow)
                {
                    if (!mAudio.IsAudioPlaying)
                    {
                        if(GameModel._isSoundEnabled){
                            mAudio.PlaySound();
                        }
                    }
                }
                // Escape closes the rating prompt and restarts the music; Player.PlaySound itself
                // keeps it off when sound is disabled.
                if (Input.GetKeyDown(KeyCode.Escape))
                {
                    // Restores the scene state that OnGUI checks before drawing anything.
                    GameModel._GameScene = GameModel.GameScene.Menu;
                    _mRateusPopup.IsRateUsShow = false;
                    _BannerAddImp.SetXAndYCordi(true, 200f, 400f, 55f, true);
                     InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
                            if (!mAudio.IsAudioPlaying)
                            {
                                mAudio.PlaySound();
                            }
                }
            }

        }
        else if (_PageIndex == PageIndex.Popup)
        {
            // The popup slides in a step each frame, and its buttons already accept input while it
            // moves.
            MovePopup();

			mButtonSoundOk.HandleInput();
			mButtonSoundNo.HandleInput();

            // Escape dismisses the popup without changing the sound flag, but it still counts a
            // rate-us visit.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                ShowRateUsPopup();

                _BannerAddImp.SetXAndYCordi(true, 200f, 400f, 55f, true);
                 InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
                _PageIndex = PageIndex.Menu;
            }
        }
        else if (_PageIndex == PageIndex.About || _PageIndex == PageIndex.help)
        {
            // Leaving About or help restores the banner and restarts the music if it is stopped.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                _PageIndex = PageIndex.Menu;
                _BannerAddImp.SetXAndYCordi(true, 200f, 400f, 55f, true);
                 InitializeAddHandler._GoogleBannerTopAd.ShowGoogleBannerAdd();
                if (!mAudio.IsAudioPlaying)
                {
                    mAudio.PlaySound();
                }
            }
        }

        // Runs after the page branches, so a page switched back to Menu in this frame skips it and
        // keeps the banner shown.
        if (_PageIndex == PageIndex.Popup || _PageIndex == PageIndex.About || _PageIndex == PageIndex.help)
        {
            _BannerAddImp.SetXAndYCordi(true, 200f, 400f, 55f, false);
             InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
        }
    }

    void OnGUI()
    {
        // Drawing depends on GameModel._GameScene, which Splash sets to Menu.
        if (GameModel._GameScene == GameModel.GameScene.Menu)
        {
            switch (_PageIndex)
            {
                case PageIndex.Menu:
                    if (!_mRateusPopup.IsRateUsShow)
                    {
                        for (int i = 0; i < mMenuButtons.Length; i++)
                        {
                            mMenuButtons[i].OnGui();
                        }
                    }
                    else
                    {
                        // The banner is hidden again on every frame that the prompt is drawn.
                        _BannerAddImp.SetXAndYCordi(true, 200f, 400f, 55f, false);
                         InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
                        _mRateusPopup.OnGui();
                    }
                    break;
                case PageIndex.About:
                    GUI.DrawTexture(_mBgRect, _mAboutTexture);
                    break;
                case PageIndex.help:
                    GUI.DrawTexture(_mBgRect, _mHelpTexture);
                    break;

                case PageIndex.Popup:
		                // Menu buttons are drawn without input, then the dim overlay, then the
		                // popup and its buttons, so later draws sit on top.
		                for (int i = 0; i < mMenuButtons.Length; i++)
        		        {
                    		mMenuButtons[i].OnGui();
                		}
			

                Color g = GUI.color;
                GUI.color = new Color(g.r, g.g, g.b, 0.5f);
                GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), blackTexture);
                // Restores the previous tint so the later draws are not half transparent.
                GUI.color = g;

                GUI.DrawTexture(_RectPopup, _TexturePopup);
 					mButtonSoundOk.OnGui();
                    mButtonSoundNo.OnGui();
                    
                    break;
            }
        }
        
    }


    /// <summary>
    /// Moves the popup and both buttons down by 10 scaled units per frame, so the speed depends on
    /// frame rate. With a target of 205, y goes 195 → 205; with a target of 203, it goes 195 → 205
    /// and is then clamped to 203, and the buttons are placed again 202 units below it.
    /// </summary>
    public void MovePopup()
    {
        if (_RectPopup.y < _m_Popup_Max_Height)
        {
            _RectPopup.y += Scale.SetY(10f);
            mButtonSoundNo.Y += Scale.SetY(10f);
            mButtonSoundOk.Y += Scale.SetY(10f);

        }
        else if (_RectPopup.y > _m_Popup_Max_Height)
        {
            _RectPopup.y = _m_Popup_Max_Height;
            mButtonSoundNo.Y = _RectPopup.y + Scale.SetY(202);
            mButtonSoundOk.Y = _RectPopup.y + Scale.SetY(202);
        }
    }
    /// <summary>
    /// Counts rate-us visits; it stays at 1 until the first save under the PlayerPrefs key "rate".
    /// </summary>
    private int _mRateusCount = 1;
    /// <summary>
    /// Show the rate us popup
    /// </summary>
    public void ShowRateUsPopup()
    {
        // Once the key has been saved, the stored value overrides this field each time the method
        // is called.
        if (PlayerPrefs.HasKey("rate"))
        {
            _mRateusCount = PlayerPrefs.GetInt("rate");
        }
        // A count of 1 only advances to 2 and shows nothing. Counts from 2 to 999 advance and
        // raise the prompt, so each call after the first shows it. A stored 1000 leaves everything
        // unchanged.
        if (_mRateusCount > 1 && _mRateusCount < 1000)
        {
            _mRateusCount++;
            PlayerPrefs.SetInt("rate", _mRateusCount);
            _mRateusPopup.IsRateUsShow = true;
        }
        else if (_mRateusCount != 1000)
        {
            _mRateusCount++;
            PlayerPrefs.SetInt("rate", _mRateusCount);
        }
    }
}
