/*
 * An immediate-mode GUI button that draws a texture in a rectangle and raises ButtonPressedEvent
 * when a touch both starts and ends inside it. Most constructors take positions and sizes in an
 * 800x480 design space and convert them to screen pixels through Scale.SetX and SetY; the Rect
 * overloads use pixels as given. The owner must call HandleInput from Update and OnGui from OnGUI
 * every frame, because the press state set in one is read by the other. When there is no pressed
 * texture, a press is shown by drawing the normal texture at half alpha.
 */
using UnityEngine;

//ButtonPressed Event Delegate
public class GuiButton{

    public delegate void ButtonPressed(int id);

    //textures for buttons
    private Texture2D _ButtonNormal;
    /// <summary>
    /// May be null; OnGui then shows a press by dimming the normal texture.
    /// </summary>
    private Texture2D _ButtonPressed;

    private int _ButtonState = 0;           //0 for show click, 1 for not
    private Rect _RectButton;       //rectangle for buttons
    /// <summary>
    /// Set when a touch begins inside the rectangle, and cleared when that touch ends or no touches
    /// remain.
    /// </summary>
    private bool _isPressed = false;

    /// <summary>
    /// The last touch point in GUI coordinates, kept so a release can still be tested after
    /// touchCount drops to zero.
    /// </summary>
    private Vector2 position = new Vector2();

    //Empty argument for serialize error
    public GuiButton() { }
    public GuiButton(Texture2D normal, Texture2D pressed, int buttonId)
    {
        _ButtonNormal = normal;
        _ButtonPressed = pressed;
        ButtonId = buttonId;

        // Placed at the origin with the texture's size scaled from design units; X and Y must be
        // set afterwards.
        _RectButton = new Rect(0, 0, Scale.SetX(_ButtonNormal.width), Scale.SetY(_ButtonNormal.height));
    }
    public GuiButton(Texture2D normal, Texture2D pressed, float x,float y, int buttonId)
    {
        _ButtonNormal = normal;
        _ButtonPressed = pressed;
        ButtonId = buttonId;

        _RectButton = new Rect(Scale.SetX(x), Scale.SetY(y), Scale.SetX(_ButtonNormal.width), Scale.SetY(_ButtonNormal.height));
    }

    public GuiButton(string normal, string pressed, float x, float y, int buttonId)
    {
        _ButtonNormal = Resources.Load(normal, typeof(Texture2D)) as Texture2D;
        _ButtonPressed = Resources.Load(pressed,typeof(Texture2D)) as Texture2D;
        ButtonId = buttonId;

        float width, height;
        // A square texture takes its height from SetX as well, so it stays square on screens whose
        // aspect differs from 800x480; for example, a 200x200 texture on a 1280x720 screen becomes
        // 320x320 instead of 320x300.
        if (_ButtonNormal.width == _ButtonNormal.height)
        {
            height = Scale.SetX(_ButtonNormal.height);
        }
        else
        {
            height = Scale.SetY(_ButtonNormal.height);
        }
        width = Scale.SetX(_ButtonNormal.width);

        _RectButton = new Rect(Scale.SetX(x), Scale.SetY(y), width, height);
    }

    public GuiButton(Texture2D normal, Texture2D pressed, Rect rect, int buttonId)
    {
        _ButtonNormal = normal;
        _ButtonPressed = pressed;
        ButtonId = buttonId;
        _RectButton = rect;
    }

    public GuiButton(Texture2D normal, Texture2D pressed, float x, float y, float width, float height, int buttonId)
    {
        _ButtonNormal = normal;
        _ButtonPressed = pressed;
        ButtonId = buttonId;
        _RectButton = new Rect(Scale.SetX(x), Scale.SetY(y), Scale.SetX(width), Scale.SetY(height));
    }

    public GuiButton(Texture2D normal,int buttonId) {
        _ButtonNormal = normal;
        ButtonId = buttonId;
        // The rectangle is empty, so nothing is hit or drawn until RectButton, or X, Y, Width and
        // Height, are set.
        _RectButton = new Rect();
    }

    public GuiButton(string normal, float x, float y,int buttonId, bool isSquare = false)
    {
        _ButtonNormal = Resources.Load(normal, typeof(Texture2D)) as Texture2D;
        _ButtonPressed = null;
        ButtonId = buttonId;

        float width, height;
        if (_ButtonNormal.width == _ButtonNormal.height)
        {
            height = Scale.SetX(_ButtonNormal.height);
        }
        else
        {
            height = Scale.SetY(_ButtonNormal.height);
        }
        width = Scale.SetX(_ButtonNormal.width);

        // isSquare makes the height equal to the scaled width even for a non-square texture; false
        // gives the same rectangle as the two-texture string constructor.
        if (!isSquare)
        {
            Debug.Log("rectangle------------------" + buttonId);
            _RectButton = new Rect(Scale.SetX(x), Scale.SetY(y), width, height);
        }
        else
        {
            Debug.Log("square+++++++++++++++++++++" + buttonId);
            _RectButton = new Rect(Scale.SetX(x), Scale.SetY(y), width, width);
        }
    }
    public GuiButton(Texture2D normal,float x, float y , int buttonId)
    {
        _ButtonNormal = normal;
        ButtonId = buttonId;
        _RectButton = new Rect(Scale.SetX(x), Scale.SetY(y), Scale.SetX(_ButtonNormal.width), Scale.SetY(_ButtonNormal.height));
    }

