/*
 * Runs a letter-teaching scene. A cat character speaks one audio clip per letter while a board
 * shows the matching fruit frame, and left, right and repeat buttons step through the clips. Start
 * loads textures and buttons and plays a welcome clip. Update then drives a small state machine
 * keyed on _mSoundCounter, starts named coroutines that advance animation frame counters, and
 * slides a drop-down panel of sound, video, mouse, dance and more buttons. OnGUI reads the same
 * counters and flags to choose what to draw, and while GameModel.mFrameAdShow is set, Update skips
 * all gameplay, so a full-frame ad pauses the scene.
 */
using UnityEngine;
using System.Collections;

public class FruitGamePlay : MonoBehaviour 
{
	/// <summary>
	/// Ids that each GuiButton passes to HandleButtonPressedEvent; they only need to be distinct.
	/// </summary>
	public const int LEFT_BUTTON 	 = 1;
	public const int RIGHT_BUTTON 	 = 2;
	public const int REPEAT_BUTTON 	 = 3;
	public const int SOUND_ON_BUTTON = 4;
	public const int SOUND_OFF_BUTTON= 5;
	public const int VIDEO_BUTTON =6;
	public const int MOUSE_BUTTON =7;
	public const int DANCE_BUTTON =8;
	public const int MORE_BUTTON =9;

	private Texture2D[] _m_CAT_StartingDialogueTexture;
	private Texture2D[] _m_CAT_Talking_Texture;
	private Texture2D[] _m_CAT_IDLE_Texture;
	private Texture2D[] _m_CAT_AUNCH_Texture;
	private Texture2D[] _m_CAT_MEOW_Texture;
	private Texture2D[] _m_CAT_Talk_to_MrRAT_Texture;

	private Texture2D[] _m_RAT_WALK_Texture;
	private Texture2D[] _m_RAT_PIN_Texture;

	private Rect        _mRAT_Rect;

	private Texture2D   _mSantaTitleTexture;
	private Rect		_m_CAT_Rect;
	private Rect		_mFruitsRect;
	private AudioPlayer _mAudioPlayer;

	private int 	_mAlphaSoundIndex;

	[SerializeField]
	private AudioClip _Welcome_Sound;
	[SerializeField]
	private AudioClip _Starter_Sound;
	[SerializeField]
	private AudioClip [] _Alphabets_Sound;
	[SerializeField]
	private AudioClip [] _Aunch_Sound;
	[SerializeField]
	private AudioClip _MrRat_Sound;
	[SerializeField]
	private AudioClip _Meow_Sound;
	
	
	private bool       mIsMeowSoundPlaying 		 = false;
	private bool 	   mIsMrRatStartWalking 	 = false;
	
	/// <summary>
	/// One board frame per letter, loaded by LoadFruitsFrames from the names in _mAlpha. Both
	/// arrays hold 13 entries, and mAlphabetsOnBoard_ID indexes this array and _Alphabets_Sound
	/// alike.
	/// </summary>
	private Texture2D[] _mFruitsOnBoardFramesTexture = new Texture2D[13];
	private char[]      _mAlpha 					 = {'a','b','c','d','e','f','g','h','i','j','k','l','m'};
	
	private int        _mMeowFrameCounter 		=0;
	private int	       _m_CAT_AunchFrameCounter =0;
	private int 	   _m_CAT_Talk_MrRat_FrameCounter  =0;
	private int        _mMrRatWalkingFrameCounter=0;
	private int        _mMrRatPinchFrameCounter =0;
	
	private Rect       mMrRatRect;
	private Rect 	   mMrRat_FLIP_Rect;
	private Rect       mPin_MrRatRect;
	private Rect       m_CAT_AUNCH_RECT;
	

	/// <summary>
	/// Rat start position on the right, and the spot where it stops to pinch. The walk in Update
	/// ends once mMrRatRect.x is no longer greater than the pin rect's x.
	/// </summary>
	private float      mRat_X     = Scale.SetX(800);
	private float      mRat_Y     = Scale.SetY(355);
	private float      mPin_Rat_X = Scale.SetX(610);
	private float      mPin_Rat_Y = Scale.SetY(311);
	private bool 	 	isBannerAdShow = true;
	private bool mIs_CAT_Aunch 		   = false;
	private bool mIs_CAT_MrRat_Talk        = false;

	private bool 		_mIsMoveAnimatedAlphabets = false;
	private	bool		mIsMoreButtonShow 		= true;

