/*
 * Shows a full-screen framed banner ad over a black backdrop, either by handing off to a Google
 * interstitial or by fetching its own banner image from an ad server. Start reads PlayerPrefs and
 * the InitializeAddHandler flags to choose the mode, lays out the frame, close button and banner
 * slot, and requests a banner when no static banner texture exists yet. FixedUpdate consumes the
 * static isStartAddFetching flag to open the frame, polls touches while it is shown, and copies
 * the GIF player's texture once a GIF has loaded. Server data flows from
 * StartFetchingAdsURL_From_Server through WaitForRequest and GetAllUrlFromServer into
 * WaitForRequestTexture, which fills the static banner texture. The close button and the
 * interstitial's close callback both end the display through StopFetchingAdd.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;

public class AddFullFrame : MonoBehaviour, GoogleCallBack
{
	/// <summary>
	/// When true, OnGUI, HandleInput and OnApplicationPause return at once, so the frame is neither
	/// drawn nor reacts to touches or resume, while FixedUpdate still runs its flag, timer and GIF
	/// checks.
	/// </summary>
	public static bool mBlockAddFrame;
		
	/// <summary>
	/// Built only by LoadTexture, so it exists only in server mode; pressing it reaches
	/// StopFetchingAdd through ButtonCliked.
	/// </summary>
	private GuiButton mCloseButton;
	
    [SerializeField]
    private Texture2D _TextureDefaultAdd;
	private Texture2D _TextureFrame;	
	
	private Texture2D  mTextureDot;
	/// <summary>
	/// A 1x1 black texture built in Start and stretched over the captured screen size in OnGUI as
	/// the backdrop behind the frame.
	/// </summary>
	private Texture2D _TextureBlack;

    /// <summary>
    /// Static click target read by BannerTap; filled from the first part of the server response and
    /// readable or replaceable through ClickUrl.
    /// </summary>
    private static string mImageClickUrlDownLoded;

	/// <summary>
	/// mImageSHownUrl is the image that is downloaded and displayed, and it is pushed onto
	/// _WrapperAddImageUrl; mImageDownLodedUrl holds the second half of a response split on the
	/// "mmittag" marker, or null when there is no marker.
	/// </summary>
	private string mImageSHownUrl;
	private string mImageDownLodedUrl;
	
    private string mBannerClickurl;

	/// <summary>
	/// Rebuilt on every OnGUI pass and also used by HandleInput for hit testing, so a tap can only
	/// land on the banner after at least one draw.
	/// </summary>
	private Rect _BannerRect;
	private Rect _RectFrame;
	/// <summary>
	/// Captured once in Start from Screen; orientation checks, ScaleX and ScaleY all read these
	/// copies, so a rotation after Start keeps the earlier layout.
	/// </summary>
	private int _ScreenWidth;
	private int _ScreenHeight;
	/// <summary>
	/// mTextureWidth and mTextureHeight are the drawn banner size, mActualWidth and mActualHeight
	/// are the source texture's pixel size, and mBannerWidth and mBannerHeight are the slot inside
	/// the frame.
	/// </summary>
	private float mTextureWidth;
	private float mTextureHeight;
	private float mActualWidth;
	private float mActualHeight;
	private float mBannerWidth;
	private float mBannerHeight;
	/// <summary>
	/// True while a downloaded image was too small to show and the GIF player is loading the same
	/// URL; FixedUpdate polls the player only while this is set.
	/// </summary>
	private bool _isAddGif;
	
	private string Str = string.Empty;
		
    //general
    private float _NextAddfecthingTime;
    private float _CurrentTime;
	
    /// <summary>
    /// Static, so a texture loaded by one instance is reused by the next; Start skips the server
    /// request when it is already non-null.
    /// </summary>
    private static Texture2D mBannerTexture=null;
	private Vector2 mBannerPosition;

	/// <summary>
	/// Gates both drawing in OnGUI and input polling in FixedUpdate; set by StartFetchingAdd and
	/// cleared by StopFetchingAdd.
	/// </summary>
	public bool isSHowingFrameAdd;

	/// <summary>
	/// Setting this to true makes the next FixedUpdate open the frame exactly once, because
	/// FixedUpdate clears it before calling StartFetchingAdd.
	/// </summary>
	public static bool isStartAddFetching;

	public static Texture2D TextureFrameBanner
	{
		set
		{
			mBannerTexture = value;
		}
		get
		{
			return mBannerTexture;
		}
	}
	
	/// <summary>
	/// Writes replace the target that the next BannerTap opens.
	/// </summary>
	public static string ClickUrl
	{
		set
		{
			mImageClickUrlDownLoded = value;
		}
		get
		{
			return mImageClickUrlDownLoded;
		}
	}

    void Start()
    {
        // A stored "AdsId" of "2" makes Start return before anything is set up, so no layout,
        // black texture or server request is made.
        mAdsId = PlayerPrefs.GetString("AdsId", "0");
        if (mAdsId == "2")
            return;
        
        // Any exception here is swallowed; for example, when no object carries the "AddGif" tag,
        // GetComponent throws and LoadTexture and the server request are skipped.
        try
        {
            // Raised before the mode checks, so the next FixedUpdate tries to open the frame in
            // Google mode as well.
            isStartAddFetching = true;
            if (!InitializeAddHandler.mIsApplicationFullVersion && InitializeAddHandler.mIsAddsAtBanner)
            {
                _TextureBlack = new Texture2D(1, 1);
                _TextureBlack.SetPixel(0, 0, Color.black);
                _TextureBlack.Apply();

                // In Google mode no layout or server request is made, because the interstitial
                // does its own display.
                if (!InitializeAddHandler._isAddRequestFromGoogle)
                {
                    _ScreenWidth = Screen.width;
                    _ScreenHeight = Screen.height;

                    _NextAddfecthingTime = InitializeAddHandler.mAdsChangeDuration;
                    GameObject mGameobject = GameObject.FindGameObjectWithTag("AddGif");

                    _gifAnimation = mGameobject.GetComponent<zneGifAnimation>();

                    // LoadTexture has to come first because it fills mBannerWidth and
                    // mBannerHeight, which SetSizeOfBanner later scales against.
                    LoadTexture();
                    if (mBannerTexture == null)
                    {
                        StartFetchingAdsURL_From_Server();
                    }
                }
            }
        }
        catch (Exception ex)
        {

        }
    }
	
    /// <summary>
    /// Loads the portrait or landscape frame texture, centres it on screen, places the close button
    /// in a corner and sets the banner slot inside it. For example, on a 480x800 portrait screen
    /// ScaleX and ScaleY return their input, so a 400x600 frame lands at (40, 100), and the slot is
    /// 380 by 488 at (50, 110). Exceptions are swallowed, leaving whatever layout had been set.
    /// </summary>
    private void LoadTexture()
    {
        try
        {

            mCloseButton = new GuiButton("Add/x", 0.0F, 0.0F, 1, false);

            // A square screen takes the landscape frame here, yet ScaleX and ScaleY use their
            // portrait divisors for it, because they test width greater than height.
            if (_ScreenWidth < _ScreenHeight) // Portrait
            {
                _TextureFrame = Resources.Load("Add/frameportrait", typeof(Texture2D)) as Texture2D;
				float frameWidth = ScaleX(_TextureFrame.width);
				float frameHeight=ScaleY(_TextureFrame.height);
				_RectFrame = new Rect((_ScreenWidth - frameWidth) / 2f, (_ScreenHeight - frameHeight) / 2f, frameWidth,frameHeight);

				// Bottom-right corner of the frame, inset by 7 scaled units on each side.
				float cx = _RectFrame.x + _RectFrame.width - mCloseButton.Width-ScaleX(7.0f);
				float cy = _RectFrame.y + _RectFrame.height - mCloseButton.Height-ScaleY(7.0f);
                mCloseButton.X = cx;
                mCloseButton.Y = cy;

				// The slot keeps a 10-unit margin at left and top and gives up 112 units of
				// height, leaving a band at the bottom where the close button sits.
				SetBannerSizeAndPosition(frameWidth-ScaleX(20.0f), frameHeight-ScaleY(112.0f), _RectFrame.x + ScaleX(10.0f), _RectFrame.y + ScaleY(10.0f));         
            }
            else //Landscape
            {
                _TextureFrame = Resources.Load("Add/framelandscape", typeof(Texture2D)) as Texture2D;
				// The landscape frame is drawn 80 units wider and 100 units taller than its
				// texture, all in scaled units.
				float frameWidth=ScaleX(_TextureFrame.width)+ScaleX(80.0f);
				float frameHeight=ScaleY(_TextureFrame.height)+ScaleY(100.0f);
				_RectFrame = new Rect((_ScreenWidth - frameWidth) / 2f, (_ScreenHeight - frameHeight) / 2f, frameWidth,frameHeight);

				float cx = _RectFrame.x + _RectFrame.width - mCloseButton.Width-ScaleX(7.0f);
				// In landscape the close button sits at the top-right corner instead.
				float cy = _RectFrame.y+ScaleY(7.0f);
                mCloseButton.X = cx;
                mCloseButton.Y = cy;

				// Here the slot gives up 112 units of width, leaving a column on the right for the
				// close button.
				SetBannerSizeAndPosition(frameWidth-ScaleX(112.0f), frameHeight-ScaleY(20.0f), _RectFrame.x + ScaleX(10.0f), _RectFrame.y + ScaleY(10.0f));
            }
            // Subscribed once per LoadTexture call, on the button created at the top of this
            // method.
            mCloseButton.ButtonPressedEvent += ButtonCliked;
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Marks the frame as showing and restarts the interval timer. In Google mode it shows the
    /// interstitial only if one is flagged loaded, registering this object so that closedCallBack
    /// ends the frame; otherwise it ends the frame at once. In server mode it only sets the flag,
    /// and OnGUI draws whatever banner is loaded.
    /// </summary>
    public void StartFetchingAdd()
    {
        try
        {
            if (!InitializeAddHandler.mIsApplicationFullVersion && InitializeAddHandler.mIsAddsAtBanner)
            {
                isSHowingFrameAdd = true;
                _CurrentTime = Time.time;

                if (InitializeAddHandler._isAddRequestFromGoogle)
                {
                    if (InitializeAddHandler._GoogleIntertitalFullAd._isGoogleInterstitialLoaded)
                    {
                        InitializeAddHandler._GoogleIntertitalFullAd.mCallBack = this;
                        InitializeAddHandler._GoogleIntertitalFullAd.ShowInterstitialAd();
                    }
                    else
                    {
                        StopFetchingAdd();
                    }
                }
            }
        }
        catch (Exception ex)
        {
        }
    }

    /// <summary>
    /// Clears GameModel.mFrameAdShow and the showing flag. When an interstitial is flagged loaded,
    /// it also detaches this callback and asks for a new interstitial, and it does this in server
    /// mode too.
    /// </summary>
    public void StopFetchingAdd()
    {
        try
        {
            GameModel.mFrameAdShow = false;
            if (InitializeAddHandler._GoogleIntertitalFullAd._isGoogleInterstitialLoaded)
            {
                InitializeAddHandler._GoogleIntertitalFullAd.mCallBack = null;
                InitializeAddHandler._GoogleIntertitalFullAd.RequestGoogleAdd();
            }
            isSHowingFrameAdd = false;
        }
        catch (Exception ex)
        {

        }
    }
	/// <summary>
	/// Called by the interstitial through the GoogleCallBack interface once it is closed.
	/// </summary>
	public void closedCallBack()
	{
		StopFetchingAdd();
	}

    /// <summary>
    /// The button id is ignored, because the frame has only one button.
    /// </summary>
    private void ButtonCliked(int id)
    {
        StopFetchingAdd();
    }

    /// <summary>
    /// Draws the backdrop, frame, banner and close button in that order, so each later layer covers
    /// the earlier ones. GUI.depth -1 puts this layer in front of OnGUI code with a higher depth.
    /// </summary>
    private void OnGUI()
    {
        try
        {
            if (mBlockAddFrame)
                return;
            
            if (isSHowingFrameAdd)
            {
                GUI.depth = -1;
                GUI.DrawTexture(new Rect(0, 0, _ScreenWidth, _ScreenHeight), _TextureBlack);
             

                if (!InitializeAddHandler._isAddRequestFromGoogle)
                {
                    // A banner smaller than the slot is centred vertically but stays left-aligned;
                    // for example, a 100-high texture in a 488-high slot is moved down by 194. Its
                    // width is truncated to a whole number.
                    if ((mTextureWidth < mBannerWidth ) ||( mTextureHeight < mBannerHeight))
                    {
                        _BannerRect = new Rect(mBannerPosition.x, mBannerPosition.y + (mBannerHeight - mTextureHeight) / 2f, (int)mTextureWidth, mTextureHeight);
                    }
                    else
                    {
                        _BannerRect = new Rect(mBannerPosition.x, mBannerPosition.y, mTextureWidth, mTextureHeight);
                    }

                    GUI.DrawTexture(_RectFrame, _TextureFrame);                 
                    if (mBannerTexture != null)
                    {
                        GUI.DrawTexture(_BannerRect, mBannerTexture);
                    }
                    else
                    {
                        GUI.DrawTexture(_BannerRect, _TextureDefaultAdd);
                    }

                    // Drawn last, so the button appears above the banner image.
                    mCloseButton.OnGui();
                }
            }
        }
        catch (Exception ex)
        {

        }
    }
	
	/// <summary>
	/// On resume, while a GIF load is still pending, the GIF is dropped in favour of the bundled
	/// "Add/baner" resource. A fallback click target is set, the timer restarts and a new banner is
	/// requested from the server.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
        try
        {
            if (mBlockAddFrame)
                return;
            
            UnityEngine.Debug.Log("pause=" + pauseStatus);

            if (!InitializeAddHandler.mIsApplicationFullVersion && InitializeAddHandler.mIsAddsAtBanner && !InitializeAddHandler._isAddRequestFromGoogle)
            {
                if (!(pauseStatus) && _isAddGif)
                {
                    UnityEngine.Debug.Log("puse false");
                    _isAddGif = false;
                    mBannerTexture = Resources.Load("Add/baner", typeof(Texture2D)) as Texture2D;
                    SetSizeOfBanner();
                    _CurrentTime = Time.time;

                    mImageClickUrlDownLoded = "http://ads.example/UC.ASPX?type=3";
                    mImageClickUrlDownLoded = "http://ads.example/UC.ASPX?type=2";
                    StartFetchingAdsURL_From_Server();
                }
            }
        }
        catch (Exception ex)
        {

        }

	}

    /// <summary>
    /// Runs touch handling while the frame is shown, then opens the frame when asked, runs the
    /// interval timer, and watches the GIF player in server mode.
    /// </summary>
    private void FixedUpdate()
    {
        try
        {
            if (isSHowingFrameAdd)
            {
                HandleInput();
            }

            if (!InitializeAddHandler._isAddRequestFromGoogle)
            {
                if (isStartAddFetching)
                {
                    isStartAddFetching = false;
                    // Resizing first makes the banner dimensions match the current texture before
                    // the frame is first drawn.
                    SetSizeOfBanner();
                    StartFetchingAdd();
                }

                if (!InitializeAddHandler.mIsApplicationFullVersion && InitializeAddHandler.mIsAddsAtBanner)
                {
                    // Restarts the interval once mAdsChangeDuration seconds have passed since
                    // _CurrentTime; for example, with 30 and a start at 10, it fires at Time.time
                    // 40.
                    if (_NextAddfecthingTime <= Time.time - _CurrentTime)
                    {                        
                        _CurrentTime = Time.time;
                       UnityEngine.Debug.Log("Start downloaing");
                    }
                }

                // _isAddGif stays true on success, so the material's main texture is copied and
                // resized again on every FixedUpdate.
                if (_isAddGif && _gifAnimation._clip.GetStatus() == zneGIF.Clip.STATUS.DONE)
                {

                    if (_gifAnimation._clip.GetError() == null)
                    {
                        if (_gifAnimation.gameObject.renderer.materials.Length > 0)
                        {
                            mBannerTexture = _gifAnimation.gameObject.renderer.materials[0].mainTexture as Texture2D;
                            SetSizeOfBanner();
                        }
                    }
                    else
                    {
                        // On a GIF error the default texture becomes the banner without a resize,
                        // so the previous drawn size is kept.
                        _isAddGif = false;
                        mBannerTexture = _TextureDefaultAdd;
                        mImageClickUrlDownLoded = "http://ads.example/UC.ASPX?type=3";
                        mImageClickUrlDownLoded = "http://ads.example/UC.ASPX?type=2";
                    }
                }
            }
            else
            {
                // In Google mode the flag only triggers the interstitial path of StartFetchingAdd.
                if (isStartAddFetching)
                {
                    isStartAddFetching = false;
                    StartFetchingAdd();
                }
            }
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Reads only the first touch and acts when it ends, calling BannerTap when the touch lies in
    /// the banner rect but outside the close button. The close button then processes the same input
    /// itself.
    /// </summary>
    private void HandleInput()
    {
        if (mBlockAddFrame)
            return;

        if (!InitializeAddHandler._isAddRequestFromGoogle)
        {
            if (Input.touchCount > 0)
            {
                Touch touch0 = Input.GetTouch(0);
                // Unity touch positions count up from the bottom while GUI rects count down from
                // the top; with Screen.height 800, a touch at y 700 becomes 100.
                var currentPos = new Vector2(touch0.position.x, Screen.height - touch0.position.y);

                switch (touch0.phase)
                {
                    case TouchPhase.Began:
                        break;

                    case TouchPhase.Ended:

                        if (_BannerRect.Contains(currentPos))
                        {
                            if (!mCloseButton.RectButton.Contains(currentPos))
                            {
                                BannerTap();
                            }
                        }
                        break;
                }
            }
            mCloseButton.HandleInput();
        }
    }
	
    /// <summary>
    /// Fits the banner into the slot. An image at least twice as wide as it is tall keeps its
    /// aspect at slot width; in landscape it is also widened by 80 scaled units and its height
    /// grown by 140 percent. Any other image is stretched to fill the slot. For example, a 320x50
    /// image in a 380-wide portrait slot draws 380 by 59.375. A null texture leaves every size
    /// unchanged.
    /// </summary>
    private void SetSizeOfBanner()
    {
        try
        {

            if (mBannerTexture == null)
                return;

            mActualWidth = mBannerTexture.width;
            mActualHeight = mBannerTexture.height;

            if (mActualWidth >= (mActualHeight * 2.0f))
            {
				if(_ScreenWidth > _ScreenHeight)
				{
	                mTextureWidth = mBannerWidth + ScaleX(80.0f); 
					mTextureHeight = (mBannerWidth / mActualWidth) * mActualHeight;
					// Adding 140 percent makes the total 2.4 times the fitted height; for example,
					// with a 500-wide slot and a 320x50 image, 78.125 becomes 187.5.
					mTextureHeight += (mTextureHeight * 140) / 100;
				}
				else
				{
	                mTextureWidth = mBannerWidth;
					mTextureHeight = (mBannerWidth / mActualWidth) * mActualHeight;
				}
            }
            else
            {
                mTextureWidth = mBannerWidth;
                mTextureHeight = mBannerHeight;
            }
        }
        catch (Exception ex)
        {

        }
    }
	
    /// <summary>
    /// Stores the slot and applies the same fitting rules as SetSizeOfBanner. Before any texture
    /// has been measured, mActualWidth or mActualHeight is zero, so the banner simply fills the
    /// slot.
    /// </summary>
    public void SetBannerSizeAndPosition(float w, float h, float x, float y)
    {
        mBannerWidth = w;
        mBannerHeight = h;

        if ((mActualWidth == 0) || (mActualHeight == 0))
        {
            mTextureWidth = w;
            mTextureHeight = h;
        }
		else if (mActualWidth >= (mActualHeight*2.0f))
        {
			if(_ScreenWidth > _ScreenHeight)
			{
                mTextureWidth = mBannerWidth + ScaleX(80.0f);  
				mTextureHeight = (mBannerWidth / mActualWidth) * mActualHeight;
				mTextureHeight += (mTextureHeight*140)/100;
			}
			else
			{
                mTextureWidth = mBannerWidth;
				mTextureHeight = (mBannerWidth / mActualWidth) * mActualHeight;
			}
        }
        else
        {
            mTextureWidth = mBannerWidth;
            mTextureHeight = mBannerHeight;
        }
        // Top-left corner of the slot; OnGUI derives the drawn rect from it on every pass.
        mBannerPosition = new Vector2(x, y);
    }

    /// <summary>
    /// Builds a GET query from device and app values in InitializeAddHandler, plus the tails of the
    /// last two click and image URLs kept in the shared lists, then starts the request in a
    /// coroutine. Exceptions are swallowed, so a failure leaves no request running.
    /// </summary>
    private void StartFetchingAdsURL_From_Server()
    {
        try
        {
			
            String url = "http://www.ads.example/adsserver/android/get_largebanner_android.aspx?";
            // _Requesting server for add  
            DateTime u = DateTime.Now;
            // Ticks are 100-nanosecond units, so dividing by 10000 gives milliseconds counted from
            // year 1 in local time, not from the Unix epoch.
            long uepoch = u.Ticks / 10000;
            string time = "" + uepoch;
            // The post-increment sends the counter's value before it is raised, so each request
            // moves the shared count up by one. Metadata and IMEI are appended without escaping,
            // and orientation is always sent as "p".
            url = url + "&packagename=" + WWW.EscapeURL(InitializeAddHandler.mPackageName) + "&id=" + WWW.EscapeURL(InitializeAddHandler.mBlockPageName)+ "&metadata=" + InitializeAddHandler.metadata + "&count=" + InitializeAddHandler.addFetchingCount++ + "&time=" + time + "&imei=" + InitializeAddHandler.IMEI + "&width=" + InitializeAddHandler.mScreenWidth + "&height=" + InitializeAddHandler.mScreenHeight + "&adsstatus=" + InitializeAddHandler.mBlockStatus + "&pos=" + InitializeAddHandler.mAddPosition + "&api=" + InitializeAddHandler.mAPiVersion + "&unity=1&clientid=" + InitializeAddHandler.mActiveClient + "&model=" + WWW.EscapeURL(InitializeAddHandler._DeviceModel) + "&os=" + WWW.EscapeURL(InitializeAddHandler._OperatingSystem) + "&aid=" + WWW.EscapeURL(InitializeAddHandler.mDeviceId) + "&orientation=p";

            // Each list slot sends its length and its last 30 characters; an empty entry sends
            // length 0 and the literal null. For example, a 45-character URL gives length1=45 and
            // characters 15 through 44.
            if (InitializeAddHandler._WrapperAddTargetUrl.Count > 0)
            {
                if (!string.IsNullOrEmpty(InitializeAddHandler._WrapperAddTargetUrl[0]))
                {
                    int _length = InitializeAddHandler._WrapperAddTargetUrl[0].Length;
                    url = url + "&length1=" + _length;

                    string _subUrl = string.Empty;
                    if (_length >= 30)
                    {
                        _subUrl = InitializeAddHandler._WrapperAddTargetUrl[0].Substring(_length - 30, 30);
                    }
                    else
                    {
                        _subUrl = InitializeAddHandler._WrapperAddTargetUrl[0].Substring(0, _length);
                    }
                    UnityEngine.Debug.Log("suburl=" + _subUrl);
                    url = url + "&clickurl1=" + WWW.EscapeURL(_subUrl);
                }
                else
                {
                    url = url + "&length1=" + 0 + "&clickurl1=null";
                    
                }
            }
            else
            {
                // With an empty list both slots are written here, and the Count > 1 and Count > 0
                // tests below both fail, so nothing is added twice.
                url = url + "&length1=" + 0 + "&clickurl1=null&length2=" + 0 + "&clickurl2=null";                
            }

            if (InitializeAddHandler._WrapperAddTargetUrl.Count > 1)
            {
                if (!string.IsNullOrEmpty(InitializeAddHandler._WrapperAddTargetUrl[1]))
                {
                    int _length = InitializeAddHandler._WrapperAddTargetUrl[1].Length;
                    url = url + "&length2=" + _length;

                    string _subUrl = string.Empty;
                    if (_length >= 30)
                    {
                        _subUrl = InitializeAddHandler._WrapperAddTargetUrl[1].Substring(_length - 30, 30);
                    }
                    else
                    {
                        _subUrl = InitializeAddHandler._WrapperAddTargetUrl[1].Substring(0, _length);
                    }
                    UnityEngine.Debug.Log("suburl" + _subUrl);
                    url = url + "&clickurl2=" + WWW.EscapeURL(_subUrl);

                }
                else
                {
                    url = url + "&length2=" + 0 + "&clickurl2=null";
                }
            }
            else if (InitializeAddHandler._WrapperAddTargetUrl.Count > 0)
            {
                url = url + "&length2=" + 0 + "&clickurl2=null";
            }

            // Image URLs follow the same tail-of-30 rule, but no lengths are sent for them.
            if (InitializeAddHandler._WrapperAddImageUrl.Count > 0)
            {
                if (!string.IsNullOrEmpty(InitializeAddHandler._WrapperAddImageUrl[0]))
                {
                    int _length = InitializeAddHandler._WrapperAddImageUrl[0].Length;
                    string _subUrl = string.Empty;
                    if (_length >= 30)
                    {
                        _subUrl = InitializeAddHandler._WrapperAddImageUrl[0].Substring(_length - 30, 30);
                    }
                    else
                    {
                        _subUrl = InitializeAddHandler._WrapperAddImageUrl[0].Substring(0, _length);
                    }
                    UnityEngine.Debug.Log("suburl=" + _subUrl);
                    url = url + "&imageurl1=" + WWW.EscapeURL(_subUrl);
                }
                else
                {
                    url += "&imageurl1=null";
                }
            }
            else
            {
                url += "&imageurl1=null&imageurl2=null";
            }

            if (InitializeAddHandler._WrapperAddImageUrl.Count > 1)
            {
                if (!string.IsNullOrEmpty(InitializeAddHandler._WrapperAddImageUrl[1]))
                {
                    int _length = InitializeAddHandler._WrapperAddImageUrl[1].Length;
                    string _subUrl = string.Empty;
                    if (_length >= 30)
                    {
                        _subUrl = InitializeAddHandler._WrapperAddImageUrl[1].Substring(_length - 30, 30);
                    }
                    else
                    {
                        _subUrl = InitializeAddHandler._WrapperAddImageUrl[1].Substring(0, _length);
                    }
                    UnityEngine.Debug.Log("suburl" + _subUrl);
                    url = url + "&imageurl2=" + WWW.EscapeURL(_subUrl);

                }
                else
                {
                    url += "&imageurl2=null";
                }
            }
            else if (InitializeAddHandler._WrapperAddImageUrl.Count > 0)
            {
                url += "&imageurl2=null";
            }

            UnityEngine.Debug.Log(url);
            // The WWW request starts on construction; the coroutine only waits for it.
            WWW www = new WWW(url.Trim());

            StartCoroutine(WaitForRequest(www));
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Yields until the request finishes. A successful body goes to GetAllUrlFromServer, while
    /// errors are only logged, with no retry.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        // check for errors
        if (www.error == null)
        {
            string result = www.text;
            UnityEngine.Debug.Log("WWW Ok!: " + www.text);
            GetAllUrlFromServer(result);
        }
        else
        {
            UnityEngine.Debug.Log("WWW Ok!: " + www.text);
            UnityEngine.Debug.Log("WWW Error: hello " + www.error);
        }
    }
    /// <summary>
    /// Expects parts separated by "&lt;br/&gt;", with empty parts dropped: the first part is the
    /// click target and the second is the image URL. For example, "A&lt;br/&gt;B" sets click A and
    /// image B. Each shared list keeps the newest entry first and at most two entries. With fewer
    /// than two parts, the click target is already stored before the index exception is swallowed.
    /// </summary>
    private void GetAllUrlFromServer(string result)
    {
        try
        {
            string[] des = { "<br/>" };
            string[] split = result.Split(des, System.StringSplitOptions.RemoveEmptyEntries);

            mImageClickUrlDownLoded = split[0];
           UnityEngine.Debug.Log(mImageClickUrlDownLoded);
            InitializeAddHandler._WrapperAddTargetUrl.Insert(0, mImageClickUrlDownLoded);
            if (InitializeAddHandler._WrapperAddTargetUrl.Count > 2)
            {
                InitializeAddHandler._WrapperAddTargetUrl.RemoveAt(InitializeAddHandler._WrapperAddTargetUrl.Count - 1);
            }

            // A second part containing "mmittag" splits into the image to show, taken before the
            // marker, and a second URL, taken after it, which is requested separately.
            if (split[1].Contains("mmittag"))
            {
                UnityEngine.Debug.Log("Contains mmittag");

                string[] split1 = { "mmittag" };
                string[] url_Split = split[1].Split(split1, System.StringSplitOptions.RemoveEmptyEntries);
                mImageSHownUrl = url_Split[0];
                UnityEngine.Debug.Log("Image Url" + mImageSHownUrl);


                mImageDownLodedUrl = url_Split[1];
                UnityEngine.Debug.Log("second Image Url" + mImageDownLodedUrl);
                WWW mBannerRequset = new WWW(mImageDownLodedUrl);
                StartCoroutine(RequsetmmitTagTexture(mBannerRequset));
            }
            else
            {
                mImageDownLodedUrl = null;
                mImageSHownUrl = split[1];
            }

            InitializeAddHandler._WrapperAddImageUrl.Insert(0, mImageSHownUrl);
            if (InitializeAddHandler._WrapperAddImageUrl.Count > 2)
            {
                InitializeAddHandler._WrapperAddImageUrl.RemoveAt(InitializeAddHandler._WrapperAddImageUrl.Count - 1);
            }            
            // The shown image is downloaded and turned into the banner by WaitForRequestTexture.
            WWW www = new WWW(mImageSHownUrl);
            StartCoroutine(WaitForRequestTexture(www));
        }
        catch (Exception ex)
        {

        }
    }

    IEnumerator RequsetmmitTagTexture(WWW www)
    {
        yield return www;
    }

    /// <summary>
    /// Loads the image into a 4x4 DXT1 texture, which LoadImageIntoTexture resizes to the image. An
    /// image smaller than 30 in both dimensions is handed to the GIF player by URL, and the current
    /// banner is kept. For example, a 16x16 image goes to the GIF player, while a 320x50 image
    /// becomes the banner because its width is not under 30. The dimensions are also saved under
    /// "AddDetails" in PlayerPrefs.
    /// </summary>
    IEnumerator WaitForRequestTexture(WWW www)
    {
        yield return www;                       // wait until the download is done
        try
        {
            if (www.error == null)
            {
                Texture2D BannerTexture = new Texture2D(4, 4, TextureFormat.DXT1, false);
                www.LoadImageIntoTexture(BannerTexture);
                PlayerPrefs.SetString("AddDetails", "width  " + BannerTexture.width + " <br/> Height  " + BannerTexture.height);
                if (BannerTexture.width < 30 && BannerTexture.height < 30)
                {
                    _isAddGif = true;
                    _gifAnimation.LoadGifClipByUrl(www.url);
                }
                else
                {
                    mBannerTexture = BannerTexture;
                    _isAddGif = false;
                }

                SetSizeOfBanner();

            UnityEngine.Debug.Log("WWW Ok!: " + www.text);
            }
            else
            {
            UnityEngine.Debug.Log("WWW Ok!: " + www.text);
            UnityEngine.Debug.Log("WWW Error: hello " + www.error);
            }
        }
        catch
        {

        }
        StopCoroutine("WaitForRequestTexture");
    }
	
	/// <summary>
	/// Time of the last accepted banner tap; zero means there has been none.
	/// </summary>
	private float mClickTime = 0f;
	
    private void BannerTap()
    {
        if ((Time.time - mClickTime) <= 2.0f && mClickTime != 0f)
            return;

		// Recorded before the open is attempted, so a tap that fails still starts the 2-second
		// window.
		mClickTime = Time.time;
		
        try
        {
            if (string.IsNullOrEmpty(mImageClickUrlDownLoded))
            {
                
                String mClickUrl = "http://ads.example/UC.ASPX?type=3";                
                mClickUrl = "http://ads.example/UC.ASPX?type=2";
                Application.OpenURL(mClickUrl);
                return;
            }

            mBannerClickurl = mImageClickUrlDownLoded;
            try
            {
                if (mBannerClickurl.EndsWith("_elnonor"))
                {
                    // Removes the 8-character suffix, and the remainder is opened as it is.
                    mBannerClickurl = mImageClickUrlDownLoded.Substring(0, mImageClickUrlDownLoded.Length - 8);
                    Application.OpenURL(mBannerClickurl);
                }
                else if (mBannerClickurl.EndsWith("_call"))
                {
                    mBannerClickurl = mImageClickUrlDownLoded.Substring(0, mImageClickUrlDownLoded.Length - 5);
                    Application.OpenURL("tel://" + mBannerClickurl);
                }
                else if (mBannerClickurl.EndsWith("_SMS"))
                {
                    mBannerClickurl = mImageClickUrlDownLoded.Substring(0, mImageClickUrlDownLoded.Length - 4);
                    string[] des = { "#_#" };
                    // Only the text before the first "#_#" is used as the message target.
                    string[] split = mBannerClickurl.Split(des, System.StringSplitOptions.RemoveEmptyEntries);
                    Application.OpenURL("sms: " + split[0]);
                }
                else
                {
                    Application.OpenURL(mBannerClickurl);
                }
            }
            catch (Exception ex)
            {

            }
        }
        catch (Exception ex)
        {

        }
    }

    /// <summary>
    /// Scales a horizontal size against an 800-wide layout in landscape and a 480-wide layout
    /// otherwise; for example, on a 1600-wide landscape screen ScaleX(10) gives 20.
    /// </summary>
    private float ScaleX(float x)
    {
        if (_ScreenWidth > _ScreenHeight)
        {
            return x * _ScreenWidth / 800.0f;
        }
        else
        {
            return x * _ScreenWidth / 480.0f;
        }
    }

    /// <summary>
    /// Scales a vertical size against 480 in landscape and 800 otherwise; for example, on a
    /// 1600-high portrait screen ScaleY(7) gives 14.
    /// </summary>
    private float ScaleY(float y)
    {
        if (_ScreenWidth > _ScreenHeight)
        {
            return y * _ScreenHeight / 480.0f;
        }
        else
        {
            return y * _ScreenHeight / 800.0f;
        }
    }

    /// <summary>
    /// Found in Start through the "AddGif" tag; it loads small images as GIF clips, and FixedUpdate
    /// reads its clip status and material texture.
    /// </summary>
    private zneGifAnimation _gifAnimation;
    /// <summary>
    /// Read from the "AdsId" preference in Start, where a value of "2" stops all setup.
    /// </summary>
    private string mAdsId;
}
