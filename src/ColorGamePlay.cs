using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a colour-teaching scene: the cat plays a welcome clip, then a starter clip, then one clip
/// per colour while a board shows the matching colour frame. Arrow buttons step through the
/// colours, and a slide-down menu offers a sound toggle, a video page, a rat sequence and a dance
/// sequence. Update moves the state forward and starts frame-timer coroutines, and OnGUI draws from
/// that state. Nearly all of it runs only while GameModel.mFrameAdShow is false.
/// </summary>
public class ColorGamePlay : MonoBehaviour {

	#region Variables
	/// <summary>
	/// Each GuiButton is given one of these ids, and HandleButtonPressedEvent receives that id and
	/// switches on it, so the values must stay distinct.
	/// </summary>
	public const int LEFT_BUTTON		= 1;
	public const int RIGHT_BUTTON		= 2;
	public const int REPEAT_BUTTON		= 3;
	public const int SOUND_ON_BUTTON	= 4;
	public const int SOUND_OFF_BUTTON	= 5;
	public const int VIDEO_BUTTON		= 6;
	public const int MOUSE_BUTTON		= 7;
	public const int DANCE_BUTTON 		= 8;
	public const int MORE_BUTTON		= 9;
	#endregion Variables

	#region Private Varible
	private	Texture2D	[] _m_CAT_StartingDialogueTexture;
	private Texture2D	[] _m_CAT_Talking_Texture;
	private Texture2D	[] _m_CAT_IDLE_Texture;
	private Texture2D	[] _m_CAT_AUNCH_Texture;
	private Texture2D	[] _m_CAT_MEOW_Texture;
	private Texture2D   [] _m_CAT_Talk_to_MrRAT_Texture;

	private	Texture2D	[] _m_RAT_WALK_Texture;
	private Texture2D	[] _m_RAT_PIN_Texture;

	private	Rect _mRAT_Rect;

	/// <summary>
	/// There are twelve colour board frames, and mAlphabetsOnBoard_ID indexes this array when OnGUI
	/// draws the board.
	/// </summary>
	private Texture2D	[] _mShapesOnBoardFramesTexture			= new Texture2D[12];
	private	Texture2D _mSantaTitleTexture;

	private	Rect	_m_CAT_Rect;
	private	Rect	_mShapesRect;

	private AudioPlayer _mAudioPlayer;
	
	private char	[] 	_mAlpha	= new char[]{'a','b','c','d','e','f','g','h','i','j'};
	private	int			_mAlphaSoundIndex;

	[SerializeField]
	private AudioClip	_Welcome_Sound;
	[SerializeField]
	private AudioClip	_Starter_Sound;
	[SerializeField]
	private AudioClip[]	_Alphabets_Sound;
	[SerializeField]
	private AudioClip[]	_Aunch_Sound;
	[SerializeField]
	private AudioClip	_MrRat_Sound;
	[SerializeField]
	private AudioClip	_Meow_Sound;

	private	bool	mIsMeowSoundPlaying;
	private bool 	mIsMrRatStartWalking;
	/// <summary>
	/// These frame counters index their texture arrays. Each counter is advanced by its own
	/// coroutine and reset to 0 when it reaches the array length.
	/// </summary>
	private	int		_mMeowFrameCounter;
	private int		_m_CAT_AunchFrameCounter;
	private	int		_m_CAT_Talk_MrRat_FrameCounter;
	private int		_mMrRatWalkingFrameCounter;
	private int		_mMrRatPinchFrameCounter;
	
	/// <summary>
	/// This is where the rat starts its walk. The walk ends once mMrRatRect.x is no longer greater
	/// than the pin rect's x, which is set from mPin_Rat_X.
	/// </summary>
	private float	mRat_X			= Scale.SetX(800f);
	private float	mRat_Y	 		= Scale.SetY(355f);
	private float 	mPin_Rat_X		= Scale.SetX(610f);
	private float 	mPin_Rat_Y		= Scale.SetY(311f);
	
	private Rect 	mMrRatRect;
	private	Rect 	mMrRat_FLIP_Rect;
	private Rect	mPin_MrRatRect;
	private Rect	m_CAT_AUNCH_RECT;
	
	private	bool 	mIs_CAT_Aunch;
	private bool 	mIs_CAT_MrRat_Talk;
	
	
	private	bool	_mIsMoveAnimatedAlphabets;
	private	bool	isBannerAdShow	= true;
	
	/// <summary>
	/// This is the progress counter. It is 0 while the welcome clip plays and 1 while the starter
	/// clip plays. From 2 on it equals the shown colour index plus 2, because each step shows
	/// counter minus 1 and then increments. A value of _Alphabets_Sound.Length + 1 means the last
	/// colour is showing.
	/// </summary>
	int				_mSoundCounter;
	private bool 	mIsMoreButtonShow	= true;
	/// <summary>
	/// These are the slide limits. Opening the menu moves it down until the dance button reaches
	/// MAX_Y, and closing moves it up until the sound button reaches MIN_Y, by mButton_Speed each
	/// frame.
	/// </summary>
	private	float 	m_BUTTONS_MAX_Y = Scale.SetY(299f);
	private float 	m_BUTTONS_MIN_Y = -Scale.SetY(232f);
	private float 	mButton_Speed	= Scale.SetY(5f);
	
