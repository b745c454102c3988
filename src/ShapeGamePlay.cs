/*
 * Runs a shape-teaching scene driven by _mSoundCounter. Update plays a welcome clip, then a
 * starter clip, then the first shape's clip; after that the left, right and repeat buttons step
 * through the shapes in _mShapesOnBoardFramesTexture, each with its matching sound and text. A
 * slide-down button drawer switches sound, opens a video page, and starts two scripted cat-and-rat
 * sequences (MOUSE and DANCE) that disable the navigation buttons until their audio or frame loop
 * ends. Update changes state and launches name-based coroutines that each step one animation
 * counter, and OnGUI draws whatever those counters and flags select. All gameplay logic in Update
 * and HandleInput is skipped while GameModel.mFrameAdShow is true.
 */
using UnityEngine;
using System.Collections;

public class ShapeGamePlay : MonoBehaviour
{
    /// <summary>
    /// Frame sets filled by LoadSantaFrames. Each array is indexed by its own frame counter, and a
    /// coroutine wraps that counter back to zero when it reaches Length. Start reads element 0 of
    /// several of them, so each folder must hold at least one texture.
    /// </summary>
    private Texture2D[] _m_CAT_StartingDialogueTexture;
    private Texture2D[] _m_CAT_Talking_Texture;
    private Texture2D[] _m_CAT_IDLE_Texture;
    private Texture2D[] _m_CAT_AUNCH_Texture;
    private Texture2D[] _m_CAT_MEOW_Texture;
    private Texture2D[] _m_CAT_Talk_to_MrRAT_Texture;
    private Texture2D[] _m_RAT_WALK_Texture;
    private Texture2D[] _m_RAT_PIN_Texture;

    private Rect _mRAT_Rect;
    private Texture2D _mSantaTitleTexture;
    private Rect _m_CAT_Rect;

    /// <summary>
    /// Ten shapes with 13 animation frames each. The first index is the shape id
    /// (mAlphabetsOnBoard_ID) and the second is _mShapeFrameCounter.
    /// </summary>
    private Texture2D[,] _mShapesOnBoardFramesTexture = new Texture2D[10, 13];
    private Rect _mShapesRect;
    private AudioPlayer _mAudioPlayer;
    private char[] _mAlpha = { 'a', 'b', 'c', 'd', 'e', 'f', 'g', 'h', 'i', 'j' };
    private int _mAlphaSoundIndex;

    [SerializeField]
    private AudioClip _Welcome_Sound;

    [SerializeField]
    private AudioClip _Starter_Sound;

    [SerializeField]
    private AudioClip[] _Alphabets_Sound;
    [SerializeField]
    private AudioClip[] _Aunch_Sound;
    [SerializeField]
    private AudioClip _MrRat_Sound;
    [SerializeField]
    private AudioClip _Meow_Sound;

    /// <summary>
    /// True while the DANCE meow sequence runs. Update clears it when the clip ends; with sound
    /// off, UpadateMeowFrame clears it after one pass of frames.
    /// </summary>
    private bool mIsMeowSoundPlaying = false;

    /// <summary>
    /// True while the rat walks in from mRat_X toward the pin position and plays its pin frames.
    /// UpdateMrRat_Pin_Frame clears it after the last pin frame.
    /// </summary>
    private bool mIsMrRatStartWalking = false;

    private int _mMeowFrameCounter;
    private int _m_CAT_AunchFrameCounter;
    private int _m_CAT_Talk_MrRat_FrameCounter;
    private int _mMrRatWalkingFrameCounter;
    private int _mMrRatPinchFrameCounter;

    private Rect mMrRatRect;
    private Rect mMrRat_FLIP_Rect;
    private Rect mPin_MrRatRect;
    private Rect m_CAT_AUNCH_RECT;

    /// <summary>
    /// Start and stop positions for the rat, scaled to the screen. Walking ends once mMrRatRect.x
    /// is no longer greater than the pin rect's x.
    /// </summary>
    private float mRat_X = Scale.SetX(800f);
    private float mRat_Y = Scale.SetY(355f);

    private float mPin_Rat_X = Scale.SetX(610f);
    private float mPin_Rat_Y = Scale.SetY(311f);

    /// <summary>
    /// The two phases that follow the pin: first aunch, then talk. Update and OnGUI test aunch
    /// before talk, so aunch wins while both flags are true.
    /// </summary>
    private bool mIs_CAT_Aunch = false;
    private bool mIs_CAT_MrRat_Talk = false;

    /// <summary>
    /// Ids passed back through ButtonPressedEvent and switched on in HandleButtonPressedEvent.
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

