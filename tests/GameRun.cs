using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityHost;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // The player's own host on a fresh run: output captured, PlayerPrefs in a new file and the
    // game's static state back to how a new start finds it.
    public sealed class GameRun
    {
        readonly StringWriter output = new StringWriter();
        public readonly Host Host;

        public GameRun(int width = 800, int height = 480, string adsId = null)
        {
            Engine.Output = output;
            PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
            if (adsId != null)
            {
                PlayerPrefs.SetString("AdsId", adsId);
            }
            GameModel._isSoundEnabled = true;
            GameModel.mFrameAdShow = false;
            InitializeAddHandler.mIsApplicationFullVersion = false;
            InitializeAddHandler._isAddRequestFromGoogle = false;
            InitializeAddHandler.addFetchingCount = 0;
            AddFullFrame.TextureFrameBanner = null;
            Host = new Host(width, height);
        }

        public string Output
        {
            get { return output.ToString(); }
        }

        // Output printed since the given length of it.
        public string Since(int mark)
        {
            return Output.Substring(mark);
        }

        public string[] Drawn
        {
            get { return Engine.DrawList.Select(d => d.Texture).ToArray(); }
        }

        public void Do(params string[] commands)
        {
            foreach (string c in commands)
            {
                Assert.True(Host.Execute(c), c);
            }
        }

        // Splash, then the sound question answered Yes or No: the menu is up.
        public GameRun ToMenu(bool sound = true)
        {
            Do("wait 4", sound ? "tap 290 320" : "tap 540 320", "wait 0.5");
            return this;
        }

        // From the menu: Play, then the chooser's button at the given design point.
        public GameRun ToLesson(float x, float y)
        {
            Do("tap 590 280", "wait 0.2", "tap " + x + " " + y, "wait 0.2");
            return this;
        }
    }
}
