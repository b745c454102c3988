/*
 * Maps coordinates from an 800x480 design layout to the current screen, scaling x by screen width
 * in SetX and y by screen height in SetY.
 */
using UnityEngine;

public class Scale : MonoBehaviour {
    public static float _k_HORIZONTAL_CONST = 2.4f;
    public static float _k_VERTICAL_CONST = 4f;


    public static float _K_X_INC_POS = 4.8f / Screen.width;
    public static float _K_Y_INC_POS = 8f / Screen.height;
	
    public static float SetX (float x)
    {
        // For example, on a 1600-pixel-wide screen, x 400 is 50 percent, which gives 800 pixels.
        float per = x * 100 / 800;
        return (Screen.width * per) / 100;
    }
    public static float SetY(float y)
    {
        float per = y * 100 / 480;

        return (Screen.height * per) / 100;
    }
    public static Vector2 SetHeightAndWidth(float w, float h)
    {
        Vector2 v = new Vector2();
        // Equal sides use SetX for both, keeping squares square, the same rule GuiButton applies.
        if (w == h)
        {
            v.y = SetX(h);
        }
        else
        {
            v.y = SetY(h);
        }
        v.x = SetX(w);
        return v;
    }
}