	private bool 	mIsShowButton = true;
	
	private	int		mSantaStartFrameCounter;
	private int		mSantaAlphaFrameCounter;
	private	int		_mMonkeyFrameCounter;
	private	int		mAlphabetsOnBoard_ID;
	private	int		_mSantaBellFrameCounter;
	
	public bool 	_mIsRepeatButtonShow = true;
	/// <summary>
	/// SetAnimation sets this when the last colour is reached. The next right press then only
	/// requests the full-screen ad instead of wrapping back to the first colour.
	/// </summary>
	private	bool	isFirstTime	= true;	
	
	private	bool	mIsZoomIn;
	/// <summary>
	/// The right button clears this at the end of the list. Update sees false, starts the ad frame
	/// and sets it back to true, so each request fires once.
	/// </summary>
	private	bool	mIsAndroidFullAdShow = true;	
	private	bool	mIsZoomOut = true;
	private	bool	_mIsMoveAlphabet;
	
	private	float	_mAnimatedRect_Width;

	private Rect 	mTitleRect;

	private GuiButton	_mLeftButton;
	private GuiButton	_mRightButton;
	private GuiButton	_mRepeatButton;
	private GuiButton	mSound_ON;
	private GuiButton	mSound_OFF;
	private GuiButton	_mVideoButton;
	private GuiButton	_mMouseButton;
	private GuiButton	_mDanceButton;
	private GuiButton	_m_MORE_Button;
	
	private	AddFullFrame _AddFrame;
	
	private	int		_mFullAddController;	
	
	/// <summary>
	/// Every menu button press toggles this; true makes HandleInput slide the menu down, false
	/// slides it back up.
	/// </summary>
	private	bool	mIsButtonMovesDown	= false;
	private	bool	mIsProcessing;
	
	string subject  = "Game for You";
	string body		= "Hi! Please download exciting game for all. https://play.google.com/store/apps/details?id="+InitializeAddHandler.mPackageName;
	
	private	Texture2D	mButtonStrip;
	private	Rect		mStripRect;
	
	private	int	mAdShowIntervel;
	/// <summary>
	/// The mouse and dance buttons set this while their sequence runs. It hides and blocks the
	/// arrow, repeat, mouse and dance buttons until the sequence clears it.
	/// </summary>
	private	bool mIsButtonDisabled;
	private	bool	mIsStartLoaded;
	private int counter		= 0;
	private	int	Addband		= 0;

	#endregion Private Varible

	#region Function

	/// <summary>
	/// Order matters here. The texture loads must run before the Rects that read element 0's size.
	/// LoadingBgSound must run before _mAudioPlayer is used at the end.
	/// </summary>
	void	Start () 
	{				
		mIsMeowSoundPlaying		= false;
		mIsMrRatStartWalking	= false;
		mIsButtonMovesDown		= false;
		mIsMoreButtonShow		= true;
		
		GameModel._GameScene	= GameModel.GameScene.GamePlay;

		_mSantaTitleTexture = Resources.Load<Texture2D>("GamePlay/ColorClass/title");
		
		// This keeps the full-screen ad frame blocked until the end of the colour list is reached.
		AddFullFrame.mBlockAddFrame	= true;
		
		LoadingBgSound	();
		LoadSantaFrames	();
		
		mMrRatRect				= new Rect(mRat_X,mRat_Y, Scale.SetX(_m_RAT_WALK_Texture[0].width), Scale.SetY(_m_RAT_WALK_Texture[0].height) );
		// This is the same position with a negative width, which makes GUI.DrawTexture draw the
		// rat mirrored.
		mMrRat_FLIP_Rect		= new Rect(mRat_X,mRat_Y, -Scale.SetX(_m_RAT_WALK_Texture[0].width), Scale.SetY(_m_RAT_WALK_Texture[0].height) );
		mPin_MrRatRect			= new Rect(mPin_Rat_X, mPin_Rat_Y, Scale.SetX(_m_RAT_PIN_Texture[0].width), Scale.SetY(_m_RAT_PIN_Texture[0].height));

		LoadFruitsFrames();
		LoadButtons		();
		
		_m_CAT_Rect 			= new Rect(Scale.SetX(370f) ,Scale.SetY(20f), Scale.SetX(_m_CAT_IDLE_Texture[0].width), Scale.SetY(_m_CAT_IDLE_Texture[0].height) );
		// The aunch rect shares the cat's x but starts above the top edge.
		m_CAT_AUNCH_RECT		= new Rect(Scale.SetX(370f), -Scale.SetY(80f), Scale.SetX(_m_CAT_AUNCH_Texture[0].width), Scale.SetY(_m_CAT_AUNCH_Texture[0].height));

		_mShapesRect			= new Rect(Scale.SetX(43f), Scale.SetY(33f), Scale.SetX(_mShapesOnBoardFramesTexture[0].width), Scale.SetY(_mShapesOnBoardFramesTexture[0].height) );
		mTitleRect				= new Rect(Scale.SetX(58f), Scale.SetY(47f), Scale.SetX(_mSantaTitleTexture.width), Scale.SetY(_mSantaTitleTexture.height));
		
		// The welcome clip is assigned here. With sound on it plays at once, and when it ends
		// Update moves the counter from 0 to 1.
		audio.clip	= _Welcome_Sound;

		_mIsRepeatButtonShow	= false;
		_mIsMoveAnimatedAlphabets		= false;
		_mSoundCounter			= 0;
		
		_mFullAddController	= 0;
		isFirstTime			= true;
		
		_AddFrame			= GetComponent<AddFullFrame>();
		
		// Any exception from stopping ad fetching is swallowed so setup continues. For example, a
		// NullReferenceException is thrown when GetComponent finds no AddFullFrame.
		try
		{
			_AddFrame.StopFetchingAdd ();
		}catch
		{
		}
		
		mAdShowIntervel = 6;
		if(GameModel._isSoundEnabled == true)
		{
			_mAudioPlayer.PlaySound();
			audio.Play();		
		}
		
	}
	
