/*
 * Runs a counting lesson in which an animated cat speaks one number clip at a time while a board
 * shows that number's picture and a looping ten-frame number animation. Start loads every texture
 * and builds the buttons, and every button press arrives in HandleButtonPressedEvent. Update does
 * almost nothing while GameModel.mFrameAdShow is set; otherwise it drives the audio, the side-menu
 * slide and the cat and rat cutscenes. OnGUI draws whatever the shared flags and frame counters
 * select. _mSoundCounter is the central state, and frame counters advance through short coroutines
 * that Update starts by name each frame.
 */
using System.Collections;
using UnityEngine;
public class CountingGamePlay : MonoBehaviour
{
    #region INDICATION    CONSTANT
    /// <summary>
    /// Ids given to each GuiButton and handed back to HandleButtonPressedEvent, whose switch picks
    /// the action from them, so each button needs a distinct value.
    /// </summary>
    public const int LEFT_BUTTON = 1;
    public const int RIGHT_BUTTON = 2;
    public const int REPEAT_BUTTON = 3;
    public const int SOUND_ON_BUTTON = 4;
    public const int SOUND_OFF_BUTTON = 5;
    public const int VIDEO_BUTTON = 6;
    public const int MOUSE_BUTTON = 7;
    public const int DANCE_BUTTON = 8;
    public const int MORE_BUTTON = 9;
    #endregion
    #region IMAGES
    Texture2D[] _m_CAT_StartingDialogueTexture;
    /// <summary>
    /// Frame sequences filled by LoadSantaFrames with Resources.LoadAll. Start sizes the cat and
    /// rat rectangles from element 0, so each folder must hold at least one texture.
    /// </summary>
    Texture2D[] _m_CAT_Talking_Texture;
    Texture2D[] _m_CAT_IDLE_Texture;
    Texture2D[] _m_CAT_AUNCH_Texture;
    Texture2D[] _m_CAT_MEOW_Texture;
    Texture2D[] _m_CAT_Talk_to_MrRAT_Texture;
    Texture2D[] _m_RAT_WALK_Texture;
    Texture2D[] _m_RAT_PIN_Texture;
    Rect _mRAT_Rect;
    Texture2D _mSantaTitleTexture;
    #endregion
    #region SANTA RECT
    Rect _m_CAT_Rect;
    #endregion
    #region SHAPES IMAGES
    /// <summary>
    /// Ten board pictures, one per number, indexed by mAlphabetsOnBoard_ID in OnGUI, so the number
    /// of number clips must not exceed this length.
    /// </summary>
    private Texture2D[] _mShapesOnBoardFramesTexture = new Texture2D[10];
    Rect _mShapesRect;
    #endregion
    #region AUDIO
    AudioPlayer _mAudioPlayer;
    [SerializeField]
    AudioClip _Starter_Sound;
    [SerializeField]
    AudioClip[] _Alphabets_Sound;
    [SerializeField]
    AudioClip[] _Aunch_Sound;
    [SerializeField]
    AudioClip _MrRat_Sound;
    [SerializeField]
    AudioClip _Meow_Sound;
    #endregion
    int _mAlphaSoundIndex;
    #region FRAMES   IDENTIFIERS
    /// <summary>
    /// Cutscene flags. OnGUI draws one cat pose, choosing pounce first, then talk to the rat, then
    /// meow.
    /// </summary>
    bool mIsMeowSoundPlaying;
    bool mIsMrRatStartWalking;
    int _mMeowFrameCounter;
    int _m_CAT_AunchFrameCounter;
    int _m_CAT_Talk_MrRat_FrameCounter;
    int _mMrRatWalkingFrameCounter;

    int _mMrRatPinchFrameCounter;

    /// <summary>
    /// Start of the rat's walk. The mouse button puts the rat rectangle back at this x before each
    /// walk.
    /// </summary>
    float mRat_X = Scale.SetX(800f);
    float mRat_Y = Scale.SetY(355f);
    //Rat Image
    Rect mMrRatRect;
    Rect mMrRat_FLIP_Rect;
    /// <summary>
    /// End of the walk: the rat moves left until its x reaches this rectangle's x, then the pinch
    /// frames play here.
    /// </summary>
    float mPin_Rat_X = Scale.SetX(610f);
    float mPin_Rat_Y = Scale.SetY(311f);
    Rect mPin_MrRatRect;
    Rect m_CAT_AUNCH_RECT;

    #endregion
    #region BUTTON RECT
    bool isBannerAdShow = true;
    bool mIs_CAT_Aunch;
    bool mIs_CAT_MrRat_Talk;