    private bool _mIsMoveAnimatedAlphabets;
    /// <summary>
    /// Main state. A value of 0 means the welcome clip is playing and 1 means the starter clip is
    /// playing. At 2 or more a shape is on the board; after SetAnimation the counter equals the
    /// shape index + 2, so a right press shows index counter-1. Example: shape 0 is shown with
    /// counter 2; a right press plays clip 1, shows shape 1 and leaves counter 3.
    /// </summary>
    private int _mSoundCounter;
    private int mSantaStartFrameCounter;
    private int mSantaAlphaFrameCounter;
    private int mAlphabetsOnBoard_ID;

    private float _mAnimatedRect_Width;
    private bool isBannerAdShow = true;
    private AddFullFrame _AddFrame;
    private int _mFullAddController;
    private int mAdShowIntervel;


    private Rect mTitleRect;

    private Texture[] mShape_text_Texture;
    private Rect mShape_Text_Rect;

    private float[] mShapeRect_X_Cords = { 125f, 130f, 131f, 130f, 121f, 126f, 123f, 133f, 125f, 125f };
    private float[] mShapeRect_Y_Cords = { 149f, 146f, 145f, 145f, 155f, 157f, 155f, 143f, 148f, 155f };



    private GuiButton _mLeftButton;
    private GuiButton _mRightButton;
    private GuiButton _mRepeatButton;

    private GuiButton mSound_ON;
    private GuiButton mSound_OFF;

    private GuiButton _mVideoButton;
    private GuiButton _mMouseButton;
    private GuiButton _mDanceButton;
    private GuiButton _m_MORE_Button;



    /// <summary>
    /// Drawer limits. Sliding down stops when the dance button reaches MAX_Y, and sliding up stops
    /// when the sound-on button reaches MIN_Y. Each HandleInput call moves all drawer buttons by
    /// mButton_Speed.
    /// </summary>
    private float m_BUTTONS_MAX_Y = Scale.SetY(299);
    private float m_BUTTONS_MIN_Y = -Scale.SetY(232);
    private float mButton_Speed = Scale.SetY(5);

    /// <summary>
    /// Target state of the drawer: true slides the buttons down into view and false slides them
    /// back up. Every drawer button press flips it.
    /// </summary>
    private bool mIsButtonMovesDown = false;

    private bool mIsProcessing;

    private Texture2D mButtonStrip;
    private Rect mStripRect;


    private bool mIsButtonDisabled = false;

    private bool mIsStartLoaded = false;
    private bool mIsShowButton = true;
    public bool _mIsRepeatButtonShow = true;
    private bool mIsMoreButtonShow = true;
    private bool isFirstTime = true;
    /// <summary>
    /// Set false by a right press at the end of the shape sequence. The next Update then opens the
    /// full-frame ad and sets it back to true.
    /// </summary>
    private bool mIsAndroidFullAdShow = true;

    /// <summary>
    /// Subject and body for the share intent in ShareScreenshot; body ends with
    /// InitializeAddHandler.mPackageName.
    /// </summary>
    private string subject = "Game for You";
    private string body = "Hi! Please download exciting game for all. https://play.google.com/store/apps/details?id=" + InitializeAddHandler.mPackageName;
    private int _mShapeFrameCounter;
    private int _mSantaBellFrameCounter;





    void Start()
    {
        mIsMeowSoundPlaying = false;
        mIsMrRatStartWalking = false;
        mShape_text_Texture = Resources.LoadAll<Texture2D>("GamePlay/ShapeClass/Text");
        mShape_Text_Rect = new Rect(Scale.SetX(63f), Scale.SetY(67f), Scale.SetX(mShape_text_Texture[0].width), Scale.SetY(mShape_text_Texture[0].height));
        GameModel._GameScene = GameModel.GameScene.GamePlay;

        _mSantaTitleTexture = Resources.Load<Texture2D>(@"GamePlay/ShapeClass/title");

        // Keeps the full-frame ad blocked until Update unblocks it at the end of the shape
        // sequence.
        AddFullFrame.mBlockAddFrame = true;

        // These loads must come before the rects below, which read texture sizes, and before
        // _mAudioPlayer.PlaySound.
        LoadingBgSound(); LoadSantaFrames();
        mMrRatRect = new Rect(mRat_X, mRat_Y, Scale.SetX(_m_RAT_WALK_Texture[0].width), Scale.SetY(_m_RAT_WALK_Texture[0].height));
        mMrRat_FLIP_Rect = new Rect(mRat_X, mRat_Y, -Scale.SetX(_m_RAT_WALK_Texture[0].width), Scale.SetY(_m_RAT_WALK_Texture[0].height));
        mPin_MrRatRect = new Rect(mPin_Rat_X, mPin_Rat_Y, Scale.SetX(_m_RAT_PIN_Texture[0].width), Scale.SetY(_m_RAT_PIN_Texture[0].height));
        LoadFruitsFrames();
        LoadButtons();
        _m_CAT_Rect = new Rect(Scale.SetX(370f), Scale.SetY(20f), Scale.SetX(_m_CAT_IDLE_Texture[0].width), Scale.SetY(_m_CAT_IDLE_Texture[0].height));
        m_CAT_AUNCH_RECT = new Rect(Scale.SetX(370f), -Scale.SetY(80), Scale.SetX(_m_CAT_AUNCH_Texture[0].width), Scale.SetY(_m_CAT_AUNCH_Texture[0].height));
        _mShapesRect = new Rect(Scale.SetX(58), Scale.SetY(45), Scale.SetX(_mShapesOnBoardFramesTexture[0, 0].width), Scale.SetY(_mShapesOnBoardFramesTexture[0, 0].height)); mTitleRect = new Rect(Scale.SetX(58), Scale.SetY(47), Scale.SetX(_mSantaTitleTexture.width), Scale.SetY(_mSantaTitleTexture.height));
        // The welcome clip is only queued here; it plays below only when sound is on. With sound
        // off, _mSoundCounter stays 0 and StartTeaching later skips the intro.
        this.audio.clip = _Welcome_Sound;
        _mIsRepeatButtonShow = false;
        _mIsMoveAnimatedAlphabets = false;
        _mSoundCounter = 0; 
        _mFullAddController = 0;
        isFirstTime = true;
        _AddFrame = GetComponent<AddFullFrame>();
        // Any exception from stopping ad fetching, including a null _AddFrame when no AddFullFrame
        // component exists, is swallowed so that Start still finishes.
        try
        {
            _AddFrame.StopFetchingAdd();
        }
        catch
        {
        }
        mAdShowIntervel = 6;

        if (GameModel._isSoundEnabled)
        {
            _mAudioPlayer.PlaySound();
            this.audio.Play();
        }
    }