	public void	LoadButtons()
	{
		mButtonStrip	= Resources.Load<Texture2D>("GamePlay/Buttons/Strip");
		mStripRect		= new Rect( Scale.SetX(723f) , -Scale.SetY(201f), Scale.SetX(mButtonStrip.width), Scale.SetY(mButtonStrip.height));

		_mLeftButton 	= new GuiButton("GamePlay/Buttons/left", 20f, 400f, 70f, 70f, LEFT_BUTTON);
		_mRightButton 	= new GuiButton("GamePlay/Buttons/right", 710f, 400f, 70f, 70f, RIGHT_BUTTON);;
		_mRepeatButton	= new GuiButton("GamePlay/Buttons/repeat", 0f, 400f, 70f, 70f, REPEAT_BUTTON);;
		
		_mLeftButton.ButtonPressedEvent   += HandleButtonPressedEvent;
		_mRightButton.ButtonPressedEvent  += HandleButtonPressedEvent;
		_mRepeatButton.ButtonPressedEvent += HandleButtonPressedEvent;
		
		//// Scroll Buttons .. ////
		mSound_ON		= new GuiButton("GamePlay/Buttons/sound-on", 731f,  -232f, SOUND_ON_BUTTON, false);
		// Sound on and sound off share one slot, because drawing and input use only one of them
		// depending on GameModel._isSoundEnabled. The menu buttons start above the screen, 58
		// units apart, and slide together.
		mSound_OFF		= new GuiButton("GamePlay/Buttons/sound-off", 731f,  -232f, SOUND_OFF_BUTTON, false);
		_mVideoButton	= new GuiButton("GamePlay/Buttons/video", 731f,  -174f, VIDEO_BUTTON, false);		
		_mMouseButton	= new GuiButton("GamePlay/Buttons/mouse", 731f,  -116f, MOUSE_BUTTON, false);
		_mDanceButton	= new GuiButton("GamePlay/Buttons/dance", 731f,   -58f, DANCE_BUTTON, false);		
		_m_MORE_Button	= new GuiButton("GamePlay/Buttons/more", 726f, 83f, MORE_BUTTON, false);
		
		mSound_ON.ButtonPressedEvent		+= HandleButtonPressedEvent;
		mSound_OFF.ButtonPressedEvent		+= HandleButtonPressedEvent;
		_mVideoButton.ButtonPressedEvent	+= HandleButtonPressedEvent;
		_mMouseButton.ButtonPressedEvent	+= HandleButtonPressedEvent;
		_mDanceButton.ButtonPressedEvent	+= HandleButtonPressedEvent;
		_m_MORE_Button.ButtonPressedEvent	+= HandleButtonPressedEvent;
		
		// This centres the repeat button horizontally. For example, with Screen.width 800 and
		// Width 70, X is 365.
		_mRepeatButton.X = (Screen.width - _mRepeatButton.Width)/2f;
	}
	
