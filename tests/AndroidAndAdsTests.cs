/*
 * Drives the game through GameRun's host with tap and wait commands, then checks what the Android
 * helpers and the ad handlers print and draw. Each test starts from a new GameRun, which resets
 * the shared static ad and sound flags. Before an action, a test records the output length so that
 * Since returns only what that action printed. Tests that change device properties or static flags
 * put them back in a finally block, because the tests run one at a time and share those statics.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    // The Google full-screen ad, the full version ("AdsId") and the Android helpers on the
    // stand-in device.
    public class AndroidAndAdsTests
    {
        /// <summary>
        /// Host commands for the lesson's Left and Right buttons, in the 800x480 design points of
        /// GameRun's default screen.
        /// </summary>
        const string Left = "tap 55 435", Right = "tap 745 435";
        /// <summary>
        /// Name of the in-house banner request; tests that expect no in-house fetch assert that
        /// this text never appears in the output.
        /// </summary>
        const string InHouseRequest = "get_largebanner_android.aspx";

        /// <summary>
        /// Scans every live engine object for a ColorGamePlay. First throws if there is none, so
        /// call this only after ToLesson has opened the colour lesson.
        /// </summary>
        static ColorGamePlay Lesson()
        {
            return Engine.Objects.Select(o => o.GetComponent<ColorGamePlay>()).First(c => c != null);
        }

        static int Count(string text, string part)
        {
            // Regex.Escape makes the brackets in tags such as "[android] startActivity" match
            // literally; without it they would form a character class and the count would be
            // wrong.
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }

        // Left from the welcome wraps to the last colour; the Right after it ends the round.
        static void EndRound(GameRun run)
        {
            run.Do(Left, "wait 0.5", Right, "wait 0.2");
        }

        [Fact]
        public void LessonAndGameShareSheetsCarrySubjectAndText()
        {
            // The chooser button at 660,155 opens ColorClass, so Lesson() below finds its
            // ColorGamePlay.
            GameRun run = new GameRun().ToMenu().ToLesson(660, 155);
            string label = Device.AppLabel;
            try
            {
                Device.AppLabel = "Colour Cat";
                // The package name is read from the device instead of written out, so the expected
                // store link follows whatever name the device holds.
                string package = ElnonorUtilityAndroid.GetPackageName();
                ColorGamePlay lesson = Lesson();

                int mark = run.Output.Length;
                lesson.StartCoroutine(lesson.ShareScreenshot());
                // The share routine waits for the end of a frame before it sends the intent, so
                // two frames are run to make sure the intent line is printed.
                run.Host.Frames(2);
                string shot = run.Since(mark);
                Assert.Contains("[android] startActivity android.intent.action.SEND type text/plain", shot);
                Assert.Contains("android.intent.extra.SUBJECT=Game for You", shot);
                Assert.Contains("android.intent.extra.TEXT=Hi! Please download exciting game for all. "
                    + "https://play.google.com/store/apps/details?id=" + package, shot);

                mark = run.Output.Length;
                ElnonorUtilityAndroid.ShareApUrl(lesson);
                run.Host.Frames(2);
                string app = run.Since(mark);
                // Both sheets use the same subject, but the app share's text also names the game
                // by the label set above.
                Assert.Contains("android.intent.extra.SUBJECT=Game for You", app);
                Assert.Contains("android.intent.extra.TEXT=Hi! sharing you awesome game Colour Cat. "
                    + "https://play.google.com/store/apps/details?id=" + package, app);
            }
            finally
            {
                // The label is restored even when an assert fails, because later tests read
                // Device.AppLabel.
                Device.AppLabel = label;
            }
        }

        // mIsProcessing is raised before the routine's wait for the frame's end: a second share
        // in that frame is dropped, and the flag falls again once the intent has gone out.
        [Fact]
        public void ShareApUrlWhileOneIsRunningSharesOnceAndThenAgain()
        {
            GameRun run = new GameRun().ToMenu().ToLesson(660, 155);
            ColorGamePlay lesson = Lesson();
            int mark = run.Output.Length;
            ElnonorUtilityAndroid.ShareApUrl(lesson);
            ElnonorUtilityAndroid.ShareApUrl(lesson);
            run.Host.Frames(2);
            // Both calls ran within one frame, so exactly one intent line appears.
            Assert.Equal(1, Count(run.Since(mark), "[android] startActivity"));

            ElnonorUtilityAndroid.ShareApUrl(lesson);
            run.Host.Frames(2);
            // Still counted from the same mark: the first intent plus this one makes 2, which
            // shows the flag fell after the first share.
            Assert.Equal(2, Count(run.Since(mark), "[android] startActivity"));
        }

        // getPackageInfo throws for a package that is not there: that exception is the "no".
        // The game's name is the label of its own package.
        [Fact]
        public void PackageChecksNameAndLabelComeFromTheDevice()
        {
            // All three device values are saved so that the finally block can put them back.
            string package = Device.PackageName, label = Device.AppLabel;
            List<string> installed = Device.InstalledPackages;
            try
            {
                Device.PackageName = "com.test.colours";
                Device.AppLabel = "Colour Cat";
                Device.InstalledPackages = new List<string> { "com.other.story" };

                Assert.True(ElnonorUtilityAndroid.IsPackageInstalled("com.other.story"));
                // The game's own package counts as installed even though the list set above holds
                // only com.other.story.
                Assert.True(ElnonorUtilityAndroid.IsPackageInstalled("com.test.colours"));
                Assert.False(ElnonorUtilityAndroid.IsPackageInstalled("com.not.there"));
                Assert.Equal("com.test.colours", ElnonorUtilityAndroid.GetPackageName());
                Assert.Equal("Colour Cat", ElnonorUtilityAndroid.GetGameName());
            }
            finally
            {
                Device.PackageName = package;
                Device.AppLabel = label;
                Device.InstalledPackages = installed;
            }
        }

        [Fact]
        public void GoogleInterstitialAtRoundEndClosesBackIntoTheLessonAndReloads()
        {
            GameRun run = new GameRun();
            // Set after new GameRun, which clears this flag, and before ToMenu, so the menu and
            // the lesson both run with Google ads.
            InitializeAddHandler._isAddRequestFromGoogle = true;
            try
            {
                run.ToMenu().ToLesson(660, 155);
                int mark = run.Output.Length;
                EndRound(run);
                string end = run.Since(mark);
                int shown = end.IndexOf("Google ads: interstitial shown, then closed");
                // Passing end as the message prints the whole captured output if the shown line is
                // missing (IndexOf returns -1).
                Assert.True(shown >= 0, end);
                // The close went through GoogleCallBack to StopFetchingAdd: the lesson is unfrozen,
                // the listener let go and the next ad asked for.
                Assert.True(end.IndexOf("Google ads: interstitial loaded", shown) > shown, end);
                Assert.False(GameModel.mFrameAdShow);
                Assert.Null(InitializeAddHandler._GoogleIntertitalFullAd.mCallBack);
                Assert.True(InitializeAddHandler._GoogleIntertitalFullAd._isGoogleInterstitialLoaded);
                Assert.DoesNotContain("Add/framelandscape", run.Drawn);

                mark = run.Output.Length;
                // The next Right starts the new round at colour 1, which shows that the lesson
                // kept running after the ad.
                run.Do(Right, "wait 0.2");
                Assert.Contains("[audio] play color 1", run.Since(mark));
            }
            finally
            {
                InitializeAddHandler._isAddRequestFromGoogle = false;
            }
        }

        [Fact]
        public void FullVersionShowsNoBannersAndNoFullScreenAd()
        {
            // "3" is stored in PlayerPrefs before the host starts, so the handler reads it at
            // startup and switches to the full version.
            GameRun run = new GameRun(adsId: "3");
            try
            {
                run.ToMenu();
                Assert.True(InitializeAddHandler.mIsApplicationFullVersion);
                Assert.DoesNotContain("Add/baner", run.Drawn);
                // The menu's button is still drawn, so the missing banner is not just an empty
                // screen.
                Assert.Contains("Menu/Buttons/1", run.Drawn);

                run.ToLesson(660, 155);
                EndRound(run);
                // Colour 12 shows that the round reached its last colour, the point at which a
                // full-screen ad would be requested.
                Assert.Contains("[audio] play color 12", run.Output);
                Assert.DoesNotContain("Add/framelandscape", run.Drawn);
                Assert.DoesNotContain("default ad", run.Drawn);
                Assert.DoesNotContain(InHouseRequest, run.Output);
                Assert.DoesNotMatch(@"Google ads: banner \w+ shown", run.Output);
            }
            finally
            {
                InitializeAddHandler.mIsApplicationFullVersion = false;
            }
        }

        // "2" is not the full version: the banners stay, only the lesson's in-house fetch goes.
        [Fact]
        public void AdsId2SkipsOnlyTheInHouseFetch()
        {
            GameRun run = new GameRun(adsId: "2").ToMenu();
            Assert.False(InitializeAddHandler.mIsApplicationFullVersion);
            Assert.Contains("Add/baner", run.Drawn);

            run.ToLesson(660, 155);
            Assert.Contains("Google ads: banner Top shown", run.Output);
            // The welcome clip shows that the lesson started normally even without the in-house
            // fetch.
            Assert.Contains("[audio] play welcome (ColorClass)", run.Output);
            Assert.DoesNotContain(InHouseRequest, run.Output);
        }
    }
}