    public void LoadButtons()
    {
        mIsButtonMovesDown = false;
        mIsMoreButtonShow = true;
        mButtonStrip = Resources.Load<Texture2D>(@"GamePlay/Buttons/Strip");
        mStripRect = new Rect(Scale.SetX(723), -Scale.SetY(201), Scale.SetX(mButtonStrip.width), Scale.SetY(mButtonStrip.height));
        // Bottom navigation buttons with an explicit size. The repeat button's x is replaced at
        // the end with a value centred on Screen.width.
        _mLeftButton = new GuiButton(@"GamePlay/Buttons/left", 20f, 400f, 70f, 70f, LEFT_BUTTON);
        _mRightButton = new GuiButton(@"GamePlay/Buttons/right", 710f, 400f, 70f, 70f, RIGHT_BUTTON);
        _mRepeatButton = new GuiButton(@"GamePlay/Buttons/repeat", 0f, 400f, 70f, 70f, REPEAT_BUTTON);

        _mLeftButton.ButtonPressedEvent += HandleButtonPressedEvent;
        _mRightButton.ButtonPressedEvent += HandleButtonPressedEvent;
        _mRepeatButton.ButtonPressedEvent += HandleButtonPressedEvent;

        // Sound-on and sound-off share one position, and only the one matching
        // GameModel._isSoundEnabled is drawn or polled, so they act as one toggle. The four drawer
        // buttons start above the screen at negative Y.
        mSound_ON = new GuiButton(@"GamePlay/Buttons/sound-on", 731f, -232, SOUND_ON_BUTTON, false);
        mSound_OFF = new GuiButton(@"GamePlay/Buttons/sound-off", 731f, -232, SOUND_OFF_BUTTON, false);
        _mVideoButton = new GuiButton(@"GamePlay/Buttons/video", 731f, -174, VIDEO_BUTTON, false);
        _mMouseButton = new GuiButton(@"GamePlay/Buttons/mouse", 731f, -116, MOUSE_BUTTON, false);
        _mDanceButton = new GuiButton(@"GamePlay/Buttons/dance", 731f, -58, DANCE_BUTTON, false);
        // The More button stays fixed; pressing it only toggles the drawer.
        _m_MORE_Button = new GuiButton(@"GamePlay/Buttons/more", 726f, 83, MORE_BUTTON, false);

        mSound_ON.ButtonPressedEvent += HandleButtonPressedEvent;
        mSound_OFF.ButtonPressedEvent += HandleButtonPressedEvent;
        _mVideoButton.ButtonPressedEvent += HandleButtonPressedEvent;
        _mMouseButton.ButtonPressedEvent += HandleButtonPressedEvent;
        _mDanceButton.ButtonPressedEvent += HandleButtonPressedEvent;
        _m_MORE_Button.ButtonPressedEvent += HandleButtonPressedEvent;
        _mRepeatButton.X = (Screen.width - _mRepeatButton.Width) / 2;
    }