	private	void	HandleButtonPressedEvent(int id)
	{
		switch(id)
		{
		case RIGHT_BUTTON:

			// At the last colour, the first right press only triggers the full-screen ad through
			// Update and leaves the board as it is. The next press falls through to the wrap
			// below.
			if(_mSoundCounter == _Alphabets_Sound.Length + 1 && isFirstTime == true)
			{
				mIsAndroidFullAdShow	= false;
				isFirstTime	= false;
				return;
			}
		
			// While the welcome or starter clip is still on, right jumps straight to colour 0 and
			// leaves the counter at 2.
			if(_mSoundCounter == 0 || _mSoundCounter == 1)
			{
				audio.clip					= _Alphabets_Sound[0];
				audio.Play();
				mAlphabetsOnBoard_ID		= 0;
				_mSoundCounter				= 2;
			}
			else if(_mSoundCounter <= _Alphabets_Sound.Length)
			{
				SetAnimation();
			}
			else
			{
				// Past the end, setting the counter to 1 makes SetAnimation show colour 0 again.
				_mSoundCounter = 1;
				SetAnimation();
			}
			break;

		case LEFT_BUTTON:
			
			// For example, a counter of 4 (colour 2 showing) becomes 2, so SetAnimation shows
			// colour 1. At colour 0 (counter 2) the list wraps to the last colour.
			if(_mSoundCounter > 2)
			{
				_mSoundCounter -= 2;
				SetAnimation();	
			}
			else
			{
				_mSoundCounter = _Alphabets_Sound.Length;
				SetAnimation();
			}
			break;

		case REPEAT_BUTTON:			
			// Stepping back one undoes SetAnimation's last increment, so the colour already
			// showing is replayed.
			_mSoundCounter--;
			SetAnimation();
			break;
			
		case SOUND_ON_BUTTON:
			// Each menu button also toggles the menu direction and hides the More button until the
			// slide finishes.
			mIsButtonMovesDown	= !mIsButtonMovesDown;
			mIsMoreButtonShow	= false;
			GameModel._isSoundEnabled	= true;
			break;
	
		case SOUND_OFF_BUTTON:
			mIsButtonMovesDown	= !mIsButtonMovesDown;
			mIsMoreButtonShow	= false;
			GameModel._isSoundEnabled	= false;
			break;
			
		case VIDEO_BUTTON:
			mIsButtonMovesDown	= !mIsButtonMovesDown;
			mIsMoreButtonShow	= false;
			string tempURL = "http://www.kidvideos.example/top_videos.php?platform=wp&gamecode="+ InitializeAddHandler.mBlockPageName;
			tempURL = "http://www.kidvideos.example/top_videos.php?platform=android&gamecode="+ InitializeAddHandler.mBlockPageName;
			Application.OpenURL(tempURL);
			break;
			
		case MOUSE_BUTTON:
			mIsButtonMovesDown	= !mIsButtonMovesDown;
			mIsMoreButtonShow	= false;
			mIsButtonDisabled	= true;
			mIsMeowSoundPlaying = false;
			
			// Raising the counter to 2 leaves the intro state. OnGUI then shows the colour board,
			// and Update's intro clip chain stops running.
			if(_mSoundCounter < 2)
			{
				_mSoundCounter = 2;
			}
			mIsMrRatStartWalking	= true;
                
			// The walk restarts from the right-hand start position.
			mMrRatRect.x = mRat_X;
			break;
		
		case DANCE_BUTTON:
			mIsButtonMovesDown	= !mIsButtonMovesDown;
			mIsMoreButtonShow	= false;
			mIsButtonDisabled	= true;
			// Any running rat or cat sequence is cleared, so the dance has the cat to itself.
			mIs_CAT_Aunch			=	false;
			mIs_CAT_MrRat_Talk		=	false;
			mIsMrRatStartWalking	= false;
			if(_mSoundCounter < 2)
			{
				_mSoundCounter = 2;
			}
			
			if(GameModel._isSoundEnabled == true)
			{
				audio.clip	= _Meow_Sound;
				audio.Play();
			}
			
			mIsMeowSoundPlaying		= true;
			break;
		
		case MORE_BUTTON:
			mIsButtonMovesDown	= !mIsButtonMovesDown;
			mIsMoreButtonShow	= false;
			break;
		}
	}

	/// <summary>
	/// Plays the clip at counter minus 1, shows that colour and then advances the counter. Callers
	/// set the counter first so that counter minus 1 is the wanted colour. For example, a counter
	/// of 5 plays clip 4, shows colour 4 and leaves the counter at 6.
	/// </summary>
	public void SetAnimation()
	{
		audio.clip			= _Alphabets_Sound[_mSoundCounter - 1];
        
		if(GameModel._isSoundEnabled == true)
		{
			audio.Play();
		}
		mAlphabetsOnBoard_ID	= _mSoundCounter - 1;
		_mSoundCounter++;		

		if(_mSoundCounter == _Alphabets_Sound.Length + 1)
		{
			isFirstTime = true;
		}
        _mIsMoveAlphabet	= false;
	}