	/// <summary>
	/// Limits for the drop-down panel. It slides by mButton_Speed per frame until the dance
	/// button's Y reaches the max or the sound button's Y reaches the min, and any overshoot is
	/// snapped back.
	/// </summary>
	private	float		m_BUTTONS_MAX_Y			= Scale.SetY(299);
	private float		m_BUTTONS_MIN_Y			= -Scale.SetY(232);
	private float		mButton_Speed			= Scale.SetY(5);
	private bool		mIsShowButton			= true;
	public  bool		_mIsRepeatButtonShow		= true;
	private bool		isFirstTime					= true;


	/// <summary>
	/// Lesson progress: 0 while the welcome clip plays, 1 while the starter clip plays, and from 2
	/// on one more than the letter index on the board (after SetAnimation shows letter n it holds
	/// n+2). A value of Length+1 means the last letter has been shown.
	/// </summary>
	private int        _mSoundCounter=0;
	
	private int        mSantaStartFrameCounter=0;
	private int        mSantaAlphaFrameCounter=0;
	private int        mAlphabetsOnBoard_ID   =0;
	
	private float      _mAnimatedRect_Width   =0;
	private AddFullFrame _AddFrame;
	private int _mFullAddController = 0;
	private int mAdShowIntervel= 6;
	/// <summary>
	/// Set to false to ask Update for one full-frame ad; Update sets it back to true when it starts
	/// fetching.
	/// </summary>
	private bool mIsAndroidFullAdShow = true;

	private Rect       mTitleRect;
	private GuiButton  _mLeftButton;
	private GuiButton  _mRightButton;
	private GuiButton  _mRepeatButton;
	private GuiButton  mSound_ON;
	private GuiButton  mSound_OFF;
	private GuiButton  _mVideoButton;
	private GuiButton  _mMouseButton;
	private GuiButton  _mDanceButton;
	private GuiButton  _m_MORE_Button;
	private bool       mIsButtonMovesDown;
	private bool       mIsProcessing;
	private Texture2D  mButtonStrip;
	private Rect       mStripRect;
	private bool       mIsButtonDisabled;
	private bool       mIsStartLoaded;
	private int        _mMonkeyFrameCounter;
	private bool       _mIsMoveAlphabet;
	private int        _mSantaBellFrameCounter;

	private string subject = "Game for You";
	private string body = "Hi! Please download exciting game for all. https://play.google.com/store/apps/details?id=" + InitializeAddHandler.mPackageName;

	/// <summary>
	/// Order matters: the frame loaders run before the rects are sized from their first textures,
	/// and LoadingBgSound runs before _mAudioPlayer is used at the end.
	/// </summary>
	void Start()
	{
		mIsMeowSoundPlaying  = false;
		mIsMrRatStartWalking = false;
		mIsButtonMovesDown	 = false;
		mIsMoreButtonShow	 = true;

		GameModel._GameScene =GameModel.GameScene.GamePlay;
		
		_mSantaTitleTexture = Resources.Load<Texture2D>("GamePlay/FruitClass/title");
		// Keeps the full-frame ad blocked until Update asks for one.
		AddFullFrame.mBlockAddFrame = true;
		LoadingBgSound();
		
		LoadSantaFrames();

		mMrRatRect      =new Rect(mRat_X,mRat_Y,Scale.SetX(_m_RAT_WALK_Texture[0].width),Scale.SetY(_m_RAT_WALK_Texture[0].height));
		mMrRat_FLIP_Rect=new Rect(mRat_X,mRat_Y,-Scale.SetX(_m_RAT_WALK_Texture[0].width),Scale.SetY(_m_RAT_WALK_Texture[0].height));
		mPin_MrRatRect  =new Rect(mPin_Rat_X,mPin_Rat_Y,Scale.SetX(_m_RAT_PIN_Texture[0].width),Scale.SetY(_m_RAT_PIN_Texture[0].height));
		
		LoadFruitsFrames();
		LoadButtons();		
		
		
		_m_CAT_Rect     		 = new Rect(Scale.SetX(370),
		                                 Scale.SetY(20),
		                                 Scale.SetX(_m_CAT_IDLE_Texture[0].width),
		                                 Scale.SetY(_m_CAT_IDLE_Texture[0].height));
		
		m_CAT_AUNCH_RECT   		 = new Rect(Scale.SetX(370),
		                                 -Scale.SetY(80),
		                                 Scale.SetX(_m_CAT_AUNCH_Texture[0].width),
		                                 Scale.SetY(_m_CAT_AUNCH_Texture[0].height));
		
		_mFruitsRect    		 = new Rect(Scale.SetX(54),
		                                 Scale.SetY(45),
		                                 Scale.SetX(_mFruitsOnBoardFramesTexture[0].width),
		                                 Scale.SetY(_mFruitsOnBoardFramesTexture[0].height));

		mTitleRect     		 = new Rect(Scale.SetX(58),
		                                 Scale.SetY(47),
		                                 Scale.SetX(_mSantaTitleTexture.width),
		                                 Scale.SetY(_mSantaTitleTexture.height));
		
		audio.clip               =_Welcome_Sound;
		_mIsRepeatButtonShow 	 =false;
		_mIsMoveAnimatedAlphabets=false;
		_mSoundCounter           =0;
		_mFullAddController 	 =0;
		_AddFrame				 = gameObject.GetComponent<AddFullFrame>();
		// The empty catch swallows any exception, so a failure here does not abort the rest of
		// Start.
		try{
			_AddFrame.StopFetchingAdd();
		}catch{}
		mAdShowIntervel = 6;
		
		// The welcome clip is only started with sound on; its end drives the auto-advance in
		// Update.
		if(GameModel._isSoundEnabled)
		{
			_mAudioPlayer.PlaySound();
			audio.Play();
		}

		
	}
		
	
	