    bool _mIsMoveAnimatedAlphabets;
    /// <summary>
    /// Lesson position. 0 waits to play the starter clip and 1 waits to play the first number. From
    /// 2 up it is two more than mAlphabetsOnBoard_ID, so with ten clips the last number leaves it
    /// at 11.
    /// </summary>
    int _mSoundCounter;
    int mSantaStartFrameCounter;
    int mSantaAlphaFrameCounter;
    /// <summary>
    /// Board index of the number now shown. It selects the board picture and the row of
    /// mNumberAnimation.
    /// </summary>
    int mAlphabetsOnBoard_ID;
    #endregion
    #region IS
    float _mAnimatedRect_Width;
    char[] _mAlpha = { 'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'i', 'j' };
    AddFullFrame _AddFrame;
    int _mFullAddController;
    int mAdShowIntervel;
    Rect mTitleRect;
    /// <summary>
    /// Ten frames for each of ten numbers. The row is the board index and the column is
    /// mNoAnimationCounter, which loops from 0 to 9.
    /// </summary>
    Texture[,] mNumberAnimation = new Texture[10, 10];
    Rect mNumberAnimationRect;
    int mNoAnimationCounter;
    #endregion
    #region NUMBER OF BUTTONS
    GuiButton _mLeftButton;
    GuiButton _mRightButton;
    GuiButton _mRepeatButton;
    GuiButton mSound_ON;
    GuiButton mSound_OFF;
    GuiButton _mVideoButton;
    GuiButton _mMouseButton;
    GuiButton _mDanceButton;
    GuiButton _m_MORE_Button;
    #endregion
    #region BUTTONS    RELATED

    bool mIsMoreButtonShow = true;

    /// <summary>
    /// Slide limits of the side menu. Sliding down stops when the dance button reaches the lower
    /// limit, and sliding up stops when the sound button reaches the upper one. mButton_Speed is
    /// the step per frame.
    /// </summary>
    float m_BUTTONS_MAX_Y = Scale.SetY(299f);
    float m_BUTTONS_MIN_Y = -Scale.SetY(232f);
    float mButton_Speed = Scale.SetY(5f);
    /// <summary>
    /// True while the side menu slides or rests down. Each menu press flips it.
    /// </summary>
    bool mIsButtonMovesDown;
    bool mIsProcessing;
    bool mIsShowButton = true;

    public bool _mIsRepeatButtonShow = true;
    /// <summary>
    /// Set by the mouse and dance cutscenes to hide the arrow and repeat buttons and to block their
    /// input and the mouse and dance input until the cutscene clears it.
    /// </summary>
    bool mIsButtonDisabled;
    Texture2D mButtonStrip;
    Rect mStripRect;
    #endregion
    #region IS BUTTON DISABLE WHILE GIVING EFFECT
    #endregion
    #region IS START
    bool mIsStartLoaded;
    #endregion
    #region FRAMES  COUNTER
    int _mShapeFrameCounter;
    int _mSantaBellFrameCounter;
    #endregion
    /// <summary>
    /// Set when the last number is reached. The next right press then requests a full-screen ad
    /// once instead of wrapping to the first number.
    /// </summary>
    bool isFirstTime = true;
    #region BOOLS  FOR  FULL  ADS
    /// <summary>
    /// False asks Update to show a full-screen ad on its next frame outside an ad; Update sets it
    /// back to true at once.
    /// </summary>
    bool mIsAndroidFullAdShow = true;
    #endregion
    #region MESSAGE SHARING
    /// <summary>
    /// Subject and body handed to the Android share sheet in ShareScreenshot.
    /// </summary>
    string subject = "Game for You";
    string body = "Hi! Please download exciting game for all. https://play.google.com/store/apps/details?id=" + InitializeAddHandler.mPackageName;
    #endregion
    void Start()
    {
        mIsMeowSoundPlaying = false;
        mIsMrRatStartWalking = false;
        mIsButtonMovesDown = false;
        mIsMoreButtonShow = true;
        // Folder i+1 supplies row i, with its files numbered 1 to 10 filling the columns in order.
        for (int i = 0; i < mNumberAnimation.GetLength(0); i++)
        {
            for (int j = 0; j < mNumberAnimation.GetLength(1); j++)
            {
                mNumberAnimation[i, j] = Resources.Load<Texture2D>("GamePlay/CountingClass/NoFrames/" + (i + 1) + "/1 (" + (j + 1) + ")");
            }
        }
        // Sized from the first frame; every number frame is drawn in this one rectangle.
        mNumberAnimationRect = new Rect(Scale.SetX(141f), Scale.SetY(192f), Scale.SetX(mNumberAnimation[0, 0].width), Scale.SetY(mNumberAnimation[0, 0].height));
        GameModel._GameScene = GameModel.GameScene.GamePlay;

        #region LOADING   RESOURCES
        _mSantaTitleTexture = Resources.Load<Texture2D>("GamePlay/CountingClass/title");
        #endregion
        #region INITIALIZE   GUI  BUTTONS
        #endregion
        // Blocks the ad frame during the lesson. Update lifts the block only when it shows a
        // full-screen ad.
        AddFullFrame.mBlockAddFrame = true;
        // The loads must run before the rectangles below, which read the width and height of
        // element 0 of each loaded array.
        LoadingBgSound();
        LoadSantaFrames();
        mMrRatRect = new Rect(mRat_X, mRat_Y, Scale.SetX(_m_RAT_WALK_Texture[0].width), Scale.SetY(_m_RAT_WALK_Texture[0].height));
        mMrRat_FLIP_Rect = new Rect(mRat_X, mRat_Y, -Scale.SetX(_m_RAT_WALK_Texture[0].width), Scale.SetY(_m_RAT_WALK_Texture[0].height));
        mPin_MrRatRect = new Rect(mPin_Rat_X, mPin_Rat_Y, Scale.SetX(_m_RAT_PIN_Texture[0].width), Scale.SetY(_m_RAT_PIN_Texture[0].height));
        LoadFruitsFrames();
        LoadButtons();
        _m_CAT_Rect = new Rect(Scale.SetX(370f), Scale.SetY(20f), Scale.SetX(_m_CAT_IDLE_Texture[0].width), Scale.SetY(_m_CAT_IDLE_Texture[0].height));
        // The pounce frames are placed above the idle position, at a negative y.
        m_CAT_AUNCH_RECT = new Rect(Scale.SetX(370f), -Scale.SetY(80f), Scale.SetX(_m_CAT_AUNCH_Texture[0].width), Scale.SetY(_m_CAT_AUNCH_Texture[0].height));
        _mShapesRect = new Rect(Scale.SetX(92f), Scale.SetY(75f), Scale.SetX(_mShapesOnBoardFramesTexture[0].width), Scale.SetY(_mShapesOnBoardFramesTexture[0].height));
        mTitleRect = new Rect(Scale.SetX(58f), Scale.SetY(47f), Scale.SetX(_mSantaTitleTexture.width), Scale.SetY(_mSantaTitleTexture.height));
        // Resets the lesson so the starter clip plays first and the counter starts at 0.
        _mIsRepeatButtonShow = false;
        _mIsMoveAnimatedAlphabets = false;
        _mSoundCounter = 0;
        _mFullAddController = 0;
        isFirstTime = true;
        _AddFrame = this.GetComponent<AddFullFrame>();
        // Any exception from StopFetchingAdd is swallowed so that Start still finishes.
        try
        {
            _AddFrame.StopFetchingAdd();
        }
        catch { }
        mAdShowIntervel = 6;
    }
    /// <summary>
    /// Builds the arrow and repeat buttons with explicit sizes, then the menu buttons at negative
    /// heights so they start hidden above the screen until the menu slides down.
    /// </summary>
    public void LoadButtons()
    {
        mButtonStrip = Resources.Load<Texture2D>("GamePlay/Buttons/Strip");
        mStripRect = new Rect(Scale.SetX(723f), -Scale.SetY(201f), Scale.SetX(mButtonStrip.width), Scale.SetY(mButtonStrip.height));
        _mLeftButton = new GuiButton("GamePlay/Buttons/left", 20f, 400f, 70f, 70f, LEFT_BUTTON);
        _mRightButton = new GuiButton("GamePlay/Buttons/right", 710f, 400f, 70f, 70f, RIGHT_BUTTON);
        _mRepeatButton = new GuiButton("GamePlay/Buttons/repeat", 0f, 400f, 70f, 70f, REPEAT_BUTTON);
        // Every button feeds the same handler, which tells them apart by the id given at
        // construction.
        _mLeftButton.ButtonPressedEvent += new GuiButton.ButtonPressed(HandleButtonPressedEvent);
        _mRightButton.ButtonPressedEvent += new GuiButton.ButtonPressed(HandleButtonPressedEvent);
        _mRepeatButton.ButtonPressedEvent += new GuiButton.ButtonPressed(HandleButtonPressedEvent);

        mSound_ON = new GuiButton("GamePlay/Buttons/sound-on", 731f, -232f, SOUND_ON_BUTTON, false);
        mSound_OFF = new GuiButton("GamePlay/Buttons/sound-off", 731f, -232f, SOUND_OFF_BUTTON, false);
        _mVideoButton = new GuiButton("GamePlay/Buttons/video", 731f, -174f, VIDEO_BUTTON, false);
        _mMouseButton = new GuiButton("GamePlay/Buttons/mouse", 731f, -116f, MOUSE_BUTTON, false);
        _mDanceButton = new GuiButton("GamePlay/Buttons/dance", 731f, -58f, DANCE_BUTTON, false);
        _m_MORE_Button = new GuiButton("GamePlay/Buttons/more", 726f, 83f, MORE_BUTTON, false);

        mSound_ON.ButtonPressedEvent += new GuiButton.ButtonPressed(HandleButtonPressedEvent);
        mSound_OFF.ButtonPressedEvent += new GuiButton.ButtonPressed(HandleButtonPressedEvent);
        _mVideoButton.ButtonPressedEvent += new GuiButton.ButtonPressed(HandleButtonPressedEvent);
        _mMouseButton.ButtonPressedEvent += new GuiButton.ButtonPressed(HandleButtonPressedEvent);
        _mDanceButton.ButtonPressedEvent += new GuiButton.ButtonPressed(HandleButtonPressedEvent);
        _m_MORE_Button.ButtonPressedEvent += new GuiButton.ButtonPressed(HandleButtonPressedEvent);

        // Centres the repeat button horizontally: with a screen 800 wide and a button 70 wide, X
        // becomes 365.
        _mRepeatButton.X = (Screen.width - _mRepeatButton.Width) / 2f;
    }

    void HandleButtonPressedEvent(int id)
    {
        switch (id)
        {
            case RIGHT_BUTTON:

                // On the last number (counter at length+1), the first right press only requests
                // the ad and leaves the number as it is. Clearing isFirstTime makes the next press
                // wrap.
                if (_mSoundCounter == _Alphabets_Sound.Length + 1 && isFirstTime)
                {
                    mIsAndroidFullAdShow = false;
                    isFirstTime = false;
                    return;
                }
                // During the intro a right press skips ahead: it plays the first number's clip
                // directly and sets the counter to 2, as Update's case 1 would.
                if (_mSoundCounter == 0 || _mSoundCounter == 1)
                {
                    audio.clip = _Alphabets_Sound[0];
                    audio.Play();
                    mAlphabetsOnBoard_ID = 0;
                    _mSoundCounter = 2;
                }
                else if (_mSoundCounter <= _Alphabets_Sound.Length)
                {
                    SetAnimation();
                }
                else
                {
                    // Past the end, resetting to 1 makes SetAnimation play clip 0, wrapping to the
                    // first number.
                    _mSoundCounter = 1;
                    SetAnimation();
                }
                break;
            case LEFT_BUTTON:
                // Stepping back two and letting SetAnimation add one moves back a number. Counter
                // 5 (board index 3) becomes 3, clip 2 plays, and the counter ends at 4.
                if (_mSoundCounter > 2)
                {
                    _mSoundCounter -= 2;
                    SetAnimation();
                }
                else
                {
                    // From the first number, left wraps to the last clip, and SetAnimation then
                    // arms isFirstTime because the end is reached.
                    _mSoundCounter = _Alphabets_Sound.Length;
                    SetAnimation();
                }
                break;
            case REPEAT_BUTTON:
                // Undoing one step makes SetAnimation replay the current clip. Counter 4 becomes
                // 3, clip 2 plays again, and the counter returns to 4.
                _mSoundCounter--;
                SetAnimation();
                break;
            case SOUND_ON_BUTTON:
                // Each menu button flips the slide direction and hides More until the slide comes
                // to rest.
                mIsButtonMovesDown = !mIsButtonMovesDown;
                mIsMoreButtonShow = false;
                // Update reads this flag every frame and stops or resumes the background sound.
                GameModel._isSoundEnabled = true;
                break;
            case SOUND_OFF_BUTTON:
                mIsButtonMovesDown = !mIsButtonMovesDown;
                mIsMoreButtonShow = false;
                GameModel._isSoundEnabled = false;
                break;
            case VIDEO_BUTTON:
                mIsButtonMovesDown = !mIsButtonMovesDown;
                mIsMoreButtonShow = false;
                string url = "http://www.mirotro.example/top_videos.php?platform=wp&gamecode=" + InitializeAddHandler.mBlockPageName;
                url = "http://www.mirotro.example/top_videos.php?platform=android&gamecode=" + InitializeAddHandler.mBlockPageName;
                // Opens a video page in the system browser, with the game code from
                // InitializeAddHandler in the address.
                Application.OpenURL(url);
                break;
            case MOUSE_BUTTON:
                mIsButtonMovesDown = !mIsButtonMovesDown;
                mIsMoreButtonShow = false;
                // Starts the rat walk. The buttons stay disabled until the cat's talk to the rat
                // ends.
                mIsButtonDisabled = true;
                mIsMeowSoundPlaying = false;
                // Raising the counter ends the intro, so the board shows a number during the
                // cutscene.
                if (_mSoundCounter < 2)
                {
                    _mSoundCounter = 2;
                }
                mIsMrRatStartWalking = true;
                mMrRatRect.x = mRat_X;
                break;
            case DANCE_BUTTON:
                mIsButtonMovesDown = !mIsButtonMovesDown;
                mIsMoreButtonShow = false;
                mIsButtonDisabled = true;
                // Cancels the rat cutscene so that only the meow runs. Update ends the meow when
                // its clip stops.
                mIs_CAT_Aunch = false;
                mIs_CAT_MrRat_Talk = false;
                mIsMrRatStartWalking = false;
                if (_mSoundCounter < 2)
                {
                    _mSoundCounter = 2;
                }
                if (GameModel._isSoundEnabled)
                {
                    audio.clip = _Meow_Sound;
                    audio.Play();
                }
                mIsMeowSoundPlaying = true;
                break;
            case MORE_BUTTON:
                mIsButtonMovesDown = !mIsButtonMovesDown;
                mIsMoreButtonShow = false;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Plays clip counter-1, shows that number, then advances the counter so it ends two above the
    /// shown index. Callers set the counter first to choose the clip, and it must lie between 1 and
    /// the clip count.
    /// </summary>
    public void SetAnimation()
    {
        audio.clip = _Alphabets_Sound[_mSoundCounter - 1];
        if (GameModel._isSoundEnabled)
        {
            audio.Play();
        }
        mAlphabetsOnBoard_ID = _mSoundCounter - 1;
        _mSoundCounter++;
        // Reaching length+1 means the last number is showing, which arms the one-time ad on the
        // next right press.
        if (_mSoundCounter == _Alphabets_Sound.Length + 1)
        {
            isFirstTime = true;
        }
        // Restarts the number animation at frame 0 for the new number.
        mNoAnimationCounter = 0;
    }
    public void DrawButtons()
    {
        if (!mIsButtonDisabled)
        {
            _mLeftButton.OnGui();
            _mRightButton.OnGui();
            // Repeat appears once a number is on the board and its clip has finished; HandleInput
            // uses the same test.
            if ((_mSoundCounter >= 2 && !audio.isPlaying) || (mIsMrRatStartWalking || mIs_CAT_Aunch || mIs_CAT_MrRat_Talk || mIsMeowSoundPlaying))
            {
                _mRepeatButton.OnGui();
            }
        }
        // Only one sound button shows at a time: the one that switches to the other state.
        if (GameModel._isSoundEnabled)
        {
            mSound_OFF.OnGui();
        }
        else
        {
            mSound_ON.OnGui();
        }
        _mVideoButton.OnGui();
        _mMouseButton.OnGui();
        _mDanceButton.OnGui();
        if (mIsMoreButtonShow)
        {
            _m_MORE_Button.OnGui();
        }
    }
    public void LoadSantaFrames()
    {
        _m_CAT_Talking_Texture = Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_TALKING_FRAME");
        _m_CAT_IDLE_Texture = Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_IDLE");
        _m_CAT_AUNCH_Texture = Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_AUNCH");
        _m_CAT_MEOW_Texture = Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_MEOW");
        _m_CAT_Talk_to_MrRAT_Texture = Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_MR_RAT");
        _m_RAT_WALK_Texture = Resources.LoadAll<Texture2D>("GamePlay/CatFrames/RAT_WALK");
        _m_RAT_PIN_Texture = Resources.LoadAll<Texture2D>("GamePlay/CatFrames/RAT_PIN");
    }
    /// <summary>
    /// Files 1 to 10 fill the slots in order, so slot k holds the picture for board index k.
    /// </summary>
    public void LoadFruitsFrames()
    {
        for (int i = 0; i < _mShapesOnBoardFramesTexture.Length; i++)
        {
            _mShapesOnBoardFramesTexture[i] = Resources.Load<Texture2D>("GamePlay/CountingClass/Counting/" + (i + 1));
        }
    }
    /// <summary>
    /// Needs an object tagged BgSound that carries an AudioPlayer; Update uses it every frame.
    /// </summary>
    public void LoadingBgSound()
    {
        GameObject _bgSoundObj = GameObject.FindGameObjectWithTag("BgSound");
        _mAudioPlayer = _bgSoundObj.GetComponent<AudioPlayer>();
    }
    void Update()
    {
        // While a full-screen ad is up, only the final Escape check below runs.
        if (!GameModel.mFrameAdShow)
        {
            if (!isBannerAdShow)
            {
                isBannerAdShow = true;
            }
            // A pending ad request unblocks the ad frame and marks the ad as showing, so later
            // frames skip this block. It then starts fetching and hides the banner.
            if (!mIsAndroidFullAdShow)
            {
                mIsAndroidFullAdShow = true;
                AddFullFrame.mBlockAddFrame = false;
                GameModel.mFrameAdShow = true;
                _AddFrame.StartFetchingAdd();
                isBannerAdShow = false;
                InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
            }
            // With sound off, the lesson clip and the background sound are stopped every frame.
            if (GameModel._isSoundEnabled == false)
            {
                _mAudioPlayer.StopSound();
                audio.Stop();
            }
            if (_mAudioPlayer.IsAudioPlaying == false && GameModel._isSoundEnabled == true)
            {
                _mAudioPlayer.PlaySound();
            }
            // With sound off, no clip ends to move the intro along. A delayed coroutine therefore
            // jumps to the first number after two seconds.
            if (GameModel._isSoundEnabled == false && _mSoundCounter <= 1)
            {
                StartCoroutine("StartTeaching", 2f);
            }
            HandleInput();
            // With sound on, counter 0 plays the starter clip and becomes 1. When it stops,
            // counter 1 plays the first number, and the counter becomes 2.
            if (!audio.isPlaying && GameModel._isSoundEnabled)
            {
                switch (_mSoundCounter)
                {
                    case 0:
                        audio.clip = _Starter_Sound;
                        _mSoundCounter++;
                        audio.Play();
                        break;
                    case 1:
                        audio.clip = _Alphabets_Sound[_mSoundCounter - 1];
                        mAlphabetsOnBoard_ID = _mSoundCounter - 1;
                        _mSoundCounter++;
                        _mIsMoveAnimatedAlphabets = true;
                        if (GameModel._isSoundEnabled)
                        {
                            audio.Play();
                        }
                        break;
                }
            }
            // The meow ends when its clip finishes. With sound off, UpadateMeowFrame ends it after
            // one full pass of frames instead.
            if (mIsMeowSoundPlaying)
            {
                if ((GameModel._isSoundEnabled && !audio.isPlaying))
                {
                    //stop sound
                    mIsMeowSoundPlaying = false;
                    mIsButtonDisabled = false;
                    _mMeowFrameCounter = 0;
                }
                else
                {
                    StartCoroutine("UpadateMeowFrame", 0.03f);
                }
            }
            if (mIsMrRatStartWalking)
            {
                // The rat walks left by 5 scaled units per frame until it is level with the pinch
                // position. The pinch frames then play, and their coroutine starts the pounce.
                if (mMrRatRect.x > mPin_MrRatRect.x)
                {
                    mMrRatRect.x -= Scale.SetY(5f);
                    StartCoroutine("UpdateMrRatFrame", 0.04f);
                }
                else
                {
                    StartCoroutine("UpdateMrRat_Pin_Frame", 0.04f);
                }
            }
            // With sound on, the end of the pounce clip switches to the talk state and plays the
            // rat clip. With sound off, Update_CAT_AUNCH_Frame makes that switch after one pass of
            // frames.
            if (mIs_CAT_Aunch)
            {
                if (GameModel._isSoundEnabled && !audio.isPlaying)
                {
                    mIs_CAT_Aunch = false;
                    _m_CAT_AunchFrameCounter = 0;
                    mIs_CAT_MrRat_Talk = true;
                    audio.clip = _MrRat_Sound;
                    audio.Play();
                }
                else
                {
                    StartCoroutine("Update_CAT_AUNCH_Frame", 0.04f);
                }
            }

            else if (mIs_CAT_MrRat_Talk)
            {
                if (GameModel._isSoundEnabled && !audio.isPlaying)
                {
                    mIs_CAT_MrRat_Talk = false;
                    mIsButtonDisabled = false;
                    _m_CAT_Talk_MrRat_FrameCounter = 0;
                }
                else
                {
                    StartCoroutine("Update_MrRAT_TALK_Frame", 0.04f);
                }
                // While the talk frame counter is in its second half, the mirrored rat box moves
                // right by 5 scaled units per frame until it passes the screen edge.
                if (_m_CAT_Talk_MrRat_FrameCounter >= _m_CAT_Talk_to_MrRAT_Texture.Length / 2)
                {

                    if (mMrRat_FLIP_Rect.x < Screen.width)
                    {
                        mMrRat_FLIP_Rect.x += Scale.SetY(5f);
                        StartCoroutine("UpdateMrRatFrame", 0.04f);

                    }
                    else
                    {
                        _mMrRatWalkingFrameCounter = 0;
                    }
                }
            }
            // Keeps the number animation looping while a number is on the board.
            if (_mSoundCounter >= 2)
            {
                StartCoroutine("UpdateCountingAnimation", 0.04f);
            }
            // Advances the same counter that OnGUI reads: talking frames while a number clip
            // plays, idle frames otherwise.
            if (_mSoundCounter < 2 && audio.isPlaying)
            {
                StartCoroutine("UpdateBellSantaFrame", 0.04f);
            }
            else if (_mSoundCounter >= 2 && audio.isPlaying)
            {
                StartCoroutine("UpdateSantaAlphaFrame", 0.04f);
            }
            else
            {
                StartCoroutine("UpdateBellSantaFrame", 0.04f);
            }
            // Escape hides the banner, loads the ClassChooser scene and frees unused assets.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
                Application.LoadLevel("ClassChooser");
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
        }
        // While an ad is up, Escape only stops the ad fetch.
        if ((GameModel.mFrameAdShow == true) && (Input.GetKeyDown(KeyCode.Escape)))
        {
            _AddFrame.StopFetchingAdd();
        }

    }
    void OnGUI()
    {
        DrawButtons();
        // Cat pose priority is pounce, then talk to the rat, then meow, then talking or idle
        // depending on whether a number clip plays.
        if (mIs_CAT_Aunch)
        {
            GUI.DrawTexture(m_CAT_AUNCH_RECT, _m_CAT_AUNCH_Texture[_m_CAT_AunchFrameCounter]);
        }
        else if (mIs_CAT_MrRat_Talk)
        {
            // During the talk the rat stands on its first walk frame at its last walk position.
            GUI.DrawTexture(mMrRatRect, _m_RAT_WALK_Texture[0]);
            GUI.DrawTexture(_m_CAT_Rect, _m_CAT_Talk_to_MrRAT_Texture[_m_CAT_Talk_MrRat_FrameCounter]);
        }
        else if (mIsMeowSoundPlaying)
        {
            GUI.DrawTexture(_m_CAT_Rect, _m_CAT_MEOW_Texture[_mMeowFrameCounter]);
        }
        else
        {
            if (_mSoundCounter < 2)
            {
                GUI.DrawTexture(_m_CAT_Rect, _m_CAT_IDLE_Texture[_mSantaBellFrameCounter]);
            }
            else if (_mSoundCounter >= 2 && audio.isPlaying)
            {
                GUI.DrawTexture(_m_CAT_Rect, _m_CAT_Talking_Texture[mSantaAlphaFrameCounter]);
            }
            else
            {
                GUI.DrawTexture(_m_CAT_Rect, _m_CAT_IDLE_Texture[_mSantaBellFrameCounter]);
            }
        }
        // Draws walk frames until the rat reaches the pinch position, then pinch frames there.
        if (mIsMrRatStartWalking)
        {
            if (mMrRatRect.x > mPin_MrRatRect.x)
            {
                GUI.DrawTexture(mMrRatRect, _m_RAT_WALK_Texture[_mMrRatWalkingFrameCounter]);
            }
            else
            {
                GUI.DrawTexture(mPin_MrRatRect, _m_RAT_PIN_Texture[_mMrRatPinchFrameCounter]);
            }
        }
        else if (mIs_CAT_Aunch && _mMrRatPinchFrameCounter == 0)
        {
            GUI.DrawTexture(mMrRatRect, _m_RAT_WALK_Texture[0]);
        }
        // From counter 2 the board shows the number's picture and its animation frame; before
        // that, the title.
        if (_mSoundCounter >= 2)
        {
            GUI.DrawTexture(_mShapesRect, _mShapesOnBoardFramesTexture[mAlphabetsOnBoard_ID]);
            GUI.DrawTexture(mNumberAnimationRect, mNumberAnimation[mAlphabetsOnBoard_ID, mNoAnimationCounter]);
        }
        else
        {
            GUI.DrawTexture(mTitleRect, _mSantaTitleTexture);
        }
    }
    #region HANDLE INPUT
    public void HandleInput()
    {
        if (!GameModel.mFrameAdShow)
        {
            if (!mIsButtonDisabled)
            {
                _mLeftButton.HandleInput();
                _mRightButton.HandleInput();
                if ((_mSoundCounter >= 2 && !audio.isPlaying) || (mIsMrRatStartWalking || mIs_CAT_Aunch || mIs_CAT_MrRat_Talk || mIsMeowSoundPlaying))
                {
                    _mRepeatButton.HandleInput();
                }
            }
            if (GameModel._isSoundEnabled)
            {
                mSound_OFF.HandleInput();
            }
            else
            {
                mSound_ON.HandleInput();
            }
            _mVideoButton.HandleInput();
            // Mouse and dance take no input during a cutscene, though DrawButtons still draws
            // them.
            if (!mIsButtonDisabled)
            {
                _mMouseButton.HandleInput();
                _mDanceButton.HandleInput();
            }
            _m_MORE_Button.HandleInput();

            // Slides the menu down by mButton_Speed per frame until the dance button reaches
            // m_BUTTONS_MAX_Y. The strip follows and stops at 40 scaled units.
            if (mIsButtonMovesDown)
            {
                if (_mDanceButton.Y < m_BUTTONS_MAX_Y)
                {
                    mSound_ON.Y += mButton_Speed;
                    mSound_OFF.Y += mButton_Speed;
                    _mVideoButton.Y += mButton_Speed;
                    _mMouseButton.Y += mButton_Speed;
                    _mDanceButton.Y += mButton_Speed;
                    if (mStripRect.y < Scale.SetY(40f))
                    {
                        mStripRect.y += mButton_Speed;
                    }
                    else
                    {
                        mStripRect.y = Scale.SetY(40f);
                    }

                }
                else if (_mDanceButton.Y > m_BUTTONS_MAX_Y)
                {
                    // Snaps an overshoot back so the dance button rests exactly on the limit. A
                    // button 357 units short gets within 2 units after 71 steps of 5, and the 72nd
                    // step lands 3 past. This branch then subtracts 3 from every menu button.
                    var diff = _mDanceButton.Y - m_BUTTONS_MAX_Y;
                    mSound_ON.Y -= diff;
                    mSound_OFF.Y -= diff;
                    _mVideoButton.Y -= diff;
                    _mMouseButton.Y -= diff;
                    _mDanceButton.Y -= diff;
                    if (mStripRect.y != -Scale.SetY(201))
                    {

                        mStripRect.y = Scale.SetY(40f);

                    }
                }
                else
                {
                    // More reappears only once the menu rests exactly on the limit.
                    if (mIsMoreButtonShow == false)
                    {
                        mIsMoreButtonShow = true;
                    }
                }
            }
            else
            {
                // Slides up until the sound button reaches m_BUTTONS_MIN_Y, with the same
                // overshoot snap. The equality test below relies on that snap.
                if (mSound_ON.Y > m_BUTTONS_MIN_Y)
                {
                    mSound_ON.Y -= mButton_Speed;
                    mSound_OFF.Y -= mButton_Speed;
                    _mVideoButton.Y -= mButton_Speed;
                    _mMouseButton.Y -= mButton_Speed;
                    _mDanceButton.Y -= mButton_Speed;
                    mStripRect.y -= mButton_Speed;
                }
                else if (mSound_ON.Y < m_BUTTONS_MIN_Y)
                {
                    var diff = m_BUTTONS_MIN_Y - mSound_ON.Y;
                    mSound_ON.Y += diff;
                    mSound_OFF.Y += diff;
                    _mVideoButton.Y += diff;
                    _mMouseButton.Y += diff;
                    _mDanceButton.Y += diff;
                }
                // With the buttons home, the strip keeps rising to -201 scaled units. More
                // reappears only when the strip sits exactly there.
                if (!mIsButtonMovesDown && mSound_ON.Y == m_BUTTONS_MIN_Y)
                {
                    if (mStripRect.y > -Scale.SetY(201f))
                    {
                        mStripRect.y -= mButton_Speed;
                    }
                    else if (mStripRect.y < -Scale.SetY(201f))
                    {
                        mStripRect.y = -Scale.SetY(201f);
                    }
                    else
                    {
                        mIsMoreButtonShow = true;
                    }
                }
            }
        }
    }
    #endregion

    #region IENUMERATORS

    /// <summary>
    /// Each of these coroutines waits its delay, advances one frame counter with wrap-around, then
    /// stops every copy of itself started by name. Update starts one copy per frame, so this
    /// cancels the copies still waiting and the counter moves roughly once per delay.
    /// </summary>
    IEnumerator UpdateCountingAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Ten columns per row: at 9 the increment reaches 10 and wraps to 0.
        if (++mNoAnimationCounter == mNumberAnimation.GetLength(1))
        {
            mNoAnimationCounter = 0;
        }
        StopCoroutine("UpdateCountingAnimation");

    }
    IEnumerator UpdateSantaAlphaFrame(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (++mSantaAlphaFrameCounter == _m_CAT_Talking_Texture.Length)
        {
            mSantaAlphaFrameCounter = 0;
        }
        StopCoroutine("UpdateSantaAlphaFrame");
    }
    IEnumerator UpdateBellSantaFrame(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (++_mSantaBellFrameCounter == _m_CAT_IDLE_Texture.Length)
        {
            _mSantaBellFrameCounter = 0;
        }
        StopCoroutine("UpdateBellSantaFrame");
    }
    IEnumerator UpadateMeowFrame(float delay)
    {
        yield return new WaitForSeconds(delay);
        // With sound off no clip end is seen, so one full pass of meow frames ends the cutscene
        // and re-enables the buttons.
        if (++_mMeowFrameCounter == _m_CAT_MEOW_Texture.Length)
        {
            if (!GameModel._isSoundEnabled)
            {
                mIsMeowSoundPlaying = false;
                mIsButtonDisabled = false;
            }
            _mMeowFrameCounter = 0;
        }
        StopCoroutine("UpadateMeowFrame");
    }
    IEnumerator UpdateMrRatFrame(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (++_mMrRatWalkingFrameCounter == _m_RAT_WALK_Texture.Length)
        {
            _mMrRatWalkingFrameCounter = 0;
        }
        StopCoroutine("UpdateMrRatFrame");
    }
    IEnumerator UpdateMrRat_Pin_Frame(float delay)
    {
        yield return new WaitForSeconds(delay);
        // A full pinch pass ends the walk and moves the rat 10 scaled units right, where it stands
        // during the pounce.
        if (++_mMrRatPinchFrameCounter == _m_RAT_PIN_Texture.Length)
        {
            mIsMrRatStartWalking = false;
            _mMrRatPinchFrameCounter = 0;
            mMrRatRect.x += Scale.SetX(10f);
        }
        // The pounce starts on the first pinch tick, not at its end, so pinch and pounce frames
        // run together. A random pounce clip plays if sound is on.
        if (!mIs_CAT_Aunch)
        {
            mIs_CAT_Aunch = true;
            if (GameModel._isSoundEnabled)
            {
                audio.clip = _Aunch_Sound[Random.Range(0, _Aunch_Sound.Length)];
                audio.Play();
            }
        }

        StopCoroutine("UpdateMrRat_Pin_Frame");
    }
    IEnumerator Update_CAT_AUNCH_Frame(float delay)
    {
        yield return new WaitForSeconds(delay);
        // Entering the talk state here matters only with sound off, when the pounce is also
        // cleared. With sound on, Update keeps the pounce until its clip ends.
        if (++_m_CAT_AunchFrameCounter == _m_CAT_AUNCH_Texture.Length)
        {
            _m_CAT_AunchFrameCounter = 0;
            mIs_CAT_MrRat_Talk = true;
            if (!GameModel._isSoundEnabled)
            {
                mIs_CAT_Aunch = false;
            }
        }
        StopCoroutine("Update_CAT_AUNCH_Frame");
    }
    IEnumerator Update_MrRAT_TALK_Frame(float delay)
    {
        yield return new WaitForSeconds(delay);
        // With sound off, one full pass of talk frames ends the talk and re-enables the buttons.
        if (++_m_CAT_Talk_MrRat_FrameCounter == _m_CAT_Talk_to_MrRAT_Texture.Length)
        {
            _m_CAT_Talk_MrRat_FrameCounter = 0;
            if (!GameModel._isSoundEnabled)
            {
                mIs_CAT_MrRat_Talk = false;
                mIsButtonDisabled = false;
            }
        }
        StopCoroutine("Update_MrRAT_TALK_Frame");
    }
    /// <summary>
    /// After the delay, moves an unfinished intro to the first number without playing a clip. The
    /// check keeps it from acting once the intro has ended.
    /// </summary>
    IEnumerator StartTeaching(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (_mSoundCounter <= 1)
        {
            mAlphabetsOnBoard_ID = 0;
            _mSoundCounter = 2;
        }
        StopCoroutine("StartTeaching");
    }
    #endregion
    /// <summary>
    /// After the frame finishes rendering, opens the Android share sheet with the subject and body
    /// as plain text. In the editor it only sets the flags.
    /// </summary>
    public IEnumerator ShareScreenshot()
    {
        mIsProcessing = true;
        yield return new WaitForEndOfFrame();
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Share Via");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
        mIsProcessing = false;
        mIsShowButton = true;
    }
}
