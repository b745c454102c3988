/*
 * Checks GuiButton's touch handling and Scale's mapping from design units to screen units by
 * feeding touches straight into the engine.
 */
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Tests
{
    public class GuiButtonTests
    {
        /// <summary>
        /// Builds a button with id 7 at design point 100,100. It sends a Began touch, then an Ended
        /// touch one frame later, calling HandleInput after each frame, and returns the fired id,
        /// or 0 if the event never fired.
        /// </summary>
        static int Press(float downX, float downY, float upX, float upY, bool fromTexture = false)
        {
            new GameRun();
            GuiButton button = fromTexture
                ? new GuiButton(Resources.Load<Texture2D>("GamePlay/Buttons/left"), 100f, 100f, 70f, 70f, 7)
                : new GuiButton("GamePlay/Buttons/left", 100f, 100f, 7, false);
            int fired = 0;
            button.ButtonPressedEvent += id => fired = id;
            // Subtracting from Screen.height lets callers give y from the top of the screen.
            Engine.AddTouch(downX, Screen.height - downY, TouchPhase.Began);
            Engine.Frame();
            button.HandleInput();
            Engine.AddTouch(upX, Screen.height - upY, TouchPhase.Ended);
            Engine.Frame();
            button.HandleInput();
            return fired;
        }

        [Fact]
        public void PressThatBeginsAndEndsInsideFiresItsId()
        {
            Assert.Equal(7, Press(130, 130, 140, 140));
            Assert.Equal(7, Press(130, 130, 140, 140, true));
        }

        [Fact]
        public void PressThatEndsOutsideOrBeginsOutsideDoesNotFire()
        {
            Assert.Equal(0, Press(130, 130, 300, 300));
            Assert.Equal(0, Press(300, 300, 130, 130));
        }

        [Fact]
        public void ScaleMapsDesignUnitsToAnotherScreen()
        {
            new GameRun(1280, 720);
            // 1280/800 and 720/480 both give 1.6, so 400 becomes 640 and 240 becomes 360. 70
            // becomes 112 in the same way.
            Assert.Equal(640f, Scale.SetX(400));
            Assert.Equal(360f, Scale.SetY(240));
            // A square texture keeps its height on the horizontal scale.
            Assert.Equal(new Vector2(112f, 112f), Scale.SetHeightAndWidth(70, 70));
        }
    }
}