	public void LoadButtons()
	{
		mButtonStrip 							=Resources.Load<Texture2D>("GamePlay/Buttons/Strip");
		mStripRect								= new Rect (Scale.SetX(723), -Scale.SetY(201), Scale.SetX(mButtonStrip.width), Scale.SetY(mButtonStrip.height));
		_mLeftButton  							= new GuiButton("GamePlay/Buttons/left",20,400,70,70,LEFT_BUTTON);
		_mRightButton 							= new GuiButton("GamePlay/Buttons/right",710,400,70,70,RIGHT_BUTTON);
		_mRepeatButton							= new GuiButton("GamePlay/Buttons/repeat",0,400,70,70,REPEAT_BUTTON);
		
		_mLeftButton.ButtonPressedEvent 		+= HandleButtonPressedEvent;
		_mRightButton.ButtonPressedEvent 		+= HandleButtonPressedEvent;
		_mRepeatButton.ButtonPressedEvent 		+= HandleButtonPressedEvent;

		mSound_ON								= new GuiButton("GamePlay/Buttons/sound-on", 731, -232, SOUND_ON_BUTTON, false);
		mSound_OFF								= new GuiButton("GamePlay/Buttons/sound-off", 731, -232, SOUND_OFF_BUTTON, false);
		_mVideoButton							= new GuiButton("GamePlay/Buttons/video", 731, -174, VIDEO_BUTTON, false);
		_mMouseButton							= new GuiButton("GamePlay/Buttons/mouse", 731, -116, MOUSE_BUTTON, false);
		_mDanceButton							= new GuiButton("GamePlay/Buttons/dance", 731, -58, DANCE_BUTTON, false);
		_m_MORE_Button							= new GuiButton("GamePlay/Buttons/more", 726, 83, MORE_BUTTON, false);
		
		mSound_ON.ButtonPressedEvent 			+= HandleButtonPressedEvent;
		mSound_OFF.ButtonPressedEvent 			+= HandleButtonPressedEvent;
		_mVideoButton.ButtonPressedEvent 		+= HandleButtonPressedEvent;
		_mMouseButton.ButtonPressedEvent 		+= HandleButtonPressedEvent;
		_mDanceButton.ButtonPressedEvent		+= HandleButtonPressedEvent;
		_m_MORE_Button.ButtonPressedEvent		+= HandleButtonPressedEvent;

		// Centres the repeat button horizontally between the left and right buttons.
		_mRepeatButton.X 						= (Screen.width-_mRepeatButton.Width)/2;
		
	}
	
	
	
