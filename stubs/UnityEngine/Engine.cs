// Stand-in of the Unity engine: the host's side of it, scene loading and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine.StandIn
{
    public struct DrawCall
    {
        public readonly string Texture;
        public readonly Rect Rect;
        public readonly float Alpha;

        public DrawCall(string texture, Rect rect, float alpha)
        {
            Texture = texture;
            Rect = rect;
            Alpha = alpha;
        }

        public override string ToString()
        {
            return Texture + " " + Rect + (Alpha < 1f ? " alpha " + Alpha : "");
        }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static List<DrawCall> drawing = new List<DrawCall>();
        internal static string pendingLevel;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Touch> nextTouches = new List<Touch>();
        static readonly HashSet<KeyCode> nextKeys = new HashSet<KeyCode>();
        static int frame;

        // Seconds of Time.time per frame.
        public static float TimeStep = 0.02f;

        // Where everything the game does is printed.
        public static TextWriter Output = Console.Out;

        // Builds the named scene's objects; false when the scene holds none of this code's scripts.
        public static Func<string, bool> SceneBuilder;

        // What the last frame's OnGUI calls drew.
        public static IReadOnlyList<DrawCall> DrawList { get; private set; } = new List<DrawCall>();

        public static void Print(string line)
        {
            Output.WriteLine(line);
        }

        // Objects of the current scene and those kept across loads.
        public static IEnumerable<GameObject> Objects
        {
            get { return objects.Where(o => !o.destroyed); }
        }

        // Drops every object and routine and sets Time.time back to 0.
        public static void Reset()
        {
            objects.Clear();
            routines.Clear();
            pendingLevel = null;
            DrawList = new List<DrawCall>();
            Time.time = 0f;
            frame = 0;
        }

        public static void LoadLevel(string name)
        {
            pendingLevel = null;
            foreach (GameObject go in objects.Where(o => !o.keepOnLoad))
            {
                // Objects dropped by a load get no OnDisable or OnDestroy here, unlike Unity,
                // which sends both to their behaviours.
                go.destroyed = true;
            }
            objects.RemoveAll(o => o.destroyed);
            routines.RemoveAll(r => r.owner.gameObject.destroyed);
            int first = objects.Count;
            Print("[scene] " + name);
            if (SceneBuilder == null || !SceneBuilder(name))
            {
                Print("[scene] " + name + " holds no scripts of this code: empty scene");
            }
            foreach (MonoBehaviour b in Behaviours(objects.Skip(first).ToList()))
            {
                Send(b, "Awake");
            }
        }

        // Input for the next frame: a touch at screen pixels, origin bottom left.
        public static void AddTouch(float x, float y, TouchPhase phase)
        {
            nextTouches.Add(new Touch { position = new Vector2(x, y), phase = phase });
        }

        public static void PressKey(KeyCode key)
        {
            nextKeys.Add(key);
        }

        // Sends OnApplicationPause to every behaviour.
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in Behaviours(objects))
            {
                Send(b, "OnApplicationPause", paused);
            }
        }

        public static void Frame()
        {
            frame++;
            Input.touches = new List<Touch>(nextTouches);
            Input.keysDown = new HashSet<KeyCode>(nextKeys);
            nextTouches.Clear();
            nextKeys.Clear();

            List<MonoBehaviour> live = Behaviours(objects).ToList();
            foreach (MonoBehaviour b in live.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in live)
            {
                // FixedUpdate is sent exactly once per frame, before Update, unlike Unity, which
                // runs it zero or more times per frame on its own fixed timestep.
                Send(b, "FixedUpdate");
            }
            foreach (MonoBehaviour b in live)
            {
                Send(b, "Update");
            }
            Resume(false);
            drawing = new List<DrawCall>();
            foreach (MonoBehaviour b in live)
            {
                Send(b, "OnGUI");
            }
            DrawList = drawing;
            Resume(true);
            if (pendingLevel != null)
            {
                LoadLevel(pendingLevel);
            }
            Time.time += TimeStep;
        }

        static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> from)
        {
            return from.Where(o => !o.destroyed).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        // Messages are found by name, whatever their visibility.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                }
                methods[(type, name)] = found;
            }
            return found;
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            if (b.gameObject.destroyed)
            {
                return;
            }
            MethodInfo method = FindMethod(b.GetType(), message);
            if (method == null)
            {
                return;
            }
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Print("[exception] " + b.GetType().Name + "." + message + ": " + e.InnerException);
            }
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            Coroutine c = new Coroutine { routine = routine, owner = owner, methodName = name };
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            try
            {
                if (!c.done && c.routine.MoveNext())
                {
                    c.waitFor = c.routine.Current;
                    c.yieldFrame = frame;
                    WaitForSeconds seconds = c.waitFor as WaitForSeconds;
                    c.resumeAt = seconds == null ? 0f : Time.time + seconds.seconds;
                    return;
                }
            }
            catch (Exception e)
            {
                Print("[exception] coroutine of " + c.owner.GetType().Name + ": " + e);
            }
            c.done = true;
        }

        // Normal pass: yield null next frame, WaitForSeconds once its time has passed, a WWW once
        // it is done (its download is awaited here).
        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToList())
            {
                if (c.done || c.owner.gameObject.destroyed || (c.waitFor is WaitForEndOfFrame) != endOfFrame)
                {
                    continue;
                }
                if (!endOfFrame)
                {
                    if (c.yieldFrame >= frame || Time.time < c.resumeAt)
                    {
                        continue;
                    }
                    (c.waitFor as WWW)?.WaitDone();
                }
                Step(c);
            }
            routines.RemoveAll(r => r.done);
        }
    }
}