    private void HandleButtonPressedEvent(int id)
    {
        switch (id)
        {
            case RIGHT_BUTTON:
                // After the last shape (counter Length+1), the first right press only requests the
                // ad through mIsAndroidFullAdShow and returns without changing shape. Clearing
                // isFirstTime lets the next press fall through to the wrap-around branch.
                if (_mSoundCounter == _Alphabets_Sound.Length + 1 && isFirstTime) // To Shaw Ad When Sequence Completed
                {
                    mIsAndroidFullAdShow = false;
                    isFirstTime = false; 
                    return;
                }
                // A counter of 0 or 1 means the intro clips are still pending, so a right press
                // skips them and jumps straight to shape 0.
                if (_mSoundCounter == 0 || _mSoundCounter == 1)
                {
                    this.audio.clip = _Alphabets_Sound[0];
                    this.audio.Play();
                    mAlphabetsOnBoard_ID = 0;
                    SetShapeRectPosition(mAlphabetsOnBoard_ID);
                    _mSoundCounter = 2;
                }
                else if (_mSoundCounter <= _Alphabets_Sound.Length)
                {
                    SetAnimation();
                }
                else
                {
                    // Wrap-around: a counter of 1 makes SetAnimation show shape 0 and leaves the
                    // counter at 2.
                    _mSoundCounter = 1;
                    SetAnimation();
                }
                break;
            case LEFT_BUTTON:
                // Subtracting 2 gives the previous shape index + 1, which SetAnimation uses.
                // Example: shape 2 with counter 4 becomes 2, and SetAnimation shows shape 1 and
                // leaves counter 3. From shape 0 (counter 2) the else branch wraps to the last
                // shape.
                if (_mSoundCounter > 2)
                {
                    _mSoundCounter = _mSoundCounter - 2;
                    SetAnimation();
                }
                else
                {
                    _mSoundCounter = _Alphabets_Sound.Length;
                    SetAnimation();
                }
                break;
            case REPEAT_BUTTON:
                // Stepping back by one makes SetAnimation replay the shape just shown. Example:
                // counter 3 (shape 1) becomes 2, shape 1 plays again, and the counter returns to
                // 3.
                _mSoundCounter--;
                SetAnimation();
                break;
            case SOUND_ON_BUTTON:
                // Every drawer button toggles the drawer and hides More while it slides.
                // HandleInput shows More again once the drawer comes to rest.
                mIsButtonMovesDown = !mIsButtonMovesDown;
                mIsMoreButtonShow = false;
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
				string url = "http://videos.example/top_videos.php?platform=wp&gamecode="+InitializeAddHandler.mBlockPageName;
				url = "http://videos.example/top_videos.php?platform=android&gamecode="+InitializeAddHandler.mBlockPageName;
				Application.OpenURL(url);
                break;
            // Disables the navigation, mouse and dance inputs and cancels any meow. It raises the
            // counter to at least 2 so shape-mode animation runs, then restarts the rat from
            // mRat_X.
            case MOUSE_BUTTON:
                mIsButtonMovesDown = !mIsButtonMovesDown;
                mIsMoreButtonShow = false;
                mIsButtonDisabled = true;
                mIsMeowSoundPlaying = false;

                if (_mSoundCounter < 2)
                {
                    _mSoundCounter = 2;
                }
                mIsMrRatStartWalking = true;
                mMrRatRect.x = mRat_X;
                break;
            case DANCE_BUTTON:
                // Cancels every phase of the rat sequence before starting the meow. The buttons
                // are enabled again when the meow ends.
                mIsButtonMovesDown = !mIsButtonMovesDown;
                mIsMoreButtonShow = false;
                mIsButtonDisabled = true;
                mIs_CAT_Aunch = false;
                mIs_CAT_MrRat_Talk = false;
                mIsMrRatStartWalking = false;

                if (_mSoundCounter < 2)
                {
                    _mSoundCounter = 2;
                }

                if (GameModel._isSoundEnabled)
                {
                    this.audio.clip = _Meow_Sound;
                    this.audio.Play();
                }

                mIsMeowSoundPlaying = true;
                break;
            case MORE_BUTTON:
                mIsButtonMovesDown = !mIsButtonMovesDown;
                mIsMoreButtonShow = false;
                break;

        }
    }

    /// <summary>
    /// Expects _mSoundCounter between 1 and _Alphabets_Sound.Length, otherwise the clip index is
    /// out of range. It plays clip counter-1, shows shape counter-1 and leaves the counter at
    /// index+2. Reaching Length+1 sets isFirstTime again, so the ad request can repeat at the end
    /// of each loop.
    /// </summary>
    public void SetAnimation()
    {
        this.audio.clip = _Alphabets_Sound[_mSoundCounter - 1];
        if (GameModel._isSoundEnabled)
        {
            this.audio.Play();
        }

        mAlphabetsOnBoard_ID = _mSoundCounter - 1;
        SetShapeRectPosition(mAlphabetsOnBoard_ID);
        _mSoundCounter++;
        if (_mSoundCounter == _Alphabets_Sound.Length + 1)
            isFirstTime = true;

        // Each shape starts its animation from the first frame.
        _mShapeFrameCounter = 0;
    }