	private void HandleButtonPressedEvent (int id)
	{
		switch(id)
		{
		case RIGHT_BUTTON 		:
			// Past the last letter (counter Length+1), the first right press only requests a
			// full-frame ad through mIsAndroidFullAdShow. SetAnimation re-arms isFirstTime
			// whenever the last letter is reached.
			if(_mSoundCounter == _Alphabets_Sound.Length+1 && isFirstTime == true)
			{
				mIsAndroidFullAdShow = false;
				isFirstTime = false;

			}
			else if(_mSoundCounter==0|| _mSoundCounter ==1)
			{
				audio.clip=_Alphabets_Sound[0];
				audio.Play();
				mAlphabetsOnBoard_ID =0;
				_mSoundCounter=2;
			}
			else if(_mSoundCounter <= _Alphabets_Sound.Length)
			{
				SetAnimation();
			}
			else
			{
				// A second press past the end wraps: counter 1 makes SetAnimation play clip 0.
				_mSoundCounter=1;
				SetAnimation();
			}
			
			
			break;
		case LEFT_BUTTON 		:
			// Going back two and letting SetAnimation add one shows the previous letter: counter 5
			// (letter 3) becomes 3, and clip 2 plays. At the first letter it wraps to the last
			// clip instead.
			if(_mSoundCounter >2)
			{
				_mSoundCounter-=2;
				SetAnimation();
			}
			else
			{
				_mSoundCounter=_Alphabets_Sound.Length;
				SetAnimation();
			}
			break;
		case REPEAT_BUTTON 		: 
			// Undoing the increment makes SetAnimation replay the letter already on the board.
			_mSoundCounter--;
			SetAnimation();
			break;
			
		case SOUND_ON_BUTTON 	: 
			// Each panel button toggles the panel's slide direction and hides the more button
			// until HandleInput finishes the slide.
			mIsButtonMovesDown 	= !mIsButtonMovesDown;
			mIsMoreButtonShow 	= false;
			GameModel._isSoundEnabled =true;

			break;

		case SOUND_OFF_BUTTON 	: 
			mIsButtonMovesDown 	= !mIsButtonMovesDown;
			mIsMoreButtonShow 	= false;
			GameModel._isSoundEnabled =false;

			
			break;

		case VIDEO_BUTTON 		: 
			mIsButtonMovesDown 	= !mIsButtonMovesDown;
			mIsMoreButtonShow 	= false;
			string url = ("http://www.kidsvideos.example/top_videos.php?platform=wp&gamecode="+InitializeAddHandler.mBlockPageName);
			url = ("http://www.kidsvideos.example/top_videos.php?platform=android&gamecode="+InitializeAddHandler.mBlockPageName);
			Application.OpenURL(url);
			
			break;
		case MOUSE_BUTTON 		: 
			mIsButtonMovesDown 	= !mIsButtonMovesDown;
			mIsMoreButtonShow 	= false;
			// Buttons stay disabled until the walk, pinch, aunch and talk sequence ends in Update
			// or its coroutines. A counter below 2 is raised so the board shows a letter frame
			// instead of the title.
			mIsButtonDisabled 	= true;
			mIsMeowSoundPlaying	=false;
			if(_mSoundCounter<2)
			{
				_mSoundCounter	= 2;
			}

			mIsMrRatStartWalking =true;
			mMrRatRect.x 		= mRat_X;
			break;
		case DANCE_BUTTON 		: 
			mIsButtonMovesDown 	= !mIsButtonMovesDown;
			mIsMoreButtonShow 	= false;
			// Clears the rat sequence so only the meow animation runs. Update ends it when the
			// meow clip stops, or UpadateMeowFrame ends it after one pass when sound is off.
			mIsButtonDisabled 	= true;
			mIs_CAT_Aunch		= false;
			mIs_CAT_MrRat_Talk	= false;
			mIsMrRatStartWalking = false;
			if(_mSoundCounter<2)
			{
				_mSoundCounter	= 2;
			}

			if(GameModel._isSoundEnabled)
			{
				audio.clip 			= _Meow_Sound;
				audio.Play();
			}
		
			mIsMeowSoundPlaying	=true;
			break;
		case MORE_BUTTON 		: 
			
			mIsButtonMovesDown 	= !mIsButtonMovesDown;
			mIsMoreButtonShow 	= false;
			
			break;
		}
	}
	
	/// <summary>
	/// Plays the clip at _mSoundCounter-1, puts that letter on the board and advances the counter
	/// by one, so callers set the counter first to choose the letter. Reaching Length+1 re-arms
	/// isFirstTime, so the next right press asks for an ad.
	/// </summary>
	public void SetAnimation()
	{

		audio.clip=_Alphabets_Sound[ _mSoundCounter-1];
		if(GameModel._isSoundEnabled)
		{
			audio.Play();
		}
		mAlphabetsOnBoard_ID =_mSoundCounter-1;
		_mSoundCounter ++;

		if(_mSoundCounter == _Alphabets_Sound.Length+1)
		{
			isFirstTime = true;
		}
		
		_mIsMoveAlphabet 		= false;
		
		
	}
	
	/// <summary>
	/// Uses the same conditions as HandleInput, so left, right and repeat take input only while
	/// drawn; mouse and dance are drawn even while they ignore input. Repeat appears once a letter
	/// has been spoken and its clip has ended, or while a character sequence runs.
	/// </summary>
	public void DrawButtons()
	{
		
		if(!mIsButtonDisabled)
		{
			_mLeftButton.OnGui();
			_mRightButton.OnGui();

			if((_mSoundCounter>=2 && !audio.isPlaying)||(mIsMrRatStartWalking||mIs_CAT_Aunch||mIs_CAT_MrRat_Talk||mIsMeowSoundPlaying))
			{
				_mRepeatButton.OnGui();
			}
		}

		// Only the button that switches to the opposite sound state is shown.
		if(GameModel._isSoundEnabled)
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

		if(mIsMoreButtonShow)
		{
			_m_MORE_Button.OnGui();
		}

	}
	
	
	