    public GuiButton(Texture2D normal, Rect rect, int buttonId)
    {
        _ButtonNormal = normal;
        ButtonId = buttonId;
        _RectButton =rect;
    }
    public GuiButton(Texture2D normal, float x , float y ,float width, float height, int buttonId)
    {
        _ButtonNormal = normal;
        ButtonId = buttonId;
        _RectButton = new Rect(Scale.SetX(x), Scale.SetY(y), Scale.SetX(width), Scale.SetY(height));
    }
    public GuiButton(string normal, float x, float y, float width , float height , int buttonId)
    {
        _ButtonNormal = Resources.Load(normal, typeof(Texture2D)) as Texture2D;
        _ButtonPressed = null;
        ButtonId = buttonId;

        float h, w;

        // The same square rule as the texture-based constructors, applied here to the design size
        // passed in instead of the texture's size.
        if (width == height)
        {
            h = Scale.SetX(height);
        }
        else
        {
            h = Scale.SetY(height);
        }
        w = Scale.SetX(width);
        
        _RectButton = new Rect(Scale.SetX(x), Scale.SetY(y), w, h);
    }


    //button choose Event subscribe to get choosen button
    public event ButtonPressed ButtonPressedEvent;
    //Button id ot get which button was choosen
    public int ButtonId
    {
        get;
        private set;
    }
    /// <summary>
    /// 0 draws normally; any other value swaps the normal and pressed looks, so the button looks
    /// pressed until it is touched.
    /// </summary>
    public int ButtonState
    {
        get
        {
            return _ButtonState;
        }
        set
        {
            _ButtonState = value;
        }
    }
    /// <summary>
    /// The edges are in screen pixels in GUI coordinates, where y grows downward.
    /// </summary>
    public float Left
    {
        get {
            return _RectButton.x;
        }
    }
    public float Right
    {
        get
        {
            return (_RectButton.x + _RectButton.width);
        }
    }
    public float Top
    {
        get 
        {
            return _RectButton.y;
        }
    }
    public float Bottom
    {
        get
        {
            return _RectButton.y + _RectButton.height;
        }
    }
    public float X
    {
        get { return _RectButton.x; }
        set { _RectButton.x = value; }
    }
    public float Y
    {
        get { return _RectButton.y; }
        set { _RectButton.y = value; }
    }
    public float Width
    {
        get {
            return _RectButton.width;
        }
        set {
            _RectButton.width = value;
        }
    }
    public float Height
    {
        get {
            return _RectButton.height;
        }
        set {
            _RectButton.height = value;
        }
    }
    public Vector2 Center
    {
        get {
            return _RectButton.center;
        }
    }
    public Rect RectButton
    {
        get {
            return _RectButton;
        }
        set {
            _RectButton = value;
        }
    }
	// Draws the buttons
	public void OnGui () {

        if (_ButtonState == 0)
        {
            if (!_isPressed)
            {
                GUI.DrawTexture(_RectButton, _ButtonNormal);
            }
            else
            {
                if (_ButtonPressed != null)
                {
                    GUI.DrawTexture(_RectButton, _ButtonPressed);
                }
                else
                {
                    // GUI.color is saved and then restored so the half alpha applies only to this
                    // one texture.
                    Color c = GUI.color;
                    GUI.color = new Color(c.r, c.g, c.b, 0.5f);
                    GUI.DrawTexture(_RectButton, _ButtonNormal);
                    GUI.color = c;
                }
            }
        }
        else
        {
            if (_isPressed)
            {
                GUI.DrawTexture(_RectButton, _ButtonNormal);
            }
            else
            {
                if (_ButtonPressed != null)
                {
                    GUI.DrawTexture(_RectButton, _ButtonPressed);
                }
                else
                {
                    Color c = GUI.color;
                    GUI.color = new Color(c.r, c.g, c.b, 0.5f);
                    GUI.DrawTexture(_RectButton, _ButtonNormal);
                    GUI.color = c;
                }
            }
        }
	}
	
	
	public void HandleInput () {
        if (Input.touchCount > 0)
        {
            // Only the first touch is tracked. Its y is flipped because touch positions count from
            // the bottom while GUI rectangles count from the top; for example, y 100 on a 480-high
            // screen becomes 380.
            Touch touch = Input.GetTouch(0);
            position = new Vector2(touch.position.x, Screen.height - touch.position.y);

            switch (touch.phase)
            {
                case TouchPhase.Began:
                    if (_RectButton.Contains(position))
                    {
                        _isPressed = true;
                    }
                    break;
					
                // The event fires only if the touch ends inside the rectangle, so dragging off the
                // button before lifting cancels the press.
                case TouchPhase.Ended:
                    if (_isPressed)
                    {
                        if(_RectButton.Contains(position) && ButtonPressedEvent!=null)
                        {
                            ButtonPressedEvent(ButtonId);
                        }
                        _isPressed = false;
                    }
                    break;
            }
        }
        else
        {
            // Handles frames where the touch list emptied without an Ended phase being seen,
            // testing the last stored position instead.
            if (_isPressed)
            {
                if (_RectButton.Contains(position) && ButtonPressedEvent != null)
                {
                    ButtonPressedEvent(ButtonId);
                }
                _isPressed = false;
            }
        }
    }
}