	public void DrawButtons()
	{	
		if(mIsButtonDisabled == false)
		{
			_mLeftButton.OnGui();
			_mRightButton.OnGui();
			// The repeat button appears once a colour clip has finished, or during any rat or
			// dance sequence. HandleInput uses the same test, so only a drawn button takes input.
			if((_mSoundCounter >= 2 && !audio.isPlaying) || mIsMrRatStartWalking || mIs_CAT_Aunch || mIs_CAT_MrRat_Talk || mIsMeowSoundPlaying)
			{
				_mRepeatButton.OnGui();
			}
		}
		
		if(GameModel._isSoundEnabled == true)
		{
			mSound_OFF.OnGui();
		}else
		{
			mSound_ON.OnGui();
		}
		
		_mVideoButton.OnGui();
		_mMouseButton.OnGui ();
		_mDanceButton.OnGui();
		// The More button is hidden while the menu slides, and HandleInput shows it again when the
		// slide stops.
		if(mIsMoreButtonShow == true)
		{
			_m_MORE_Button.OnGui();
		}
	}

	public	void LoadSantaFrames()	
	{
		_m_CAT_Talking_Texture			= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_TALKING_FRAME");
		_m_CAT_IDLE_Texture				= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_IDLE");
		_m_CAT_AUNCH_Texture			= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_AUNCH");
		_m_CAT_MEOW_Texture				= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_MEOW");
		_m_CAT_Talk_to_MrRAT_Texture	= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/CAT_MR_RAT");
		
		_m_RAT_WALK_Texture				= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/RAT_WALK");
		_m_RAT_PIN_Texture				= Resources.LoadAll<Texture2D>("GamePlay/CatFrames/RAT_PIN");
	}
	
	public	void	LoadFruitsFrames()
	{
		for(int i = 0; i < _mShapesOnBoardFramesTexture.Length; i ++)
		{
			// The frames are named 1 to 12, so i = 0 loads ".../Colors/1".
			_mShapesOnBoardFramesTexture[i] = Resources.Load<Texture2D>("GamePlay/ColorClass/Colors/"+ (i+1));
		}
	}

	public void LoadingBgSound() 	
	{
		// The scene must contain an object tagged BgSound that carries an AudioPlayer; Start and
		// Update use it.
		GameObject BgSound	= GameObject.FindGameObjectWithTag("BgSound");
		_mAudioPlayer		= BgSound.GetComponent<AudioPlayer>();
	}	

