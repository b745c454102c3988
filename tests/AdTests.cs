using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    // The in-house full-screen ad (AddFullFrame) against the ad server stand-in, which the
    // game reaches through http_proxy. A fresh stand-in answers its ads in turn, one a request:
    // 0 "_elnonor" + PNG, 1 "_call" + PNG, 2 "_SMS" + GIF, 3 plain click + "mmittag" image, then 0 again.
    public class AdTests
    {
        const string Png = "http://www.ads.example/ads/banner.png";
        const string Gif = "http://www.ads.example/ads/banner.gif";
        const string Right = "tap 745 435";
        const string OnBanner = "tap 300 100";

        // Runs the body with the stand-in on loopback as the game's http_proxy.
        static void WithStandIn(Action<AdServer.Server> body)
        {
            AdServer.Server server = new AdServer.Server(0);
            server.Start();
            string old = Environment.GetEnvironmentVariable("http_proxy");
            try
            {
                Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + server.Port);
                body(server);
            }
            finally
            {
                Environment.SetEnvironmentVariable("http_proxy", old);
                server.Stop();
            }
        }

        static void SetLists(string[] clicks, string[] images)
        {
            InitializeAddHandler._WrapperAddTargetUrl.Clear();
            InitializeAddHandler._WrapperAddTargetUrl.AddRange(clicks);
            InitializeAddHandler._WrapperAddImageUrl.Clear();
            InitializeAddHandler._WrapperAddImageUrl.AddRange(images);
        }

        static string[] Requests(AdServer.Server server)
        {
            lock (server.Requests)
            {
                return server.Requests.ToArray();
            }
        }

        static string Scene(GameRun run)
        {
            return run.Output.Split('\n').Last(l => l.StartsWith("[scene] ")).Trim();
        }

        // A fresh start into the colour lesson, whose start asks the stand-in for the next ad.
        static GameRun Lesson()
        {
            GameRun run = new GameRun();
            run.ToMenu().ToLesson(660, 155).Do("wait 1");
            Assert.Equal("[scene] ColorClass", Scene(run));
            return run;
        }

        // The 12 colours, then one Right more: the frame is up.
        static GameRun FrameUp()
        {
            GameRun run = Lesson();
            for (int i = 0; i < 13; i++)
            {
                run.Do(Right, "wait 0.3");
            }
            run.Do("wait 0.1");
            Assert.Contains("Add/framelandscape", run.Drawn);
            return run;
        }

        static void Opens(GameRun run, string url)
        {
            int mark = run.Output.Length;
            run.Do(OnBanner);
            Assert.Contains("[open url] " + url + Environment.NewLine, run.Since(mark));
        }

        static void FrameClosedLessonGoesOn(GameRun run)
        {
            run.Do("wait 0.1");
            Assert.DoesNotContain("Add/framelandscape", run.Drawn);
            Assert.False(GameModel.mFrameAdShow);
            Assert.Equal("[scene] ColorClass", Scene(run));
            int mark = run.Output.Length;
            run.Do(Right, "wait 0.1");
            Assert.Contains("[audio] play color 1 ", run.Since(mark));
        }

        [Fact]
        public void LessonStartAsksTheStandIn_FrameShowsItsBanner_TapOpensTheClick_CloseButtonClosesIt()
        {
            WithStandIn(server =>
            {
                SetLists(new string[0], new string[0]);
                GameRun run = FrameUp();

                // The banner request with the device fields, then the PNG it names.
                string[] got = Requests(server);
                Assert.Equal(2, got.Length);
                Assert.Contains("/adsserver/android/get_largebanner_android.aspx?", got[0]);
                foreach (string field in new[]
                {
                    "packagename=" + WWW.EscapeURL(InitializeAddHandler.mPackageName),
                    "imei=" + InitializeAddHandler.IMEI,
                    "aid=" + WWW.EscapeURL(InitializeAddHandler.mDeviceId),
                    "model=" + WWW.EscapeURL(SystemInfo.deviceModel),
                    "os=" + WWW.EscapeURL(SystemInfo.operatingSystem),
                    "width=" + InitializeAddHandler.mScreenWidth,
                    "height=" + InitializeAddHandler.mScreenHeight,
                    "count=0",
                    "length1=0&clickurl1=null&length2=0&clickurl2=null&imageurl1=null&imageurl2=null",
                })
                {
                    Assert.Contains("&" + field, got[0]);
                }
                Assert.Equal(Png, got[1]);

                // The frame with the fetched banner and the close button over the lesson.
                Assert.Equal(new[] { "Add/framelandscape", Png, "Add/x" }, run.Drawn.Skip(run.Drawn.Length - 3));

                // "_elnonor" is cut off the click URL.
                Opens(run, "http://www.ads.example/UC.ASPX?type=7");
                run.Do("tap 713 47");
                FrameClosedLessonGoesOn(run);
            });
        }

        [Fact]
        public void MmittagAndPlainAnswers_FillTheUrlLists_AndTheShownImageIsFetchedAndDrawn()
        {
            WithStandIn(server =>
            {
                // Ads 0 to 2 go to three starts before.
                for (int i = 0; i < 3; i++)
                {
                    Lesson();
                }
                string longClick = "http://www.old.example/click/more/than/thirty/characters";
                SetLists(new[] { longClick, "tel1" }, new[] { "img1", "img2" });

                // Ad 3: "shown URL" + "mmittag" + "download URL". The request carries the last
                // two click URLs (length, last 30 characters) and image URLs.
                int asked = Requests(server).Length;
                Lesson();
                string[] got = Requests(server).Skip(asked).ToArray();
                Assert.Contains("&length1=" + longClick.Length + "&clickurl1=" + WWW.EscapeURL(longClick.Substring(longClick.Length - 30))
                    + "&length2=4&clickurl2=tel1", got[0]);
                Assert.Contains("&imageurl1=img1&imageurl2=img2", got[0]);
                Assert.Equal(new[] { "http://www.ads.example/UC.ASPX?type=9", longClick }, InitializeAddHandler._WrapperAddTargetUrl);
                Assert.Equal(new[] { Png, "img1" }, InitializeAddHandler._WrapperAddImageUrl);
                Assert.Equal(new[] { Png, Png }, got.Skip(1));
                Assert.Equal(Png, AddFullFrame.TextureFrameBanner.name);

                // Ad 0 again, plain: the click URL is kept as sent (the ending is cut only at a tap),
                // one image fetched; the lists keep the newest two.
                asked = Requests(server).Length;
                Lesson();
                got = Requests(server).Skip(asked).ToArray();
                Assert.Contains("&length1=37&clickurl1=" + WWW.EscapeURL("www.ads.example/UC.ASPX?type=9"), got[0]);
                Assert.Equal(new[] { "http://www.ads.example/UC.ASPX?type=7_elnonor", "http://www.ads.example/UC.ASPX?type=9" }, InitializeAddHandler._WrapperAddTargetUrl);
                Assert.Equal(new[] { Png, Png }, InitializeAddHandler._WrapperAddImageUrl);
                Assert.Equal(new[] { Png }, got.Skip(1));
                Assert.Equal(Png, AddFullFrame.TextureFrameBanner.name);
            });
        }

        [Fact]
        public void CallAndSmsEndings_BackClosesTheFrame_GifBannerAnimates_ResumeFallsBackAndAsksAgain()
        {
            WithStandIn(server =>
            {
                SetLists(new string[0], new string[0]);

                // Ad 0 goes to a first start; ad 1 "5550100_call": tel://, then back closes the frame.
                Lesson();
                GameRun run = FrameUp();
                Opens(run, "tel://5550100");
                run.Do("back");
                FrameClosedLessonGoesOn(run);

                // Ad 2 "5550100#_#Hello_SMS" with a GIF banner, decoded and animated frame by frame.
                run = FrameUp();
                HashSet<string> shown = new HashSet<string>();
                for (int i = 0; i < 15; i++)
                {
                    run.Host.Frames(1);
                    shown.UnionWith(run.Drawn.Where(t => t.StartsWith(Gif + "#")));
                }
                Assert.Equal(new[] { Gif + "#1", Gif + "#2" }, shown.OrderBy(t => t));
                Opens(run, "sms: 5550100");

                // A resume after the GIF ad: the default banner, and a new request that gets ad 3.
                int asked = Requests(server).Length;
                run.Do("pause", "resume", "wait 0.02");
                Assert.Contains("Add/baner", run.Drawn);
                string again = Requests(server)[asked];
                Assert.Contains("&count=1&", again);
                Assert.Contains("&clickurl1=" + WWW.EscapeURL("5550100#_#Hello_SMS"), again);
                run.Do("wait 0.1");
                Assert.Equal("http://www.ads.example/UC.ASPX?type=9", InitializeAddHandler._WrapperAddTargetUrl[0]);
                Assert.Contains(Png, run.Drawn);
            });
        }
    }
}
