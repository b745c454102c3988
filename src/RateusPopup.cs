/*
 * A rate-us overlay shown while IsRateUsShow is true: a full-screen background, a blinking star,
 * and like and suggestion buttons. The constructor loads the textures and builds both GuiButtons,
 * so the owner creates it with new and calls HandleInput and OnGui every frame. Like opens the
 * store page for InitializeAddHandler.mPackageName, and suggestion opens a mail draft. Both store
 * "rate" as 1000 in PlayerPrefs and close the popup, and Escape also closes it.
 */
using UnityEngine;

public class RateusPopup: MonoBehaviour
{
    private Texture2D[] _TextureStar = new Texture2D[2];

    private Texture2D _TexturePopup;
    private Texture2D _BlackBg;

    private GuiButton _ButtonLike;
    private GuiButton _ButtonSuggestion;

    private Rect _RectPopup;
    private Rect _RectStar;
    private int _StarIndex;
    private int _ScreenWidth;
    private int _ScreenHeight;

    private bool _isRateUsPopupShow;
    
    //Constructor
    public RateusPopup()
    {
        _isRateUsPopupShow = false;

        _ScreenWidth = Screen.width;
        _ScreenHeight = Screen.height;

        _TexturePopup = Resources.Load("RateUs/bg", typeof(Texture2D)) as Texture2D;
        for (int i = 0 ; i<2; i++)
        {
            _TextureStar[i] = Resources.Load("RateUs/star" + (i + 1), typeof(Texture2D)) as Texture2D;
        }
      

        _RectPopup = new Rect(0, 0, Screen.width, Screen.height);
        // The star's position and size are in 800x480 design units, as are the button positions
        // below.
        _RectStar = new Rect(Scale.SetX(445), Scale.SetY(164), Scale.SetX(_TextureStar[0].width), Scale.SetY(_TextureStar[0].height));

        // Both buttons share id 1; each has its own handler, so the id is never used to tell them
        // apart.
        _ButtonLike = new GuiButton("RateUs/like",393, 393, 1 , false);
        _ButtonSuggestion = new GuiButton("RateUs/suggestion",570, 393, 1 , false);
        
        _ButtonLike.ButtonPressedEvent +=new GuiButton.ButtonPressed(ButtonLikeCliked);
        _ButtonSuggestion.ButtonPressedEvent +=new GuiButton.ButtonPressed(ButtonSuggestionClick);
    }

    public bool IsRateUsShow
    {
        get
        {
            return _isRateUsPopupShow;
        }
        set
        {
            _isRateUsPopupShow = value;
        }
    }

    void ButtonLikeCliked(int id)
    {
        // The bottom banner is hidden only when the game is playing or over before the app leaves
        // for the store.
        if (GameModel._GameState == GameModel.GameState.GameStateGameOver || GameModel._GameState == GameModel.GameState.GameStatePlaying)
        {
            InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
        }
        PlayerPrefs.SetInt("rate", 1000);
        string url = "market://details?id="+InitializeAddHandler.mPackageName;
        Application.OpenURL(url);
        IsRateUsShow = false;
    }
    void ButtonSuggestionClick(int id)
    {
        if (GameModel._GameState == GameModel.GameState.GameStateGameOver || GameModel._GameState == GameModel.GameState.GameStatePlaying)
        {
            InitializeAddHandler._GoogleBannerBottomAd.HideGoogleBanner();
        }

        PlayerPrefs.SetInt("rate", 1000);
        SendEmail();
        IsRateUsShow = false;
    }

    void SendEmail()
    {
        string email = "support@app-studio.example";   
		string subject = "Feedback for " + GameModel.PROJECT_NAME;
        subject = subject + " (A) ";
        string my_escape_subject = MyEscapeURL(subject);
        string my_escape_body = MyEscapeURL(string.Empty);
        Application.OpenURL("mailto:" + email + "?subject=" + my_escape_subject + "&body=" + my_escape_body);
    }
    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    int updatecount = 0;
   
	public void HandleInput () 
    {
        if (_isRateUsPopupShow)
        {
            // The star texture alternates every 10 calls, so at one call per frame it blinks every
            // 10 frames.
            updatecount++;
            if (updatecount >= 10)
            {
                updatecount = 0;
                if (_StarIndex == 0)
                {
                    _StarIndex = 1;
                }
                else
                {
                    _StarIndex = 0;
                }
            }
            _ButtonLike.HandleInput();
            _ButtonSuggestion.HandleInput();
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                IsRateUsShow = false;
            }
        }
	}

    public void OnGui()
    {
        if (_isRateUsPopupShow)
        {
            // Drawn back to front: the background, then the star, then the buttons on top.
            GUI.DrawTexture(_RectPopup, _TexturePopup);
            GUI.DrawTexture(_RectStar, _TextureStar[_StarIndex]);
            _ButtonSuggestion.OnGui();
            _ButtonLike.OnGui();
        }
    }
}