    public void DrawButtons()
    {
        // Mirrors the visibility rules in HandleInput, except that mouse and dance are drawn even
        // while disabled; HandleInput ignores them then.
        if (!mIsButtonDisabled)
        {
            _mLeftButton.OnGui();
            _mRightButton.OnGui();
            // Repeat appears once a shape's clip has finished, or while any cat or rat sequence is
            // active.
            if ((_mSoundCounter >= 2 && !this.audio.isPlaying) || (mIsMrRatStartWalking || mIs_CAT_Aunch || mIs_CAT_MrRat_Talk || mIsMeowSoundPlaying))
            {
                _mRepeatButton.OnGui();
            }
        }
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
        _m_CAT_Talking_Texture = Resources.LoadAll<Texture2D>(@"GamePlay/CatFrames/CAT_TALKING_FRAME");
        _m_CAT_IDLE_Texture = Resources.LoadAll<Texture2D>(@"GamePlay/CatFrames/CAT_IDLE");
        _m_CAT_AUNCH_Texture = Resources.LoadAll<Texture2D>(@"GamePlay/CatFrames/CAT_AUNCH");
        _m_CAT_MEOW_Texture = Resources.LoadAll<Texture2D>(@"GamePlay/CatFrames/CAT_MEOW");
        _m_CAT_Talk_to_MrRAT_Texture = Resources.LoadAll<Texture2D>(@"GamePlay/CatFrames/CAT_MR_RAT");
        _m_RAT_WALK_Texture = Resources.LoadAll<Texture2D>(@"GamePlay/CatFrames/RAT_WALK");
        _m_RAT_PIN_Texture = Resources.LoadAll<Texture2D>(@"GamePlay/CatFrames/RAT_PIN");
    }

    public void LoadFruitsFrames()
    {
        // Loads each texture from "Shapes/<shape+1>/<frame+1>". Example: shape index 0, frame
        // index 12 gives "Shapes/1/13".
        for (int i = 0; i < _mShapesOnBoardFramesTexture.GetLength(0); i++)
        {
            for (int j = 0; j < _mShapesOnBoardFramesTexture.GetLength(1); j++)
            {
                //NOTE : Load shapes according to alphabets
                _mShapesOnBoardFramesTexture[i, j] = Resources.Load<Texture2D>(@"GamePlay/ShapeClass/Shapes/" + (i + 1) + "/" + (j + 1));
            }
        }

    }

    public void LoadingBgSound()
    {
        // Needs an object tagged "BgSound" that carries an AudioPlayer. FindGameObjectWithTag
        // returns null when none exists, and GetComponent then throws.
        GameObject _mBgSound = GameObject.FindGameObjectWithTag("BgSound");
        _mAudioPlayer = _mBgSound.GetComponent<AudioPlayer>();

    }

