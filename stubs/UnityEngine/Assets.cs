// Stand-in of the Unity engine: textures, sprites, clips, Resources (PNG files) and GUI drawing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StbImageSharp;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public enum TextureFormat
    {
        DXT1 = 10
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// The format and mipmap flag are ignored; only the size is kept.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        // Nothing is rendered, so pixels are not kept.
        public void SetPixel(int x, int y, Color color)
        {
        }

        public void Apply()
        {
        }

        // Size of a PNG or JPEG image; null for any other data.
        internal static ImageInfo? ReadInfo(byte[] data)
        {
            bool png = data.Length > 8 && data[0] == 0x89 && data[1] == (byte)'P' && data[2] == (byte)'N' && data[3] == (byte)'G';
            bool jpeg = data.Length > 2 && data[0] == 0xFF && data[1] == 0xD8;
            if (!png && !jpeg)
            {
                return null;
            }
            using (MemoryStream stream = new MemoryStream(data))
            {
                return ImageInfo.FromStream(stream);
            }
        }
    }

    public sealed class Sprite : Object
    {
        public Bounds bounds { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Bounds b = new Bounds();
            b.size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
            // The pivot is ignored and the bounds stay centred on the origin, whereas Unity shifts
            // them by the pivot.
            return new Sprite { name = texture.name, bounds = b };
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        // A blank clip: only its name and length are kept.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            // Channels and the stream flag are ignored, and no sample data is held, unlike a Unity
            // clip.
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Texture2D> loaded = new Dictionary<string, Texture2D>();

        // The folder that stands for the game's Resources folders.
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path)
        {
            return Load(path, typeof(Texture2D));
        }

        // Only PNG textures are held; a missing path gives null, as in Unity.
        public static Object Load(string path, Type type)
        {
            if (!type.IsAssignableFrom(typeof(Texture2D)))
            {
                return null;
            }
            if (!loaded.TryGetValue(path, out Texture2D texture))
            {
                string file = Path.Combine(Root, path + ".png");
                if (!File.Exists(file))
                {
                    return null;
                }
                ImageInfo info = Texture2D.ReadInfo(File.ReadAllBytes(file)).Value;
                texture = new Texture2D(info.Width, info.Height) { name = path };
                loaded[path] = texture;
            }
            return texture;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        // Every texture directly in the folder, by file name.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string folder = Path.Combine(Root, path);
            if (!Directory.Exists(folder))
            {
                return new T[0];
            }
            return Directory.GetFiles(folder, "*.png").OrderBy(f => Path.GetFileName(f), StringComparer.Ordinal)
                .Select(f => Load<T>(path + "/" + Path.GetFileNameWithoutExtension(f))).Where(t => t != null).ToArray();
        }

        /// <summary>
        /// Does nothing, unlike Unity, which frees unreferenced assets; textures stay in the cache
        /// for good.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }

        // Nothing is drawn: the call is recorded in the frame's draw list.
        public static void DrawTexture(Rect position, Texture image)
        {
            if (image == null)
            {
                Engine.Print("[warning] null texture passed to GUI.DrawTexture");
                return;
            }
            string name = image.name.Length > 0 ? image.name : "(" + image.width + "x" + image.height + ")";
            Engine.drawing.Add(new DrawCall(name, position, color.a));
        }
    }
}
