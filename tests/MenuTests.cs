/*
 * Drives scripted game runs through the splash, the sound question, the menu, the rate-us prompt
 * and the lesson chooser, then checks the drawn textures, the logged output and the stored
 * preferences. Each test builds a GameRun and feeds it commands: waits, taps at screen points and
 * back presses. It then reads run.Drawn and run.Output, or the static Engine draw list and
 * objects, which reflect whichever run stepped last. Several checks match adjacent output lines to
 * prove their order, and Since(mark) limits a check to output written after a saved length.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    // The splash, the menu, the rate-us prompt, the chooser and the background scale, from the start.
    // Menu buttons on 800x480: Play (590,280), Store (391,432), Rate (477,432), Like (563,432),
    // About (649,432), Help (735,432); rate-us Like (473,423), Suggestion (650,423); chooser:
    // Alphabets (140,155), Counting (400,155), Colors (660,155), Fruits (140,355), Shapes (400,355),
    // StoryAtoZ (660,355).
    public class MenuTests
    {
        /// <summary>
        /// Expected log lines are joined with this separator, the same one the tests split
        /// run.Output on.
        /// </summary>
        static readonly string NL = Environment.NewLine;

        /// <summary>
        /// Returns the rect of the first entry in the current draw list with that texture; First
        /// throws if the texture was not drawn, which fails the test.
        /// </summary>
        static Rect RectOf(string texture)
        {
            return Engine.DrawList.First(d => d.Texture == texture).Rect;
        }

        [Fact]
        public void SplashHandsOverToTheSoundQuestionAfterThreeSecondsOrATouch()
        {
            GameRun run = new GameRun();
            // At 2.5 s the splash is still shown and the menu has not loaded; the next two seconds
            // cross the three-second mark.
            run.Do("wait 2.5");
            Assert.Contains("Splash/splash", run.Drawn);
            Assert.DoesNotContain("[scene] Menu", run.Output);
            run.Do("wait 1", "wait 1");
            // Single proves the menu scene loads exactly once even though time keeps passing after
            // the threshold.
            Assert.Single(run.Output.Split(NL), l => l == "[scene] Menu");
            Assert.Contains("Menu/Popup/bg", run.Drawn);

            GameRun touched = new GameRun();
            // A tap at 0.5 s cuts the splash short.
            touched.Do("wait 0.5", "tap 400 240");
            Assert.Contains("[scene] Menu", touched.Output);
        }

        [Fact]
        public void SoundQuestionSlidesDownAndItsAnswersOrBackReachTheMenu()
        {
            GameRun yes = new GameRun();
            yes.Do("wait 3.2");
            // Mid-slide the popup is still above its resting y of 90, while a half-transparent 1x1
            // overlay dims the scene behind it.
            Assert.True(RectOf("Menu/Popup/bg").y < 90f);
            Assert.Contains(Engine.DrawList, d => d.Texture == "(1x1)" && d.Alpha == 0.5f);
            yes.Do("wait 1");
            Assert.Equal(90f, RectOf("Menu/Popup/bg").y);
            // Tapping Yes starts the music and closes the popup, leaving the menu buttons.
            yes.Do("tap 290 320", "wait 0.5");
            Assert.Contains("[audio] play music (Music)", yes.Output);
            Assert.DoesNotContain("Menu/Popup/bg", yes.Drawn);
            Assert.Contains("Menu/Buttons/1", yes.Drawn);

            // ToMenu(false) answers No, so Play later reaches the chooser with sound disabled and
            // no play line logged.
            GameRun no = new GameRun().ToMenu(false);
            no.Do("tap 590 280", "wait 0.5");
            Assert.False(GameModel._isSoundEnabled);
            Assert.Contains("[scene] ClassChooser", no.Output);
            Assert.DoesNotContain("[audio] play", no.Output);

            new GameRun(1280, 720).Do("wait 4");
            // At 1280x720 the Yes button sits at the popup's x plus the scaled 62-pixel offset,
            // compared to three decimals, so offsets follow the screen scale.
            Assert.Equal(RectOf("Menu/Popup/bg").x + Scale.SetX(62), RectOf("Menu/Popup/yes").x, 3);

            GameRun back = new GameRun();
            // Back on the question acts like Yes, including starting the music.
            back.Do("wait 4", "back", "wait 0.5");
            Assert.DoesNotContain("Menu/Popup/bg", back.Drawn);
            Assert.Contains("Menu/Buttons/1", back.Drawn);
            Assert.Contains("[audio] play music (Music)", back.Output);
        }

        [Fact]
        public void MenuButtonsOpenLinksPagesAndScenesAndTheBannersFollowThePage()
        {
            GameRun run = new GameRun().ToMenu();
            Assert.Contains("Add/baner", run.Drawn);
            run.Do("tap 391 432", "tap 563 432");
            // The Store link must follow the tap echo line directly, and the Like link must end
            // the output.
            Assert.Contains("> tap 391 432" + NL + "[open url] http://apps.example/UC.ASPX?type=2", run.Output);
            Assert.EndsWith("[open url] https://www.facebook.com/pages/Example-Games/0000000000" + NL, run.Output);

            // Each entry packs "x y|texture": the About or Help tap point and the page it shows.
            // The page hides the banner, and back restores the menu and shows the banner again.
            foreach (string page in new[] { "649 432|Menu/about-A", "735 432|Menu/help" })
            {
                int mark = run.Output.Length;
                run.Do("tap " + page.Split('|')[0], "wait 0.1");
                Assert.Contains(page.Split('|')[1], run.Drawn);
                Assert.DoesNotContain("Add/baner", run.Drawn);
                run.Do("back", "wait 0.1");
                Assert.Contains("Menu/Buttons/1", run.Drawn);
                Assert.Contains("Add/baner", run.Drawn);
                Assert.Contains("[log] Google ads: banner Top shown", run.Since(mark));
            }

            int play = run.Output.Length;
            run.Do("tap 590 280", "wait 0.1");
            // The banner is hidden before the chooser scene loads.
            Assert.Contains("[log] Google ads: banner Top hidden" + NL + "[scene] ClassChooser", run.Since(play));
            Assert.DoesNotContain("Add/baner", run.Drawn);
            // The first back returns to the menu, and the second leaves the menu for the Promotion
            // scene, after stopping music and hiding the banner.
            run.Do("back", "wait 0.1", "back");
            Assert.EndsWith("[scene] Promotion" + NL + "[scene] Promotion holds no scripts of this code: empty scene" + NL, run.Output);
            Assert.Contains("[audio] stop music (Music)" + NL + "[log] Google ads: banner Top hidden" + NL + "[scene] Promotion", run.Since(play));
        }

        [Fact]
        public void RateUsPromptBlinksAndItsButtonsOpenLinksAndStopItForGood()
        {
            GameRun run = new GameRun().ToMenu();
            Assert.DoesNotContain("RateUs/bg", run.Drawn);
            // Rate stops the music and replaces the menu buttons with the prompt, whose star
            // texture changes from star1 to star2 within 0.2 s.
            run.Do("tap 477 432", "wait 0.1");
            Assert.Contains("[audio] stop music (Music)", run.Output);
            Assert.Contains("RateUs/star1", run.Drawn);
            Assert.DoesNotContain("Menu/Buttons/1", run.Drawn);
            run.Do("wait 0.2");
            Assert.Contains("RateUs/star2", run.Drawn);
            run.Do("back", "wait 0.1");
            Assert.DoesNotContain("RateUs/bg", run.Drawn);
            Assert.Contains("Menu/Buttons/1", run.Drawn);

            // Suggestion opens a mail link and stores 1000 under "rate", so the prompt stops for
            // good.
            run.Do("tap 477 432", "wait 0.1", "tap 650 423", "wait 0.1");
            Assert.Contains("[open url] mailto:support@app-studio.example?subject=Feedback%20for%20Talking%20Cat%20Madam%20(A)%20&body=", run.Output);
            Assert.Equal(1000, PlayerPrefs.GetInt("rate"));
            Assert.DoesNotContain("RateUs/bg", run.Drawn);

            run.Do("tap 477 432", "wait 0.1", "tap 473 423", "wait 0.1");
            // Like opens the store link and then restarts the music; nothing more is logged by the
            // final wait.
            Assert.EndsWith("[open url] market://details?id=com.example.learninggame" + NL + "[audio] play music (Music)" + NL + "> wait 0.1" + NL, run.Output);
            Assert.DoesNotContain("RateUs/bg", run.Drawn);
        }

        // Menu.ShowRateUsPopup: the stored counter is 2 after the first start (no prompt); the
        // prompt then opens at each start until Like sets 1000, where it stays.
        [Fact]
        public void RateCounterOpensThePromptFromTheSecondStartUntilItIsAnswered()
        {
            GameRun first = new GameRun().ToMenu();
            // Keeping the first run's preference file lets later runs read the same counter,
            // simulating restarts.
            string prefs = PlayerPrefs.FilePath;
            Assert.DoesNotContain("RateUs/bg", first.Drawn);
            Assert.Equal(2, PlayerPrefs.GetInt("rate"));

            Func<GameRun> start = () =>
            {
                GameRun run = new GameRun();
                // The path is set after the run is built and before ToMenu, so the menu reads the
                // saved counter: 2 becomes 3 at the second start and the prompt shows.
                PlayerPrefs.FilePath = prefs;
                return run.ToMenu();
            };
            GameRun second = start();
            Assert.Contains("RateUs/bg", second.Drawn);
            Assert.Equal(3, PlayerPrefs.GetInt("rate"));
            second.Do("tap 473 423", "wait 0.1");

            GameRun third = start();
            Assert.DoesNotContain("RateUs/bg", third.Drawn);
            Assert.Contains("Menu/Buttons/1", third.Drawn);
            Assert.Equal(1000, PlayerPrefs.GetInt("rate"));
        }

        [Fact]
        public void ChooserLoadsLessonsThroughLoadingScreenAndHandlesTheOtherButtons()
        {
            // Each entry is "x y Scene": a chooser tap point and the lesson scene that must load
            // right after the music stops.
            foreach (string lesson in new[] { "660 155 ColorClass", "400 155 CountingClass", "140 355 FruitClass", "400 355 ShapeClass" })
            {
                string[] w = lesson.Split(' ');
                GameRun run = new GameRun().ToMenu().ToLesson(float.Parse(w[0]), float.Parse(w[1]));
                Assert.Contains("[audio] stop music (Music)" + NL + "[scene] " + w[2] + NL, run.Output);
            }

            GameRun other = new GameRun().ToMenu().ToLesson(140, 155);
            Assert.Contains("[scene] AtoZClass" + NL + "[scene] AtoZClass holds no scripts of this code: empty scene", other.Output);

            // StoryAtoZ opens a store link instead of loading a scene, so the chooser stays drawn
            // and back returns to Menu.
            GameRun store = new GameRun().ToMenu().ToLesson(660, 355);
            Assert.EndsWith("[open url] market://details?id=com.meltevo.rhymes_storystore" + NL + "> wait 0.2" + NL, store.Output);
            Assert.Contains("ClassChooser/StoryAtoZ", store.Drawn);
            store.Do("back");
            Assert.EndsWith("[scene] Menu" + NL, store.Output);
        }

        // The 1024x600 sprite at 100 px/unit fills the view of a camera of orthographic size 2.4.
        [Fact]
        public void BackgroundIsStretchedToFillTheCameraView()
        {
            GameRun run = new GameRun(1280, 720);
            run.Do("wait 3.5");
            Vector3 scale = Engine.Objects.First(o => o.name == "Background").transform.localScale;
            // View height is 2 × 2.4 = 4.8 units and width is 4.8 × 1280 / 720 ≈ 8.533. Against a
            // 10.24 by 6 unit sprite, that gives x ≈ 0.8333 and y = 0.8.
            Assert.Equal(2.4f * 2 * 1280 / 720 / 10.24f, scale.x, 4);
            Assert.Equal(2.4f * 2 / 6f, scale.y, 4);
        }
    }
}