	/// <summary>
	/// Start reads element 0 of the idle, aunch, walk and pin arrays, so those folders must not be
	/// empty.
	/// </summary>
	public void LoadSantaFrames()
	{
		_m_CAT_Talking_Texture 		= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_TALKING_FRAME");
		_m_CAT_IDLE_Texture 		= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_IDLE");
		_m_CAT_AUNCH_Texture		= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_AUNCH");
		_m_CAT_MEOW_Texture 	 	= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_MEOW");
		_m_CAT_Talk_to_MrRAT_Texture= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_MR_RAT");
		
		_m_RAT_WALK_Texture         = Resources.LoadAll<Texture2D>("GamePlay/CatFrames/RAT_WALK");
		_m_RAT_PIN_Texture      	= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/RAT_PIN");
		
		
	}
	/// <summary>
	/// Loads frames named a to m, one per _mAlpha entry.
	/// </summary>
	public void LoadFruitsFrames()
	{
		for( int i=0; i< _mFruitsOnBoardFramesTexture.Length;i++)
		{
			_mFruitsOnBoardFramesTexture[i] =Resources.Load<Texture2D>("GamePlay/FruitClass/FruitsOnBoardFrames/"+_mAlpha[i]);
		}
	}
	
	/// <summary>
	/// Needs an object tagged BgSound that carries an AudioPlayer; FindGameObjectWithTag returns
	/// null when none exists.
	/// </summary>
	public void LoadingBgSound()
	{
		GameObject bg=GameObject.FindGameObjectWithTag("BgSound");
		_mAudioPlayer	=bg.GetComponent<AudioPlayer>();
	}
	

	
	void Update()
	{



		
		// All gameplay, sound syncing and input below is skipped while a full-frame ad is up; only
		// the Escape check at the end still runs.
		if(!GameModel.mFrameAdShow)
		{

			if(!isBannerAdShow)
			{
				isBannerAdShow= true;
			}

			// Handles a request from the right button: start fetching one ad and hand control to
			// it by setting GameModel.mFrameAdShow.
			if(!mIsAndroidFullAdShow)
			{
				mIsAndroidFullAdShow = true;
				AddFullFrame.mBlockAddFrame = false;
				GameModel.mFrameAdShow = true;
				_AddFrame.StartFetchingAdd();
				isBannerAdShow= false;
			}
			
			
			// With sound off, both the background player and this object's clip are stopped every
			// frame.
			if(!GameModel._isSoundEnabled)
			{
				_mAudioPlayer.StopSound();
				audio.Stop();
			}
			
			if(!_mAudioPlayer.IsAudioPlaying && GameModel._isSoundEnabled)
			{
				_mAudioPlayer.PlaySound();
			}
			// With sound off, the auto-advance below does not run, so StartTeaching moves to the
			// first letter after 2 seconds instead.
			if(!GameModel._isSoundEnabled &&_mSoundCounter<=1)
			{
				StartCoroutine( "StartTeaching" , 2.0f);
			}
			
			HandleInput();
			
			// With sound on, the end of the welcome clip plays the starter clip, and the end of
			// that plays the first letter without a button press.
			if(!audio.isPlaying && GameModel._isSoundEnabled)
			{
				switch(_mSoundCounter)
				{
				case 0 		:
					audio.clip	=_Starter_Sound;
					_mSoundCounter ++;
					audio.Play();
					break;
				case 1 		: 
					audio.clip	=_Alphabets_Sound[_mSoundCounter-1];
					mAlphabetsOnBoard_ID =_mSoundCounter-1;
					_mSoundCounter ++;
					_mIsMoveAnimatedAlphabets=true;
					if(GameModel._isSoundEnabled)
					{
						audio.Play();
					}
					break;
					
				}
			}
			// While the meow clip plays, each frame queues a frame advance. The end of the clip
			// (sound on) ends the dance and re-enables the buttons.
			if(mIsMeowSoundPlaying)
			{
				if(GameModel._isSoundEnabled && !audio.isPlaying)
				{
					mIsMeowSoundPlaying	=false;
					mIsButtonDisabled	= false;
					_mMeowFrameCounter	=0;
				}
				else
				{
					StartCoroutine("UpadateMeowFrame",0.03f);
				}
			}
			// Walks left 5 scaled units per frame until reaching the pin spot, then plays the
			// pinch frames, whose coroutine also starts the aunch step.
			if(mIsMrRatStartWalking)
			{
				if(mMrRatRect.x>mPin_MrRatRect.x)
				{
					mMrRatRect.x -=Scale.SetY(5);
					StartCoroutine("UpdateMrRatFrame", 0.04f);
				}
				else
				{
					StartCoroutine("UpdateMrRat_Pin_Frame",0.04f);
				}
			}
			// After the aunch clip ends, the cat talks to the rat using the rat clip, and the
			// buttons come back when that clip ends.
			if(mIs_CAT_Aunch)
			{
				if(GameModel._isSoundEnabled && !audio.isPlaying)
				{
					mIs_CAT_Aunch= false;
					_m_CAT_AunchFrameCounter   =0;
					mIs_CAT_MrRat_Talk = true;
					audio.clip 		=_MrRat_Sound;
					audio.Play();
				}
				else
				{
					StartCoroutine("Update_CAT_AUNCH_Frame",0.04f);
				}
			}
			else if(mIs_CAT_MrRat_Talk)
			{
				if(GameModel._isSoundEnabled && !audio.isPlaying)
				{
					mIs_CAT_MrRat_Talk = false;
					mIsButtonDisabled	= false;
					_m_CAT_Talk_MrRat_FrameCounter = 0;
				}
				else
				{
					StartCoroutine("Update_MrRAT_TALK_Frame",0.04f);
				}
				// From the middle of the talk frames (frame 5 of 10, for example), the flipped rat
				// rect walks right until it passes the screen width.
				if(_m_CAT_Talk_MrRat_FrameCounter >=_m_CAT_Talk_to_MrRAT_Texture.Length/2)
				{
					if(mMrRat_FLIP_Rect.x <Screen.width)
					{
						mMrRat_FLIP_Rect.x +=Scale.SetY(5);
						StartCoroutine("UpdateMrRatFrame", 0.04f);
					}
					else
					{
						_mMrRatWalkingFrameCounter=0;
					}
				}
			}
			// Sets the cat's animation speed: idle frames every 0.105 s during the opening clips,
			// talking frames every 0.333 s while a letter clip plays, and idle frames every 0.08 s
			// otherwise. OnGUI picks the matching texture array.
			if(_mSoundCounter<2 &&audio.isPlaying)
			{
				StartCoroutine( "UpdateBellSantaFrame", 0.105f );
			}
			else if(_mSoundCounter>=2 &&audio.isPlaying)
			{
				StartCoroutine( "UpdateSantaAlphaFrame", 0.333f );
			}
			else
			{
				StartCoroutine( "UpdateBellSantaFrame", 0.08f );
			}
			
			
			// Back leaves for the ClassChooser scene and frees assets nothing references any more.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
				Application.LoadLevel("ClassChooser");
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
		}
		// While the ad is up, Back only stops ad fetching; GameModel.mFrameAdShow is not cleared
		// here.
		if(GameModel.mFrameAdShow && Input.GetKeyDown(KeyCode.Escape))
		{
			_AddFrame.StopFetchingAdd();
		}
		
	}
	