	private void Update () 			
	{
		// All scene logic pauses while the ad frame shows. Only the Escape check at the end runs
		// then.
		if(GameModel.mFrameAdShow == false)
		{
			if(isBannerAdShow == false)
			{
				isBannerAdShow = true;
			}
			
			if(mIsAndroidFullAdShow == false)
			{
				mIsAndroidFullAdShow = true;
				AddFullFrame.mBlockAddFrame	= false;
				GameModel.mFrameAdShow	= true;
				_AddFrame.StartFetchingAdd();
				isBannerAdShow	= false;
				InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
			}
			
			if(GameModel._isSoundEnabled == false)
			{
				_mAudioPlayer.StopSound();
				audio.Stop();
			}
			
			if(_mAudioPlayer.IsAudioPlaying == false && GameModel._isSoundEnabled == true)
			{
				_mAudioPlayer.PlaySound();
			}
			
			// With sound off no clip ever ends, so StartTeaching moves to colour 0 after 2 seconds
			// instead.
			if(GameModel._isSoundEnabled == false && _mSoundCounter <= 1)
			{
				StartCoroutine("StartTeaching", 2f);		
			}
			
			HandleInput();
			
			
			// With sound on, the end of the welcome clip plays the starter clip (counter 0 to 1),
			// and the end of the starter clip starts colour 0 (counter 1 to 2).
			if(audio.isPlaying == false && GameModel._isSoundEnabled == true)
			{
				switch(_mSoundCounter)
				{
				case 0:
					audio.clip			= _Starter_Sound;
					_mSoundCounter++;
					audio.Play();
					break;
				
				case 1:
					audio.clip			= _Alphabets_Sound[_mSoundCounter-1];
					mAlphabetsOnBoard_ID	= _mSoundCounter - 1;
					_mSoundCounter++;
					_mIsMoveAnimatedAlphabets	= true;
					
					if(GameModel._isSoundEnabled == true)
					{
						audio.Play();
					}
					break;
				}
			}
			
			// With sound on, the dance ends when the meow clip stops. With sound off,
			// UpadateMeowFrame ends it after one pass of the frames.
			if(mIsMeowSoundPlaying == true)
			{
				if(GameModel._isSoundEnabled && !audio.isPlaying)
				{
					mIsMeowSoundPlaying	= false;
					mIsButtonDisabled	= false;
					_mMeowFrameCounter	= 0;
				}else
				{
					StartCoroutine("UpadateMeowFrame", 0.03f);
				}
			}
		
			if(mIsMrRatStartWalking == true)
			{
				// The rat walks left by Scale.SetY(5f) each frame until it reaches the pin x. Then
				// pin frames play, and the first pin update starts the cat's aunch.
				if(mMrRatRect.x > mPin_MrRatRect.x)
				{
					mMrRatRect.x -= Scale.SetY(5f);
					StartCoroutine("UpdateMrRatFrame", 0.04f);
				}
				else
				{
					StartCoroutine("UpdateMrRat_Pin_Frame", 0.04f);
				}
			}
			
			// The sequence chains aunch, then the cat talking to the rat. With sound on, each
			// stage ends when its clip stops. With sound off, the frame coroutines end each stage
			// after one full pass.
			if(mIs_CAT_Aunch == true)
			{
				if(GameModel._isSoundEnabled == true)
				{
					if(!audio.isPlaying)
					{
						mIs_CAT_Aunch					= false;
						_m_CAT_AunchFrameCounter	= 0;
						mIs_CAT_MrRat_Talk				= true;
						audio.clip						= _MrRat_Sound;
						audio.Play();
					}
					else
					{
						StartCoroutine("Update_CAT_AUNCH_Frame", 0.04f);
					}
				}
				else
				{
					StartCoroutine("Update_CAT_AUNCH_Frame", 0.04f);
				}
			}
			else if(mIs_CAT_MrRat_Talk == true)
			{
				if(GameModel._isSoundEnabled == true)
				{
					if(!audio.isPlaying)
					{
						mIs_CAT_MrRat_Talk				   		= false;
						mIsButtonDisabled						= false;
						_m_CAT_Talk_MrRat_FrameCounter	= 0;
					}
					else
					{
						StartCoroutine("Update_MrRAT_TALK_Frame", 0.04f);
					}
				}
				else
				{
					StartCoroutine("Update_MrRAT_TALK_Frame", 0.04f);
				}
				
				// Once half the talk frames have played, the flipped rat rect moves right until it
				// passes Screen.width, and then the walk frame resets.
				if(_m_CAT_Talk_MrRat_FrameCounter >= _m_CAT_Talk_to_MrRAT_Texture.Length/2)
				{
					if(mMrRat_FLIP_Rect.x < Screen.width)
					{
						mMrRat_FLIP_Rect.x += Scale.SetY(5f);
						StartCoroutine("UpdateMrRatFrame", 0.04f);
					}
					else
					{
						_mMrRatWalkingFrameCounter	= 0;
					}
				}
			}
			
			// Idle frames tick about every 0.105 s during the intro clips, talking frames every
			// 0.333 s during colour clips, and idle frames every 0.08 s otherwise.
			if(_mSoundCounter < 2 && audio.isPlaying)
			{
				StartCoroutine("UpdateBellSantaFrame",	0.105f);
			}
			else if(_mSoundCounter >= 2 && audio.isPlaying)
			{
				StartCoroutine("UpdateSantaAlphaFrame",	0.333f);	
			}
			else
			{
				StartCoroutine("UpdateBellSantaFrame",	0.08f);
			}
			
			// Escape returns to the ClassChooser scene and frees unused assets.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				InitializeAddHandler._GoogleBannerTopAd.HideGoogleBanner();
				Application.LoadLevel ("ClassChooser");
				Resources.UnloadUnusedAssets();
				System.GC.Collect();
			}
		}
		// While the ad frame shows, Escape closes it and stops fetching, which resumes the scene
		// on the next frame.
		if(GameModel.mFrameAdShow	== true && _AddFrame != null)
		{
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					GameModel.mFrameAdShow = false;
					_AddFrame.StopFetchingAdd();
				}
		}
	}
	
	private	void	OnGUI()
	{
		DrawButtons	();
		
		// One cat image is drawn per frame, in priority order: aunch, talking to the rat, meow,
		// intro idle, talking while a colour clip plays, then idle.
		if(mIs_CAT_Aunch == true)
		{
			GUI.DrawTexture(m_CAT_AUNCH_RECT, _m_CAT_AUNCH_Texture[_m_CAT_AunchFrameCounter]);
		}
		else if(mIs_CAT_MrRat_Talk == true)
		{
			GUI.DrawTexture(mMrRatRect, _m_RAT_WALK_Texture[0]);
			GUI.DrawTexture(_m_CAT_Rect, _m_CAT_Talk_to_MrRAT_Texture[_m_CAT_Talk_MrRat_FrameCounter]);
		}	
		else if(mIsMeowSoundPlaying == true)
		{
			GUI.DrawTexture(_m_CAT_Rect, _m_CAT_MEOW_Texture[_mMeowFrameCounter]);	
		}
		else if(_mSoundCounter < 2)
		{
			GUI.DrawTexture(_m_CAT_Rect, _m_CAT_IDLE_Texture[_mSantaBellFrameCounter]);
		}
		else if(_mSoundCounter >= 2 && audio.isPlaying)
		{
			GUI.DrawTexture(_m_CAT_Rect, _m_CAT_Talking_Texture[mSantaAlphaFrameCounter]);	
		}
		else
		{
			GUI.DrawTexture(_m_CAT_Rect, _m_CAT_IDLE_Texture[_mSantaBellFrameCounter]);		
		}
		
	
		if(mIsMrRatStartWalking == true)
		{
			if(mMrRatRect.x > mPin_MrRatRect.x)
			{
				GUI.DrawTexture(mMrRatRect, _m_RAT_WALK_Texture[_mMrRatWalkingFrameCounter]);
			}else
			{
				GUI.DrawTexture(mPin_MrRatRect, _m_RAT_PIN_Texture[_mMrRatPinchFrameCounter]);	
			}
		}
		else if(mIs_CAT_Aunch == true && _mMrRatPinchFrameCounter == 0)
		{
			GUI.DrawTexture(mMrRatRect, _m_RAT_WALK_Texture[0]);
		}

		// From counter 2 the colour board frame is shown; before that, the title is shown.
		if(_mSoundCounter >= 2)
		{
			GUI.DrawTexture(_mShapesRect, _mShapesOnBoardFramesTexture[mAlphabetsOnBoard_ID]);
		}
		else
		{
			GUI.DrawTexture(mTitleRect, _mSantaTitleTexture);
		}

	}

	public void HandleInput()		
	{
		if(GameModel.mFrameAdShow == false)
		{
			if(mIsButtonDisabled == false)
			{
				_mLeftButton.HandleInput();
				_mRightButton.HandleInput();
				if((_mSoundCounter >= 2 && !audio.isPlaying) || mIsMrRatStartWalking || mIs_CAT_Aunch || mIs_CAT_MrRat_Talk || mIsMeowSoundPlaying)
				{
					_mRepeatButton.HandleInput();
				}
			}

			if(GameModel._isSoundEnabled == true)
			{
				mSound_OFF.HandleInput ();
			}else
			{
				mSound_ON.HandleInput ();
			}
			
			_mVideoButton.HandleInput ();
			
			if(mIsButtonDisabled == false)
			{
				_mMouseButton.HandleInput ();
				_mDanceButton.HandleInput();
			}
			
			_m_MORE_Button.HandleInput();

			
			if(mIsButtonMovesDown == true)
			{
				// While opening, all five buttons move down together and the strip follows until
				// it stops at Scale.SetY(40f).
				if(_mDanceButton.Y < m_BUTTONS_MAX_Y)
				{
					mSound_ON.Y		+= mButton_Speed;
					mSound_OFF.Y	+= mButton_Speed;
					_mVideoButton.Y	+= mButton_Speed;
					_mMouseButton.Y	+= mButton_Speed;
					_mDanceButton.Y	+= mButton_Speed;
					
					if(mStripRect.y < Scale.SetY(40f))
					{
						mStripRect.y		+= mButton_Speed;
					}
					else
					{
						mStripRect.y = Scale.SetY(40f);						
					}
				}else if(_mDanceButton.Y > m_BUTTONS_MAX_Y)
				{
					// An overshoot is snapped back. For example, if the dance button ends 3 past
					// MAX, all five buttons move up by 3.
					float difference = _mDanceButton.Y - m_BUTTONS_MAX_Y;
					mSound_ON.Y		-= difference;
					mSound_OFF.Y	-= difference;
					_mVideoButton.Y		-= difference;
					_mMouseButton.Y		-= difference;
					_mDanceButton.Y	-= difference;
					
					if(mStripRect.y != -Scale.SetY(201f))
					{
						mStripRect.y		= Scale.SetY(40f);
					}
				}
				else
				{
					// The menu is fully open, so the More button is shown again.
					if(mIsMoreButtonShow == false)
					{
						mIsMoreButtonShow = true;
					}
				}
			}
			else
			{
				if(mSound_ON.Y > m_BUTTONS_MIN_Y)
				{
					mSound_ON.Y		-= mButton_Speed;
					mSound_OFF.Y	-= mButton_Speed;
					_mVideoButton.Y		-= mButton_Speed;
					_mMouseButton.Y		-= mButton_Speed;
					_mDanceButton.Y	-= mButton_Speed;
					mStripRect.y		-= mButton_Speed;
				}
				else if(mSound_ON.Y < m_BUTTONS_MIN_Y)
				{
					float	difference = m_BUTTONS_MIN_Y - mSound_ON.Y;
					mSound_ON.Y		+= difference;
					mSound_OFF.Y	+= difference;
					_mVideoButton.Y		+= difference;
					_mMouseButton.Y		+= difference;
					_mDanceButton.Y	+= difference;
				}
				
				// Once the buttons rest at MIN, the strip slides up to -Scale.SetY(201f), and only
				// after that is the More button shown.
				if(mIsButtonMovesDown == false && mSound_ON.Y == m_BUTTONS_MIN_Y)
				{
					if(mStripRect.y > -Scale.SetY(201f))
					{
						mStripRect.y		-= mButton_Speed;
					}
					else if(mStripRect.y < -Scale.SetY(201f))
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

	/// <summary>
	/// Each started instance waits the delay, then advances the talking frame by one and wraps to 0
	/// at the end. Update starts one every frame while a colour clip plays.
	/// </summary>
	private	IEnumerator	UpdateSantaAlphaFrame(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(++mSantaAlphaFrameCounter == _m_CAT_Talking_Texture.Length)
		{
			mSantaAlphaFrameCounter = 0;
		}
        StopCoroutine("UpdateSantaAlphaFrame");
	}
	
	private	IEnumerator	UpdateBellSantaFrame(float delay)
	{
		yield return new WaitForSeconds(delay);
		if(++_mSantaBellFrameCounter == _m_CAT_IDLE_Texture.Length)
		{
			_mSantaBellFrameCounter = 0;
		}
        StopCoroutine("UpdateBellSantaFrame");
	}

	private IEnumerator UpadateMeowFrame(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// With sound off, one full pass of the meow frames ends the dance and re-enables the
		// buttons.
		if(++_mMeowFrameCounter == _m_CAT_MEOW_Texture.Length)
		{
			if(GameModel._isSoundEnabled == false)
			{
				mIsMeowSoundPlaying = false;
				mIsButtonDisabled	= false;
			}
			_mMeowFrameCounter	= 0;
		}
        StopCoroutine("UpadateMeowFrame");
	}

	private IEnumerator UpdateMrRatFrame(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		if(++_mMrRatWalkingFrameCounter == _m_RAT_WALK_Texture.Length)
		{
			_mMrRatWalkingFrameCounter	= 0;
		}
        StopCoroutine("UpdateMrRatFrame");
	}


	private IEnumerator UpdateMrRat_Pin_Frame(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// After the last pin frame the walk ends, and the rat rect moves right by Scale.SetX(10f).
		if(++_mMrRatPinchFrameCounter == _m_RAT_PIN_Texture.Length)
		{
			mIsMrRatStartWalking	= false;
			_mMrRatPinchFrameCounter	= 0;
			mMrRatRect.x += Scale.SetX(10f);
		}
		
		// The first pin update starts the aunch. It plays a random aunch clip, since Random.Range
		// with ints excludes the maximum, so any index from 0 to Length minus 1 can be picked.
		if(mIs_CAT_Aunch == false)
		{
			mIs_CAT_Aunch = true;
			if(GameModel._isSoundEnabled == true)
			{
				audio.clip	= _Aunch_Sound[Random.Range(0,_Aunch_Sound.Length)];
				audio.Play();
			}
		}
        StopCoroutine("UpdateMrRat_Pin_Frame");
	}

	private IEnumerator Update_CAT_AUNCH_Frame(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// One pass of the aunch frames starts the talk stage. With sound off it also ends the
		// aunch; with sound on, Update waits for the clip to end.
		if(++_m_CAT_AunchFrameCounter == _m_CAT_AUNCH_Texture.Length)
		{
			_m_CAT_AunchFrameCounter	= 0;
			mIs_CAT_MrRat_Talk				= true;
			
			if(GameModel._isSoundEnabled == false)
			{
				mIs_CAT_Aunch = false;
			}

		}
        StopCoroutine("Update_CAT_AUNCH_Frame");
	}
	
	private IEnumerator Update_MrRAT_TALK_Frame(float delay)
	{
		yield return new WaitForSeconds(delay);
		
		// With sound off, one pass of the talk frames ends the rat sequence and re-enables the
		// buttons.
		if(++_m_CAT_Talk_MrRat_FrameCounter == _m_CAT_Talk_to_MrRAT_Texture.Length)
		{
			_m_CAT_Talk_MrRat_FrameCounter	= 0;
			
			if(GameModel._isSoundEnabled == false)
			{
				mIs_CAT_MrRat_Talk = false;
				mIsButtonDisabled	= false;
			}
		}
        StopCoroutine("Update_MrRAT_TALK_Frame");
	}
	
	
	private	IEnumerator	StartTeaching(float delay)
	{
		yield return new WaitForSeconds(delay);

		// This only moves to colour 0 if nothing has advanced the counter during the wait.
		if(_mSoundCounter <= 1)
		{
			mAlphabetsOnBoard_ID	= 0;
			_mSoundCounter			= 2;
		}
        
        StopCoroutine("StartTeaching");
	}

	/// <summary>
	/// After the frame finishes drawing, this builds an Android ACTION_SEND intent with plain-text
	/// subject and body. It starts that intent from the current Unity activity, and the step is
	/// skipped in the editor.
	/// </summary>
	public IEnumerator	ShareScreenshot()
	{
		mIsProcessing = true;
		yield return new WaitForEndOfFrame();
		
		if (!Application.isEditor) {
			AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent"); 
			AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
			intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
			intentObject.Call<AndroidJavaObject>("setType", "text/plain");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TITLE"), "Share Via");
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
			intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), body);
			
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			currentActivity.Call ("startActivity", intentObject);
		}
		mIsProcessing = false;
		mIsShowButton = true;	
	}
	#endregion Function
}
