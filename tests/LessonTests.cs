/*
 * Plays through the four lessons with taps and waits on GameRun's host and checks the audio lines
 * printed and the textures drawn. Each test opens its lesson from a new GameRun, so the static
 * sound and ad flags start reset. Output is checked by its last lines, by Since from a recorded
 * length, or against the current draw list. The waits follow the clip lengths and slide times of
 * the lesson code, so changing those timings changes the waits these tests need.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    // The four lessons, their side menu and the sounds. Lesson buttons on
    // 800x480: Left (55,435), Right (745,435), Repeat (400,435), More (758,103); the side menu,
    // once slid down: sound (758,152), Video (758,210), Mouse (758,268), Dance (758,326).
    public class LessonTests
    {
        /// <summary>
        /// EndsWith checks compare whole lines, so they must use the same newline the output uses.
        /// </summary>
        static readonly string NL = Environment.NewLine;
        const string Right = "tap 745 435", Left = "tap 55 435", Repeat = "tap 400 435", More = "tap 758 103";

        /// <summary>
        /// sound picks Yes or No at the menu's sound question; false opens the lesson silent.
        /// </summary>
        static GameRun Lesson(float x, float y, bool sound = true)
        {
            return new GameRun().ToMenu(sound).ToLesson(x, y);
        }

        // The last thing printed is the clip played on the lesson object, and the frame is drawn.
        static void Spoke(GameRun run, string clip, string scene, string frame)
        {
            // EndsWith requires the clip to be the last line printed, so any later line fails the
            // check. The name in parentheses is the object the clip plays on.
            Assert.EndsWith("[audio] play " + clip + " (" + scene + ")" + NL, run.Output);
            Assert.Contains("GamePlay/" + scene + "/" + frame, run.Drawn);
        }

        [Fact]
        public void ColourLessonWelcomesThenSpeaksEachColourWithItsFrame()
        {
            GameRun run = Lesson(660, 155);
            Assert.Contains("[audio] play welcome (ColorClass)", run.Output);
            Assert.Contains("GamePlay/ColorClass/title", run.Drawn);
            // The welcome (3 s) hands on to the starter (2 s), and that to the first colour.
            run.Do("wait 3");
            Assert.EndsWith("[audio] play starter (ColorClass)" + NL, run.Output);
            // 2.1 rather than 2 gives the starter's two seconds a little slack before colour 1 is
            // expected.
            run.Do("wait 2.1");
            Spoke(run, "color 1", "ColorClass", "Colors/1");
            run.Do(Right);
            Spoke(run, "color 2", "ColorClass", "Colors/2");
            run.Do(Left, "wait 1.6", Repeat);
            // Left from colour 2 gives colour 1, and Repeat 1.6 s later plays the same clip again,
            // so colour 1 appears twice around the echoed commands.
            Assert.EndsWith("[audio] play color 1 (ColorClass)" + NL + "> wait 1.6" + NL + "> " + Repeat + NL
                + "[audio] play color 1 (ColorClass)" + NL, run.Output);
            Assert.Contains("GamePlay/ColorClass/Colors/1", run.Drawn);
            run.Do("back");
            // back leaves the lesson, and the chooser's music is the last line printed.
            Assert.EndsWith("[scene] ClassChooser" + NL + "[audio] play music (Music)" + NL, run.Output);
        }

        // Left from the first colour gives the last; the next Right asks for the full-screen ad,
        // back closes it, the Right after gives the first colour.
        [Fact]
        public void LessonCounterWrapsWithLeftAndRightAndAsksForTheAdAtTheEnd()
        {
            InitializeAddHandler.mIsAddsAtBanner = true;
            GameRun run = Lesson(660, 155);
            run.Do("wait 3", Right, Left);
            Spoke(run, "color 12", "ColorClass", "Colors/12");
            int mark = run.Output.Length;
            run.Do(Right, "wait 0.1");
            Assert.True(GameModel.mFrameAdShow);
            Assert.Contains("Add/framelandscape", run.Drawn);
            // Nothing has spoken since the mark: the ad holds colour 1 back.
            Assert.DoesNotContain("[audio] play color", run.Since(mark));
            run.Do("back", "wait 0.1");
            Assert.False(GameModel.mFrameAdShow);
            Assert.DoesNotContain("Add/framelandscape", run.Drawn);
            // No scene line since the mark, so back closed the ad without leaving the lesson.
            Assert.DoesNotContain("[scene]", run.Since(mark));
            run.Do(Right);
            Spoke(run, "color 1", "ColorClass", "Colors/1");
        }

        // With sound off StartTeaching puts the first colour up after 2 seconds; nothing plays.
        [Fact]
        public void WithSoundOffTheLessonStartsAfterTwoSecondsInSilence()
        {
            GameRun run = Lesson(660, 155, false);
            // At 1.7 s only the title is up; 0.3 s later, two seconds in, colour 1 is drawn.
            run.Do("wait 1.7");
            Assert.Contains("GamePlay/ColorClass/title", run.Drawn);
            run.Do("wait 0.3");
            Assert.Contains("GamePlay/ColorClass/Colors/1", run.Drawn);
            run.Do(Right, "wait 2");
            Assert.Contains("GamePlay/ColorClass/Colors/2", run.Drawn);
            // This checks the whole output, so no clip played at any point of the run.
            Assert.DoesNotContain("[audio] play", run.Output);
        }

        // While the welcome clip plays, the idle cat steps through its frames.
        [Fact]
        public void IdleCatFramesStepWhileTheWelcomeClipPlays()
        {
            GameRun run = Lesson(660, 155);
            HashSet<string> frames = new HashSet<string>();
            // Any one frame shows a single cat frame, so 100 frames are sampled and their names
            // collected; more than one distinct name shows the animation steps.
            for (int i = 0; i < 100; i++)
            {
                run.Host.Frames(1);
                frames.UnionWith(run.Drawn.Where(d => d.StartsWith("GamePlay/CatFrames/CAT_IDLE/")));
            }
            Assert.True(frames.Count > 1, string.Join(",", frames));
            Assert.DoesNotContain("[error] Coroutine", run.Output);
        }

        [Fact]
        public void CountingLessonSpeaksEachNumberWithItsAnimation()
        {
            // The chooser button at 400,155 opens the counting lesson.
            GameRun run = Lesson(400, 155);
            Assert.Contains("GamePlay/CountingClass/title", run.Drawn);
            Assert.Contains("[audio] play starter (CountingClass)", run.Output);
            Assert.DoesNotContain("[error] Coroutine", run.Output);
            run.Do(Right);
            Spoke(run, "number 1", "CountingClass", "Counting/1");
            Assert.Contains("GamePlay/CountingClass/NoFrames/1/1 (1)", run.Drawn);
            // The first animation frame is drawn right after Right; 0.15 s later another frame of
            // number 1's set has replaced it.
            run.Do("wait 0.15");
            Assert.DoesNotContain("GamePlay/CountingClass/NoFrames/1/1 (1)", run.Drawn);
            Assert.Contains(run.Drawn, d => d.StartsWith("GamePlay/CountingClass/NoFrames/1/1 ("));
            run.Do(Left);
            // Left from number 1 wraps to number 10, the last one.
            Spoke(run, "number 10", "CountingClass", "Counting/10");
            run.Do("back");
            Assert.Contains("[scene] ClassChooser", run.Output);
        }

        // CountingGamePlay.SetAnimation puts the number animation back to its first frame.
        [Fact]
        public void EachNewNumberStartsItsAnimationAtTheFirstFrame()
        {
            GameRun run = Lesson(400, 155);
            // After 0.1 s number 1's animation is past its first frame, so the next Right shows
            // whether number 2 restarts at frame 1.
            run.Do(Right, "wait 0.1");
            Assert.DoesNotContain("GamePlay/CountingClass/NoFrames/1/1 (1)", run.Drawn);
            run.Do(Right);
            Assert.Contains("GamePlay/CountingClass/NoFrames/2/1 (1)", run.Drawn);
        }

        [Fact]
        public void FruitLessonSpeaksEachFruitWithItsFrame()
        {
            // The chooser button at 140,355 opens the fruit lesson.
            GameRun run = Lesson(140, 355);
            Assert.Contains("[audio] play welcome (FruitClass)", run.Output);
            Assert.Contains("GamePlay/FruitClass/title", run.Drawn);
            run.Do("wait 3", Right, Right);
            Spoke(run, "fruit b", "FruitClass", "FruitsOnBoardFrames/b");
            run.Do(Left, Left);
            // From fruit b, two Lefts go past the first fruit and wrap to fruit m.
            Spoke(run, "fruit m", "FruitClass", "FruitsOnBoardFrames/m");
            run.Do("back");
            Assert.Contains("[scene] ClassChooser", run.Output);
        }

        [Fact]
        public void ShapeLessonSpeaksEachShapeWithItsFramesAndName()
        {
            GameRun run = Lesson(400, 355);
            Assert.Contains("[audio] play welcome (ShapeClass)", run.Output);
            Assert.Contains("GamePlay/ShapeClass/title", run.Drawn);
            // No Right is needed: by 5.2 s shape 1 has spoken on its own.
            run.Do("wait 5.2");
            Spoke(run, "shape 1", "ShapeClass", "Text/a");
            run.Do(Right);
            Spoke(run, "shape 2", "ShapeClass", "Text/b");
            // Single requires exactly one shape frame on screen. It is kept to check that a
            // different frame of shape 2 is drawn 0.1 s later.
            string frame = run.Drawn.Single(d => d.StartsWith("GamePlay/ShapeClass/Shapes/"));
            Assert.StartsWith("GamePlay/ShapeClass/Shapes/2/", frame);
            run.Do("wait 0.1");
            Assert.Contains(run.Drawn, d => d.StartsWith("GamePlay/ShapeClass/Shapes/2/") && d != frame);
            run.Do(Left, Left);
            // From shape 2, two Lefts pass shape 1 and wrap to shape 10, whose name frame is j.
            Spoke(run, "shape 10", "ShapeClass", "Text/j");
            run.Do("back");
            Assert.Contains("[scene] ClassChooser", run.Output);
        }

        // Each lesson's side menu: More slides it down and up; Video, Dance, Mouse and the sound
        // button each close it again.
        [Theory]
        [InlineData(660, 155, "ColorClass", "http://www.kidvideos.example/")]
        [InlineData(400, 155, "CountingClass", "http://www.mirotro.example/")]
        [InlineData(140, 355, "FruitClass", "http://www.kidsvideos.example/")]
        [InlineData(400, 355, "ShapeClass", "http://videos.example/")]
        public void SideMenuSlidesAndItsButtonsWork(float x, float y, string scene, string video)
        {
            GameRun run = Lesson(x, y);
            // Reads the draw rect's y of sound-off, the button shown while sound is on. -232 is
            // its resting place when hidden and 125 when slid down, compared to 3 decimal places.
            Func<float> soundY = () => Engine.DrawList.First(d => d.Texture == "GamePlay/Buttons/sound-off").Rect.y;
            Assert.Equal(-232f, soundY(), 3);
            run.Do(More, "wait 2");
            Assert.Equal(125f, soundY(), 3);
            Assert.Contains("GamePlay/Buttons/more", run.Drawn);
            run.Do(More, "wait 3");
            Assert.Equal(-232f, soundY(), 3);

            // Each button check opens the menu, waits 2 s for the slide, taps one item, and then
            // waits 3 s for the menu to close before the next check.
            run.Do(More, "wait 2", "tap 758 210");
            // The link is the lesson's own video address followed by the platform and game-code
            // query.
            Assert.EndsWith("[open url] " + video + "top_videos.php?platform=android&gamecode=com.example.learninggame" + NL, run.Output);

            run.Do("wait 3", More, "wait 2", "tap 758 326");
            Assert.EndsWith("[audio] play meow (" + scene + ")" + NL, run.Output);
            Assert.Contains(run.Drawn, d => d.StartsWith("GamePlay/CatFrames/CAT_MEOW/"));

            // Mouse runs a timed sequence: rat walking at 0.3 s, the cat launching with a jump
            // clip by 1.1 s, then CAT_MR_RAT frames and the rat clip by 2.3 s.
            run.Do("wait 3", More, "wait 2", "tap 758 268", "wait 0.3");
            Assert.Contains(run.Drawn, d => d.StartsWith("GamePlay/CatFrames/RAT_WALK/"));
            run.Do("wait 0.8");
            Assert.Contains(run.Drawn, d => d.StartsWith("GamePlay/CatFrames/CAT_AUNCH/"));
            // [12] accepts either jump 1 or jump 2.
            Assert.Matches("play jump [12] \\(" + scene + "\\)" + NL + "$", run.Output);
            run.Do("wait 1.2");
            Assert.Contains(run.Drawn, d => d.StartsWith("GamePlay/CatFrames/CAT_MR_RAT/"));
            Assert.EndsWith("[audio] play rat (" + scene + ")" + NL, run.Output);

            // The first sound tap turns sound off: the button flips to sound-on and the lesson
            // music stops. The second tap turns it back on.
            run.Do("wait 3", More, "wait 2", "tap 758 152", "wait 0.1");
            Assert.False(GameModel._isSoundEnabled);
            Assert.Contains("GamePlay/Buttons/sound-on", run.Drawn);
            Assert.Contains("[audio] stop lesson music (BgSound)", run.Output);
            run.Do("wait 3", More, "wait 2", "tap 758 152", "wait 0.1");
            Assert.True(GameModel._isSoundEnabled);
            // The lesson music must be the last audio line, with only echoed command lines after
            // it.
            Assert.Matches("play lesson music \\(BgSound\\)" + NL + "(> .*" + NL + ")*$", run.Output);
        }

        // Player's music carries across scenes; AudioPlayer (BgSound) and SoundsArray (put on the
        // lesson object, as no scene holds one) play their clips; nothing plays once sound is off.
        [Fact]
        public void MusicCarriesAcrossScenesAndNothingPlaysWhileSoundIsOff()
        {
            GameRun run = new GameRun().ToMenu();
            GameObject music = Engine.Objects.First(o => o.tag == "AudioPlay");
            run.Do("tap 590 280", "wait 0.5");
            Assert.Contains("[scene] ClassChooser", run.Output);
            Assert.Same(music, Engine.Objects.First(o => o.tag == "AudioPlay"));
            Assert.True(music.GetComponent<AudioSource>().isPlaying);
            // Only one audio line across the menu and the chooser: the carried music object was
            // not restarted.
            Assert.Single(run.Output.Split(NL), l => l.StartsWith("[audio]"));

            run.Do("tap 660 155", "wait 0.5");
            // Entering a lesson stops the carried music just before the scene switch.
            Assert.Contains("[audio] stop music (Music)" + NL + "[scene] ColorClass", run.Output);
            Assert.Contains("[audio] play lesson music (BgSound)", run.Output);

            GameObject lesson = Engine.Objects.First(o => o.name == "ColorClass");
            SoundsArray sounds = lesson.AddComponent<SoundsArray>();
            // Two one-second clips (44100 samples at 44100 Hz) are written into the private
            // _sounds field by reflection, so PlaySound(1) plays "second".
            typeof(SoundsArray).GetField("_sounds", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(sounds, new[] { "first", "second" }.Select(n => AudioClip.Create(n, 44100, 1, 44100, false)).ToArray());
            sounds.PlaySound(1);
            Assert.EndsWith("[audio] play second (ColorClass)" + NL, run.Output);

            // Sound is turned off through the side menu; the 2 s wait lets the menu finish before
            // the mark is taken.
            run.Do(More, "wait 2", "tap 758 152", "wait 2");
            int mark = run.Output.Length;
            sounds.PlaySound(0);
            run.Do(Right, "wait 2", "back", "wait 0.5");
            Assert.Contains("[scene] ClassChooser", run.Since(mark));
            // After the mark, neither PlaySound, the next colour nor the chooser's music printed a
            // play line.
            Assert.DoesNotContain("[audio] play", run.Since(mark));
        }
    }
}