	/// <summary>
	/// Draws in layers. The cat comes first, chosen in priority order aunch, talk with rat, meow,
	/// then idle or talking; then the rat; then the board, which shows the title until
	/// _mSoundCounter reaches 2. Buttons are drawn last so they sit on top.
	/// </summary>
	void OnGUI()
	{

		if(mIs_CAT_Aunch)
		{
			GUI.DrawTexture(m_CAT_AUNCH_RECT,_m_CAT_AUNCH_Texture[_m_CAT_AunchFrameCounter]);		
		}
		else if(mIs_CAT_MrRat_Talk)
		{
			GUI.DrawTexture(mMrRatRect,_m_RAT_WALK_Texture[0]);
			GUI.DrawTexture(_m_CAT_Rect,_m_CAT_Talk_to_MrRAT_Texture[_m_CAT_Talk_MrRat_FrameCounter]);
		}
		else if(mIsMeowSoundPlaying)
		{
			GUI.DrawTexture(_m_CAT_Rect,_m_CAT_MEOW_Texture[_mMeowFrameCounter]);
		}else if(_mSoundCounter<2)
		{
			GUI.DrawTexture(_m_CAT_Rect,_m_CAT_IDLE_Texture[_mSantaBellFrameCounter]);
		}
		else if(_mSoundCounter>=2 &&audio.isPlaying)
		{
			GUI.DrawTexture(_m_CAT_Rect,_m_CAT_Talking_Texture[mSantaAlphaFrameCounter]);
		}
		else
		{
			GUI.DrawTexture(_m_CAT_Rect,_m_CAT_IDLE_Texture[_mSantaBellFrameCounter]);
		}
		if(mIsMrRatStartWalking)
		{
			if(mMrRatRect.x> mPin_MrRatRect.x)
			{
				GUI.DrawTexture(mMrRatRect,_m_RAT_WALK_Texture[_mMrRatWalkingFrameCounter]);
			}
			else
			{
				GUI.DrawTexture(mPin_MrRatRect,_m_RAT_PIN_Texture[_mMrRatPinchFrameCounter]);
			}
		}
		else if(mIs_CAT_Aunch && _mMrRatPinchFrameCounter ==0)
		{
			GUI.DrawTexture(mMrRatRect,_m_RAT_WALK_Texture[0]);
		}
		
		if(_mSoundCounter >= 2)
		{
			GUI.DrawTexture(_mFruitsRect,_mFruitsOnBoardFramesTexture[mAlphabetsOnBoard_ID]);
		}
		else
		{
			GUI.DrawTexture(mTitleRect, _mSantaTitleTexture);
		}
		
		
		
		DrawButtons();
	}
	
