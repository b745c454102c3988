// The start: the host's part of the engine. It sets the screen size, builds scenes from the scene
// table, loads "Splash" first and runs frames for typed commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.StandIn;

namespace UnityHost
{
    public class Host
    {
        public Host(int width, int height)
        {
            Screen.SetResolution(width, height, true);
            Engine.Reset();
            Engine.SceneBuilder = SceneTable.Build;
            Engine.LoadLevel("Splash");
        }

        public void Frames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                Engine.Frame();
            }
        }

        public void Wait(float seconds)
        {
            Frames((int)Math.Ceiling(seconds / Engine.TimeStep - 0.001));
        }

        // Screen pixels, origin top left: the touch begins in one frame and ends in the next.
        public void Tap(float x, float y)
        {
            Engine.AddTouch(x, Screen.height - y, TouchPhase.Began);
            Engine.Frame();
            Engine.AddTouch(x, Screen.height - y, TouchPhase.Ended);
            Engine.Frame();
        }

        public void Back()
        {
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame();
        }

        // Runs one typed command; false at an unknown one.
        public bool Execute(string line)
        {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return true;
            }
            Engine.Print("> " + line.Trim());
            switch (words[0])
            {
                case "tap":
                    Tap(Number(words, 1), Number(words, 2));
                    return true;
                case "back":
                    Back();
                    return true;
                case "wait":
                    Wait(Number(words, 1));
                    return true;
                case "screen":
                    foreach (DrawCall call in Engine.DrawList)
                    {
                        Engine.Print("  " + call);
                    }
                    return true;
                case "pause":
                    Engine.Pause(true);
                    return true;
                case "resume":
                    Engine.Pause(false);
                    return true;
            }
            Engine.Print("unknown command: tap X Y, back, wait SECONDS, screen, pause, resume");
            return false;
        }

        static float Number(string[] words, int index)
        {
            return words.Length > index && float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0f;
        }
    }
}