    void Update()
    {
        if (!GameModel.mFrameAdShow)
        {
            if (!isBannerAdShow)
                isBannerAdShow = true;
            // Turns a pending ad request into an active ad by setting mFrameAdShow, so this whole
            // block is skipped from the next frame on.
            if (!mIsAndroidFullAdShow)
            {
                mIsAndroidFullAdShow = true;
                AddFullFrame.mBlockAddFrame = false;
                GameModel.mFrameAdShow = true;
                _AddFrame.StartFetchingAdd();
                isBannerAdShow = false;
            }
            // With sound off, both background and scene audio are stopped every frame, so a clip
            // started by a button press is cut on the next frame.
            if (!GameModel._isSoundEnabled)
            {
                _mAudioPlayer.StopSound();
                this.audio.Stop();
            }

            if (!_mAudioPlayer.IsAudioPlaying && GameModel._isSoundEnabled)
            {
                _mAudioPlayer.PlaySound();
            }
            //NOTE : If sound off then start with the first shape after a delay
            if (!GameModel._isSoundEnabled && _mSoundCounter <= 1)
            {
                // Started every frame while this holds. The first copy to finish moves to shape 0,
                // and its stop-by-name cancels the rest.
                StartCoroutine("StartTeaching", 2f);
            }


            HandleInput();


            //NOTE : Checking Audio if finish then increase counter
            if (!this.audio.isPlaying && GameModel._isSoundEnabled)
            {
                // Intro chain: at 0 the welcome clip has ended, so the starter plays; at 1 the
                // starter has ended, so shape 0 starts. Only buttons move higher counters.
                switch (_mSoundCounter)
                {
                    //NOTE :1st time
                    case 0:
                        this.audio.clip = _Starter_Sound;
                        _mSoundCounter++;
                        this.audio.Play();
                        break;

                    //NOTE : 2nd time
                    case 1:
                        this.audio.clip = _Alphabets_Sound[_mSoundCounter - 1];
                        mAlphabetsOnBoard_ID = _mSoundCounter - 1;
                        SetShapeRectPosition(mAlphabetsOnBoard_ID);
                        _mSoundCounter++;
                        _mIsMoveAnimatedAlphabets = true;
                        if (GameModel._isSoundEnabled)
                        {
                            this.audio.Play();
                        }
                        break;
                }
            }

            // With sound on the meow ends when its clip stops; otherwise its frames keep stepping.
            if (mIsMeowSoundPlaying)
            {
                if (GameModel._isSoundEnabled && !this.audio.isPlaying)
                {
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
                // The rat moves left by Scale.SetY(5) per frame until it reaches the pin x, then
                // pin frames play. The pin coroutine starts the aunch phase.
                if (mMrRatRect.x > mPin_MrRatRect.x)
                {
                    mMrRatRect.x -= Scale.SetY(5);
                    StartCoroutine("UpdateMrRatFrame", 0.04f);
                }
                else
                {
                    StartCoroutine("UpdateMrRat_Pin_Frame", 0.04f);
                }
            }

            if (mIs_CAT_Aunch)
            {
                // With sound on, the end of the aunch clip hands over to the talk phase and plays
                // the rat clip.
                if (GameModel._isSoundEnabled && !this.audio.isPlaying)
                {
                    mIs_CAT_Aunch = false;
                    _m_CAT_AunchFrameCounter = 0;
                    mIs_CAT_MrRat_Talk = true;
                    this.audio.clip = _MrRat_Sound;
                    this.audio.Play();
                }
                else
                {
                    StartCoroutine("Update_CAT_AUNCH_Frame", 0.04f);
                }
            }
            else if (mIs_CAT_MrRat_Talk)
            {
                if (GameModel._isSoundEnabled && !this.audio.isPlaying)
                {
                    mIs_CAT_MrRat_Talk = false;
                    mIsButtonDisabled = false;
                    _m_CAT_Talk_MrRat_FrameCounter = 0;
                }
                else
                {
                    StartCoroutine("Update_MrRAT_TALK_Frame", 0.04f);
                }
                // From halfway through the talk frames (integer division: 7 frames gives 3), the
                // flipped rat rect moves right until it passes Screen.width, and then the walking
                // frame resets.
                if (_m_CAT_Talk_MrRat_FrameCounter >= _m_CAT_Talk_to_MrRAT_Texture.Length / 2)
                {

                    if (mMrRat_FLIP_Rect.x < Screen.width)
                    {
                        mMrRat_FLIP_Rect.x += Scale.SetY(5);
                        StartCoroutine("UpdateMrRatFrame", 0.04f);
                    }
                    else
                    {
                        _mMrRatWalkingFrameCounter = 0;
                    }
                }
            }


            // Shape frames only animate once a shape is on the board.
            if (_mSoundCounter >= 2)
            {
                StartCoroutine("UpdateShapeFrames", 0.04f);
            }


            //NOTE : Animate Santa Mouth
            if (_mSoundCounter < 2 && this.audio.isPlaying)
            {
                StartCoroutine("UpdateBellSantaFrame", 0.04f);
            }
            else if (_mSoundCounter >= 2 && this.audio.isPlaying)
            {
                StartCoroutine("UpdateSantaAlphaFrame", 0.04f);
            }
            else
            {
                StartCoroutine("UpdateBellSantaFrame", 0.04f);
            }

            //For Mobile   
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
                Application.LoadLevel("ClassChooser");
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
            }
        }

        if (GameModel.mFrameAdShow)
        {
            // While the full-frame ad is active, Escape only stops ad fetching.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                _AddFrame.StopFetchingAdd();
            }
        }
    }

    void OnGUI()
    {
        
        // Buttons are drawn first, so the cat, rat and shape textures drawn later appear on top of
        // them.
        DrawButtons();

        // Cat priority: aunch, then talk with the rat, then meow, then idle before any shape, then
        // talking while a clip plays, else idle. Each branch indexes with the counter that its
        // matching coroutine advances.
        if (mIs_CAT_Aunch)
        {
            GUI.DrawTexture(m_CAT_AUNCH_RECT, _m_CAT_AUNCH_Texture[_m_CAT_AunchFrameCounter]);
        }
        else
            if (mIs_CAT_MrRat_Talk)
            {
                GUI.DrawTexture(mMrRatRect, _m_RAT_WALK_Texture[0]);
                GUI.DrawTexture(_m_CAT_Rect, _m_CAT_Talk_to_MrRAT_Texture[_m_CAT_Talk_MrRat_FrameCounter]);

            }
            else
                if (mIsMeowSoundPlaying)
                {
                    GUI.DrawTexture(_m_CAT_Rect, _m_CAT_MEOW_Texture[_mMeowFrameCounter]);
                }
                else
                    if (_mSoundCounter < 2)
                    {
                        GUI.DrawTexture(_m_CAT_Rect, _m_CAT_IDLE_Texture[_mSantaBellFrameCounter]);
                    }
                    else
                        if (_mSoundCounter >= 2 && this.audio.isPlaying)
                        {
                            GUI.DrawTexture(_m_CAT_Rect, _m_CAT_Talking_Texture[mSantaAlphaFrameCounter]);
                        }
                        else
                        {
                            GUI.DrawTexture(_m_CAT_Rect, _m_CAT_IDLE_Texture[_mSantaBellFrameCounter]);
                        }
		
        // Walking frames are drawn until the rat reaches the pin x, then pin frames at the pin
        // rect. During aunch with the pin counter at 0, a still rat frame is drawn.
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
        else if ((mIs_CAT_Aunch) && _mMrRatPinchFrameCounter == 0)
        {
            GUI.DrawTexture(mMrRatRect, _m_RAT_WALK_Texture[0]);
        }


        // The shape frame and its text both use mAlphabetsOnBoard_ID. Before the counter reaches 2
        // the title is shown instead.
        if (_mSoundCounter >= 2)
        {
            GUI.DrawTexture(_mShapesRect, _mShapesOnBoardFramesTexture[mAlphabetsOnBoard_ID, _mShapeFrameCounter]);
            GUI.DrawTexture(mShape_Text_Rect, mShape_text_Texture[mAlphabetsOnBoard_ID]);
        }
        else
        {
            GUI.DrawTexture(mTitleRect, _mSantaTitleTexture);
        }

    }

    public void HandleInput()
    {
        // Nothing here runs while the full-frame ad is active, so the drawer freezes mid-slide.
        if (!GameModel.mFrameAdShow)
        {
            if (!mIsButtonDisabled)
            {
                _mLeftButton.HandleInput();
                _mRightButton.HandleInput();
                if ((_mSoundCounter >= 2 && !this.audio.isPlaying) || (mIsMrRatStartWalking || mIs_CAT_Aunch || mIs_CAT_MrRat_Talk || mIsMeowSoundPlaying))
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

            if (!mIsButtonDisabled)
            {
                _mMouseButton.HandleInput();
                _mDanceButton.HandleInput();
            }


            _m_MORE_Button.HandleInput();

            if (mIsButtonMovesDown)
            {
                // Sliding down moves all five drawer buttons by mButton_Speed until the dance
                // button reaches MAX_Y. Any overshoot is removed by shifting all of them by the
                // difference, which keeps their spacing. Example in unscaled units: dance at 297
                // with speed 5 goes to 302, and the next frame pulls everything back by 3 to 299.
                // The strip stops at Scale.SetY(40).
                if (_mDanceButton.Y < m_BUTTONS_MAX_Y)
                {
                    mSound_ON.Y += mButton_Speed;
                    mSound_OFF.Y += mButton_Speed;
                    _mVideoButton.Y += mButton_Speed;
                    _mMouseButton.Y += mButton_Speed;
                    _mDanceButton.Y += mButton_Speed;
                    if (mStripRect.y < Scale.SetY(40))
                    {
                        mStripRect.y += mButton_Speed;
                    }
                    else
                    {
                        mStripRect.y = Scale.SetY(40);
                    }
                }
                else
                    if (_mDanceButton.Y > m_BUTTONS_MAX_Y)
                    {
                        float difference = _mDanceButton.Y - m_BUTTONS_MAX_Y;
                        mSound_ON.Y -= difference;
                        mSound_OFF.Y -= difference;
                        _mVideoButton.Y -= difference;
                        _mMouseButton.Y -= difference;
                        _mDanceButton.Y -= difference;
                        if (mStripRect.y != -Scale.SetY(201))
                        {
                            mStripRect.y = Scale.SetY(40);
                        }
                    }
                    else
                        if (!mIsMoreButtonShow)
                        {
                            mIsMoreButtonShow = true;
                        }
            }
            else
            {
                // Sliding up mirrors the downward path, using the sound-on button against MIN_Y.
                // The strip moves with the buttons.
                if (mSound_ON.Y > m_BUTTONS_MIN_Y)
                {
                    mSound_ON.Y -= mButton_Speed;
                    mSound_OFF.Y -= mButton_Speed;
                    _mVideoButton.Y -= mButton_Speed;
                    _mMouseButton.Y -= mButton_Speed;
                    _mDanceButton.Y -= mButton_Speed;
                    mStripRect.y -= mButton_Speed;
                }
                else
                    if (mSound_ON.Y < m_BUTTONS_MIN_Y)
                    {
                        float difference = m_BUTTONS_MIN_Y - mSound_ON.Y;
                        mSound_ON.Y += difference;
                        mSound_OFF.Y += difference;
                        _mVideoButton.Y += difference;
                        _mMouseButton.Y += difference;
                        _mDanceButton.Y += difference;
                    }

                if (!mIsButtonMovesDown)
                {
                    // After the buttons settle, the strip keeps rising until -Scale.SetY(201),
                    // snapping any overshoot. More reappears only once the strip sits exactly
                    // there.
                    if (mSound_ON.Y == m_BUTTONS_MIN_Y)
                    {
                        if (mStripRect.y > -Scale.SetY(201))
                        {
                            mStripRect.y -= mButton_Speed;
                        }
                        else
                            if (mStripRect.y < -Scale.SetY(201))
                            {
                                mStripRect.y = -Scale.SetY(201);
                            }
                            else
                            {
                                mIsMoreButtonShow = true;
                            }
                    }
                }
            }
        }

    }

    /// <summary>
    /// Update starts this by name every frame. After the delay it steps the counter once, wrapping
    /// at 13 frames. StopCoroutine by name then cancels the other pending copies, so the counter
    /// moves about once per delay rather than once per frame.
    /// </summary>
    IEnumerator UpdateShapeFrames(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (++_mShapeFrameCounter == _mShapesOnBoardFramesTexture.GetLength(1))
        {
            _mShapeFrameCounter = 0;
        }

        StopCoroutine("UpdateShapeFrames");
    }
    /// <summary>
    /// Same stepping pattern for the talking frames, wrapping at _m_CAT_Talking_Texture.Length.
    /// </summary>
    IEnumerator UpdateSantaAlphaFrame(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (++mSantaAlphaFrameCounter == _m_CAT_Talking_Texture.Length)
        {
            mSantaAlphaFrameCounter = 0;
        }

        StopCoroutine("UpdateSantaAlphaFrame");
    }

    /// <summary>
    /// Same stepping pattern for the idle frames, used both before a shape is shown and between
    /// clips.
    /// </summary>
    IEnumerator UpdateBellSantaFrame(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (++_mSantaBellFrameCounter == _m_CAT_IDLE_Texture.Length)
        {
            _mSantaBellFrameCounter = 0;
        }

        StopCoroutine("UpdateBellSantaFrame");
    }

    /// <summary>
    /// With sound off, one full pass of meow frames ends the sequence and enables the buttons
    /// again. With sound on, Update ends it when the clip stops.
    /// </summary>
    IEnumerator UpadateMeowFrame(float delay)
    {
        yield return new WaitForSeconds(delay);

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

    /// <summary>
    /// Shared by the inward walk and the outward flipped walk, so both use the same counter.
    /// </summary>
    IEnumerator UpdateMrRatFrame(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (++_mMrRatWalkingFrameCounter == _m_RAT_WALK_Texture.Length)
        {
            _mMrRatWalkingFrameCounter = 0;

        }

        StopCoroutine("UpdateMrRatFrame");
    }

    /// <summary>
    /// Steps the pin frames. After the last one, walking stops and the rat rect moves right by
    /// Scale.SetX(10). The first run also starts the aunch phase with a random aunch clip;
    /// Random.Range with int bounds excludes the maximum, so any element can be picked.
    /// </summary>
    IEnumerator UpdateMrRat_Pin_Frame(float delay)
    {
        yield return new WaitForSeconds(delay);

        if (++_mMrRatPinchFrameCounter == _m_RAT_PIN_Texture.Length)
        {
            mIsMrRatStartWalking = false;
            _mMrRatPinchFrameCounter = 0;
            mMrRatRect.x += Scale.SetX(10);
        }

        if (!mIs_CAT_Aunch)
        {
            mIs_CAT_Aunch = true;

            if (GameModel._isSoundEnabled)
            {
                this.audio.clip = _Aunch_Sound[Random.Range(0, _Aunch_Sound.Length)];
                this.audio.Play();
            }

        }

        StopCoroutine("UpdateMrRat_Pin_Frame");
    }

    /// <summary>
    /// Each full aunch loop sets the talk flag. With sound off it also ends aunch, so talk takes
    /// over after one loop; with sound on, aunch keeps priority until its clip ends.
    /// </summary>
    IEnumerator Update_CAT_AUNCH_Frame(float delay)
    {
        yield return new WaitForSeconds(delay);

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

    /// <summary>
    /// With sound off, one full talk loop ends the sequence and enables the buttons again.
    /// </summary>
    IEnumerator Update_MrRAT_TALK_Frame(float delay)
    {
        yield return new WaitForSeconds(delay);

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


    IEnumerator StartTeaching(float delay)
    {
        yield return new WaitForSeconds(delay);
        // The counter is checked again because a button press during the wait may already have
        // moved past the intro.
        if (_mSoundCounter <= 1)
        {


            mAlphabetsOnBoard_ID = 0;
            SetShapeRectPosition(mAlphabetsOnBoard_ID);
            _mSoundCounter = 2;

        }
        StopCoroutine("StartTeaching");
    }


    private void SetShapeRectPosition(int id)
    {
    }

    /// <summary>
    /// Waits for the end of the frame. Outside the editor it then builds an Android ACTION_SEND
    /// intent of type text/plain with title, subject and body, and starts it from Unity's current
    /// activity. mIsProcessing is true while this runs.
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
