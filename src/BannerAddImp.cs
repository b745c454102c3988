using UnityEngine;

/// <summary>
/// The in-house banner beside the menu: where it goes and whether it shows. It draws the fetched
/// full-screen banner, else the default one, and never in the full version.
/// </summary>
public class BannerAddImp : MonoBehaviour
{
    private bool mIsDesignUnits;
    private float mX;
    private float mY;
    private float mHeight;
    private bool mIsShow;

    /// <summary>
    /// With isDesignUnits the place is in 800x480 design units, scaled to the screen.
    /// </summary>
    public void SetXAndYCordi(bool isDesignUnits, float x, float y, float height, bool show)
    {
        mIsDesignUnits = isDesignUnits;
        mX = x;
        mY = y;
        mHeight = height;
        mIsShow = show;
    }

    void OnGUI()
    {
        if (!mIsShow || InitializeAddHandler.mIsApplicationFullVersion)
        {
            return;
        }
        Texture2D banner = AddFullFrame.TextureFrameBanner;
        if (banner == null)
        {
            banner = Resources.Load<Texture2D>("Add/baner");
        }
        Rect rect = mIsDesignUnits ? new Rect(Scale.SetX(mX), Scale.SetY(mY), 0, Scale.SetY(mHeight)) : new Rect(mX, mY, 0, mHeight);
        rect.width = rect.height * banner.width / banner.height;
        GUI.DrawTexture(rect, banner);
    }
}
