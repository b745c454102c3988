// The stand-in for the game's Unity scene files: what each scene holds, worked out from the code's
// tags, GetComponent calls and [SerializeField] fields. Clips and textures that are scene assets
// (not Resources) are blank placeholders with a name and a size or length.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityHost
{
    public static class SceneTable
    {
        /// <summary>
        /// Returns true after creating the objects of a known scene; for any other name it creates
        /// nothing and returns false.
        /// </summary>
        public static bool Build(string scene)
        {
            switch (scene)
            {
                case "Splash":
                    new GameObject("Splash").AddComponent<Splash>();
                    // This object has the tag "AudioPlay" and a Player script, while the menu's
                    // click object has "AudioPlayer" and an AudioPlayer; a lookup by tag has to
                    // match each string exactly.
                    GameObject music = new GameObject("Music") { tag = "AudioPlay" };
                    music.AddComponent<AudioSource>();
                    Set(music.AddComponent<Player>(), "_Sound", Clip("music", 20f));
                    return true;
                case "Menu":
                    GameObject menu = new GameObject("Menu");
                    menu.AddComponent<Menu>();
                    menu.AddComponent<BannerAddImp>();
                    GameObject click = new GameObject("MenuSound") { tag = "AudioPlayer" };
                    click.AddComponent<AudioSource>();
                    Set(click.AddComponent<AudioPlayer>(), "_Sound", Clip("click", 0.5f));
                    Backdrop(scene);
                    return true;
                case "ClassChooser":
                    GameObject chooser = new GameObject("ClassChooser");
                    chooser.AddComponent<ClassChooser>();
                    chooser.AddComponent<LoadingScreen>();
                    Backdrop(scene);
                    return true;
                case "ColorClass":
                    // Item clips are named by prefix plus label, so these run from "color 1" to
                    // "color 12", each 1.5 seconds long.
                    Lesson<ColorGamePlay>(scene, Items("color ", 12, i => (i + 1).ToString()));
                    return true;
                case "CountingClass":
                    Lesson<CountingGamePlay>(scene, Items("number ", 10, i => (i + 1).ToString()));
                    return true;
                case "FruitClass":
                    // Labels are letters counted from 'a' by index, so the 13 clips run from
                    // "fruit a" to "fruit m".
                    Lesson<FruitGamePlay>(scene, Items("fruit ", 13, i => ((char)('a' + i)).ToString()));
                    return true;
                case "ShapeClass":
                    Lesson<ShapeGamePlay>(scene, Items("shape ", 10, i => (i + 1).ToString()));
                    return true;
            }
            return false;
        }

        // The lesson object (its AudioSource, the lesson script, AddFullFrame), the BgSound and
        // AddGif objects, the background and the camera.
        static void Lesson<T>(string scene, AudioClip[] items) where T : MonoBehaviour, new()
        {
            // The AudioSource is added before the lesson script, so it is already there if the
            // script looks it up as soon as it is added.
            GameObject lesson = new GameObject(scene);
            lesson.AddComponent<AudioSource>();
            T script = lesson.AddComponent<T>();
            // Fields are set by name, so a lesson script that lacks one of these, such as
            // _Meow_Sound, simply leaves it unset.
            Set(script, "_Welcome_Sound", Clip("welcome", 3f));
            Set(script, "_Starter_Sound", Clip("starter", 2f));
            Set(script, "_Alphabets_Sound", items);
            Set(script, "_Aunch_Sound", new[] { Clip("jump 1", 1f), Clip("jump 2", 1f) });
            Set(script, "_MrRat_Sound", Clip("rat", 2f));
            Set(script, "_Meow_Sound", Clip("meow", 1.5f));
            // The default ad texture has a name, so draw lists show "default ad" rather than its
            // 600x250 size.
            Set(lesson.AddComponent<AddFullFrame>(), "_TextureDefaultAdd", new Texture2D(600, 250) { name = "default ad" });

            GameObject bgSound = new GameObject("BgSound") { tag = "BgSound" };
            bgSound.AddComponent<AudioSource>();
            Set(bgSound.AddComponent<AudioPlayer>(), "_Sound", Clip("lesson music", 20f));

            GameObject gif = new GameObject("AddGif") { tag = "AddGif" };
            gif.AddComponent<zneGifAnimation>();
            gif.AddComponent<Renderer>().materials = new[] { new Material() };
            Backdrop(scene);
        }

        // A background sprite stretched by ScaleGameObject, and the main camera.
        static void Backdrop(string scene)
        {
            GameObject background = new GameObject("Background");
            Texture2D art = new Texture2D(1024, 600) { name = scene + " background" };
            // At 100 pixels per unit, the 1024x600 sprite spans 10.24 by 6 world units; an
            // orthographic size of 2.4 shows 4.8 units of height.
            background.AddComponent<SpriteRenderer>().sprite = Sprite.Create(art, new Rect(0, 0, art.width, art.height), new Vector2(0.5f, 0.5f), 100f);
            background.AddComponent<ScaleGameObject>();
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>().orthographicSize = 2.4f;
        }

        static AudioClip[] Items(string prefix, int count, Func<int, string> name)
        {
            // The label function gets each index from 0 to count - 1.
            return Enumerable.Range(0, count).Select(i => Clip(prefix + name(i), 1.5f)).ToArray();
        }

        static AudioClip Clip(string name, float seconds)
        {
            // Clips are mono at 44100 Hz and the sample count is truncated, so 1.5 s gives 66150
            // samples and a length of exactly 1.5 again.
            return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        }

        // Serialized fields, private or not, set as Unity's loader does.
        static void Set(object target, string field, object value)
        {
            // Finds public and non-public instance fields of the runtime type, but not private
            // fields declared in a base class.
            FieldInfo f = target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // An unknown field name is skipped without error, so a renamed field silently keeps
            // its default.
            if (f != null)
            {
                f.SetValue(target, value);
            }
        }
    }
}