	/// <summary>
	/// Routes clicks to the visible buttons, then moves the drop-down panel one step per call
	/// toward its open or closed position.
	/// </summary>
	public void HandleInput()
	{
		if(!GameModel.mFrameAdShow)
		{

			if(!mIsButtonDisabled)
			{
				_mLeftButton.HandleInput();
				_mRightButton.HandleInput();
				
				if((_mSoundCounter>=2 && !audio.isPlaying)||(mIsMrRatStartWalking||mIs_CAT_Aunch||mIs_CAT_MrRat_Talk||mIsMeowSoundPlaying))
				{
					_mRepeatButton.HandleInput();
				}
			}
			
			if(GameModel._isSoundEnabled)
			{
				mSound_OFF.HandleInput();
			}
			else
			{
				mSound_ON.HandleInput();
			}
			_mVideoButton.HandleInput();

			if(!mIsButtonDisabled)
			{
				_mMouseButton.HandleInput();
				_mDanceButton.HandleInput();
			}					


			_m_MORE_Button.HandleInput();

			// Opening: the five panel buttons move down together, and the strip follows until it
			// stops at scaled 40. Overshoot past the max is subtracted from all five, so their
			// spacing is kept.
			if(mIsButtonMovesDown)
			{
				if(_mDanceButton.Y < m_BUTTONS_MAX_Y)
				{
					mSound_ON.Y += mButton_Speed;
					mSound_OFF.Y += mButton_Speed;
					_mVideoButton.Y += mButton_Speed;
					_mMouseButton.Y += mButton_Speed;
					_mDanceButton.Y += mButton_Speed;

					if(mStripRect.y < Scale.SetY(40))
					{
						mStripRect.y += mButton_Speed;				
					}
					else
					{
						mStripRect.y = Scale.SetY(40);
					}

				}
				else if(_mDanceButton.Y > m_BUTTONS_MAX_Y)
				{

					float offsetY = _mDanceButton.Y - m_BUTTONS_MAX_Y;

					mSound_ON.Y -= offsetY;
					mSound_OFF.Y -= offsetY;
					_mVideoButton.Y -= offsetY;
					_mMouseButton.Y -= offsetY;
					_mDanceButton.Y -= offsetY;
					
					if(mStripRect.y != -Scale.SetY(201))
					{
						mStripRect.y = Scale.SetY(40);
					}
				}
				else
				{
					// Fully open, so the more button reappears.
					if(!mIsMoreButtonShow)
					{
						mIsMoreButtonShow = true;
					}
				}
			}
			else
			{

				// Closing: the buttons rise first, with any overshoot added back to all five. Once
				// the sound button sits exactly at the min, the strip rises to its hidden position
				// at scaled -201, and then the more button returns.
				if(mSound_ON.Y > m_BUTTONS_MIN_Y)
				{
					mSound_ON.Y     -=mButton_Speed;
					mSound_OFF.Y    -=mButton_Speed;
					_mVideoButton.Y -=mButton_Speed;
					_mMouseButton.Y -=mButton_Speed;
					_mDanceButton.Y -=mButton_Speed;

					mStripRect.y 	-=mButton_Speed;
				}
				else if(mSound_ON.Y < m_BUTTONS_MIN_Y)
				{
					float offsetY 	=  m_BUTTONS_MIN_Y- mSound_ON.Y;
					mSound_ON.Y 	+= offsetY;
					mSound_OFF.Y 	+= offsetY;
					_mVideoButton.Y += offsetY;
					_mMouseButton.Y += offsetY;
					_mDanceButton.Y += offsetY;
				}

				if(!mIsButtonMovesDown && mSound_ON.Y == m_BUTTONS_MIN_Y)
				{
					if(mStripRect.y > -Scale.SetY(201))
					{
						mStripRect.y 	-=mButton_Speed;
					}
					else if(mStripRect.y < -Scale.SetY(201))
					{
						mStripRect.y 	= -Scale.SetY(201);
					}
					else
					{
						mIsMoreButtonShow = true;
					}
				}


			}

		}
	}

