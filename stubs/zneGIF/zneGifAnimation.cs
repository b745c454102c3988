// Replacement of the zneGIF library's animation component: plays a downloaded GIF clip into the
// object's renderer.materials[0].mainTexture, each frame for its own delay.
using UnityEngine;
using zneGIF;

public class zneGifAnimation : MonoBehaviour
{
    public Clip _clip = new Clip();

    private int mFrame;
    private float mNextFrameTime;

    public void LoadGifClipByUrl(string url)
    {
        _clip = new Clip();
        mFrame = 0;
        mNextFrameTime = 0f;
        StartCoroutine(_clip.Load(new WWW(url)));
    }

    void Update()
    {
        if (_clip.GetStatus() != Clip.STATUS.DONE || _clip.GetError() != null || Time.time < mNextFrameTime)
        {
            return;
        }
        gameObject.renderer.materials[0].mainTexture = _clip.frames[mFrame];
        mNextFrameTime = Time.time + _clip.delays[mFrame];
        mFrame = (mFrame + 1) % _clip.frames.Count;
    }
}
