// Stand-in of the Unity engine: objects, components and behaviours with their coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Object, == is not overloaded here, so an object that has been destroyed is
    /// still not equal to null.
    /// </summary>
    public class Object
    {
        public string name { get; set; } = string.Empty;

        // Kept across Application.LoadLevel.
        public static void DontDestroyOnLoad(Object target)
        {
            // A component passed here keeps nothing, unlike Unity, where passing a component keeps
            // its GameObject across loads.
            GameObject go = target as GameObject;
            if (go != null)
            {
                go.keepOnLoad = true;
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
        }

        public string tag { get; set; } = "Untagged";

        public Transform transform
        {
            get { return GetComponent<Transform>() ?? AddComponent<Transform>(); }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Awake is sent by the scene load once the scene is built, after its fields are set.
        public T AddComponent<T>() where T : Component, new()
        {
            // A component added after a scene load never gets Awake, unlike Unity, which sends
            // Awake during AddComponent on an active object.
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => !o.destroyed && o.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public AudioSource audio
        {
            get { return gameObject.GetComponent<AudioSource>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
    }

    public class Behaviour : Component
    {
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal string methodName;
        internal object waitFor;
        internal int yieldFrame;
        internal float resumeAt;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs the routine at once up to its first yield.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartRoutine(this, routine, null);
        }

        // Finds the method by name on this behaviour; when there is none, nothing runs and an
        // error is printed, as in Unity.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            System.Reflection.MethodInfo method = Engine.FindMethod(GetType(), methodName);
            if (method == null || !typeof(IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Engine.Print("[error] Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartRoutine(this, (IEnumerator)method.Invoke(this, new[] { value }), methodName);
        }

        // Stops every routine of this behaviour started under that name.
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.routines.Where(r => r.owner == this && r.methodName == methodName))
            {
                c.done = true;
            }
        }
    }

    public sealed class AudioSource : Behaviour
    {
        bool playing;
        float endTime;

        public AudioClip clip { get; set; }

        // Plays for the clip's length of Time.time.
        public bool isPlaying
        {
            get { return playing && Time.time < endTime; }
        }

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            playing = true;
            endTime = Time.time + clip.length;
            Engine.Print("[audio] play " + clip.name + " (" + gameObject.name + ")");
        }

        public void Stop()
        {
            if (isPlaying)
            {
                Engine.Print("[audio] stop " + clip.name + " (" + gameObject.name + ")");
            }
            playing = false;
        }
    }

    public class Renderer : Component
    {
        public Material[] materials { get; set; } = new Material[0];
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        // The first camera on an object tagged MainCamera.
        public static Camera main
        {
            get
            {
                return Engine.objects.Where(o => !o.destroyed && o.tag == "MainCamera")
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }
    }

    public sealed class Material : Object
    {
        public Texture mainTexture { get; set; }
    }
}
