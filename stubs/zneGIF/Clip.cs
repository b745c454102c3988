// Replacement of the zneGIF library's clip: downloads a GIF and decodes every frame with StbImageSharp.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;
using UnityEngine;

namespace zneGIF
{
    public class Clip
    {
        public enum STATUS
        {
            NONE,
            DONE
        }

        internal readonly List<Texture2D> frames = new List<Texture2D>();
        internal readonly List<float> delays = new List<float>();
        private STATUS mStatus = STATUS.NONE;
        private string mError;

        public STATUS GetStatus()
        {
            return mStatus;
        }

        // Null when the clip loaded well.
        public string GetError()
        {
            return mError;
        }

        internal IEnumerator Load(WWW www)
        {
            yield return www;
            mError = www.error;
            if (mError == null)
            {
                try
                {
                    using (MemoryStream stream = new MemoryStream(www.bytes))
                    {
                        foreach (AnimatedFrameResult frame in ImageResult.AnimatedGifFramesFromStream(stream))
                        {
                            frames.Add(new Texture2D(frame.Width, frame.Height) { name = www.url + "#" + (frames.Count + 1) });
                            delays.Add(frame.DelayInMs > 0 ? frame.DelayInMs / 1000f : 0.1f);
                        }
                    }
                    if (frames.Count == 0)
                    {
                        mError = "no GIF frames";
                    }
                }
                catch (Exception e)
                {
                    mError = e.Message;
                }
            }
            mStatus = STATUS.DONE;
        }
    }
}