	/// <summary>
	/// Frame-advance coroutine pattern: Update starts one every frame, so several may be waiting at
	/// once. Each adds one frame after its delay and wraps to 0 at the array length.
	/// </summary>
	IEnumerator UpdateSantaAlphaFrame(float delay)
	{
		yield return new WaitForSeconds(delay);		
		if(++mSantaAlphaFrameCounter ==_m_CAT_Talking_Texture.Length)
		{
			mSantaAlphaFrameCounter=0;
		}		
		StopCoroutine("UpdateSantaAlphaFrame");
	}
	IEnumerator UpdateBellSantaFrame(float delay)
	{
		yield return new WaitForSeconds(delay);		
		if(++_mSantaBellFrameCounter ==_m_CAT_IDLE_Texture.Length)
		{
			_mSantaBellFrameCounter=0;
		}		
		StopCoroutine("UpdateBellSantaFrame");
	}
	/// <summary>
	/// With sound off, no clip end can end the dance, so one full pass of frames ends it here.
	/// </summary>
	IEnumerator UpadateMeowFrame(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(++_mMeowFrameCounter ==_m_CAT_MEOW_Texture.Length)
		{
			if(!GameModel._isSoundEnabled)
			{
				mIsMeowSoundPlaying	=false;
				mIsButtonDisabled	= false;
			}
			_mMeowFrameCounter=0;
		}
		StopCoroutine("UpadateMeowFrame");
	}
	IEnumerator UpdateMrRatFrame(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(++_mMrRatWalkingFrameCounter ==_m_RAT_WALK_Texture.Length)
		{
			_mMrRatWalkingFrameCounter=0;
		}
		StopCoroutine("UpdateMrRatFrame");
	}
	/// <summary>
	/// Advances the pinch frames. Its first run also starts the aunch step with a random clip;
	/// Random.Range on ints excludes the upper bound, so any index can be picked. After the last
	/// pinch frame, the walk ends and the rat is nudged right by 10 scaled units.
	/// </summary>
	IEnumerator UpdateMrRat_Pin_Frame(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(++_mMrRatPinchFrameCounter ==_m_RAT_PIN_Texture.Length)
		{
			mIsMrRatStartWalking =false;
			_mMrRatPinchFrameCounter=0;
			mMrRatRect.x+=Scale.SetX(10);
		}
		
		if(!mIs_CAT_Aunch)
		{
			mIs_CAT_Aunch	= true;
			if((GameModel._isSoundEnabled))
			{
				audio.clip =_Aunch_Sound[Random.Range(0,_Aunch_Sound.Length)];
				audio.Play();
			}
		}
		
		StopCoroutine("UpdateMrRat_Pin_Frame");
	}
	/// <summary>
	/// Talking is flagged at the end of each pass. With sound off, the aunch step also ends here
	/// after one pass; with sound on, Update ends it when the clip stops.
	/// </summary>
	IEnumerator Update_CAT_AUNCH_Frame(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(++_m_CAT_AunchFrameCounter ==_m_CAT_AUNCH_Texture.Length)
		{
			_m_CAT_AunchFrameCounter=0;
			mIs_CAT_MrRat_Talk = true;
			if(!GameModel._isSoundEnabled)
			{
				mIs_CAT_Aunch = false;
			}

		}
		StopCoroutine("Update_CAT_AUNCH_Frame");
	}
	
	/// <summary>
	/// With sound off, one pass of talk frames ends the talk and re-enables the buttons.
	/// </summary>
	IEnumerator Update_MrRAT_TALK_Frame(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(++_m_CAT_Talk_MrRat_FrameCounter ==_m_CAT_Talk_to_MrRAT_Texture.Length)
		{
			_m_CAT_Talk_MrRat_FrameCounter=0;
			if(!GameModel._isSoundEnabled)
			{
				mIs_CAT_MrRat_Talk= false;
				mIsButtonDisabled				= false;
			}
		}
		StopCoroutine("Update_MrRAT_TALK_Frame");
	}
	
	
	/// <summary>
	/// Started only while sound is off; jumps to the first letter unless a button press already
	/// did.
	/// </summary>
	IEnumerator StartTeaching(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		if(_mSoundCounter<=1)
			{
				mAlphabetsOnBoard_ID =0;
				_mSoundCounter = 2;
			}
		StopCoroutine("StartTeaching");
	}

	/// <summary>
	/// Shares text only. On a device it builds an Android ACTION_SEND intent with the subject and
	/// body fields as plain text and starts it from the current Unity activity; in the editor it
	/// just waits one frame. mIsProcessing stays true for that time.
	/// </summary>
	public IEnumerator ShareScreenshot()
	{	
		mIsProcessing = true;	
		yield return new WaitForEndOfFrame();

		
		if(!Application.isEditor)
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
		mIsProcessing =false;
		mIsShowButton = true;
	}

}
