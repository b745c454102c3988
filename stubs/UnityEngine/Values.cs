// Stand-in of the Unity engine: plain value types and small static services the game calls.
using System;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 center
        {
            get { return new Vector2(x + width / 2f, y + height / 2f); }
        }

        // As in Unity: min edges inside, max edges outside; a negative size contains nothing.
        public bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }

        public override string ToString()
        {
            return string.Format("({0:0.#}, {1:0.#}, {2:0.#}, {3:0.#})", x, y, width, height);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black
        {
            get { return new Color(0f, 0f, 0f, 1f); }
        }

        public static Color white
        {
            get { return new Color(1f, 1f, 1f, 1f); }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // Max is exclusive for ints, as in Unity.
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            StandIn.Engine.Print("[log] " + message);
        }
    }

    public static class Time
    {
        // Advances by Engine.TimeStep at the end of each frame, so runs are repeatable.
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 800;
        public static int height { get; private set; } = 480;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class SystemInfo
    {
        public static string deviceModel
        {
            get { return "Stand-in device"; }
        }

        public static string operatingSystem
        {
            get { return "Android OS (stand-in)"; }
        }

        public static string deviceUniqueIdentifier
        {
            get { return "stand-in-device-0001"; }
        }
    }

    public static class Application
    {
        // This is a player, never the editor.
        public static bool isEditor
        {
            get { return false; }
        }

        // Takes effect at the end of the frame, as in Unity.
        public static void LoadLevel(string name)
        {
            StandIn.Engine.pendingLevel = name;
        }

        // Nothing is opened: the URL is printed.
        public static void OpenURL(string url)
        {
            StandIn.Engine.Print("[open url] " + url);
        }
    }
}
