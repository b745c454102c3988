// Stand-in of the Unity engine: the Android bridge, answered by a small stand-in device whose
// package name, app label and installed packages are settings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    public class AndroidJavaObject
    {
        internal readonly object target;
        internal readonly Type type;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = Device.ClassOf(className);
            // A class with no matching constructor throws a .NET exception here rather than
            // Unity's AndroidJavaException.
            target = Activator.CreateInstance(type, args.Select(Unwrap).ToArray());
        }

        internal AndroidJavaObject(Type type, object target)
        {
            this.type = type;
            this.target = target;
        }

        static object Unwrap(object arg)
        {
            AndroidJavaObject o = arg as AndroidJavaObject;
            return o == null ? arg : o.target;
        }

        internal static T Wrap<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)(value == null ? null : new AndroidJavaObject(value.GetType(), value));
            }
            return (T)value;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            // Takes the first public method with a matching name and argument count, without
            // checking argument types as Unity's signature lookup does.
            MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method == null)
            {
                throw new AndroidJavaException("java.lang.NoSuchMethodError: " + methodName);
            }
            try
            {
                return Wrap<T>(method.Invoke(target, args.Select(Unwrap).ToArray()));
            }
            catch (TargetInvocationException e)
            {
                throw new AndroidJavaException(e.InnerException.Message);
            }
        }

        public void Call(string methodName, params object[] args)
        {
            Call<object>(methodName, args);
        }

        public T Get<T>(string fieldName)
        {
            // A missing field fails here with a NullReferenceException, where Unity throws
            // AndroidJavaException.
            return Wrap<T>(type.GetField(fieldName).GetValue(target));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(Device.ClassOf(className), null)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            FieldInfo field = type.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
            if (field == null)
            {
                throw new AndroidJavaException("java.lang.NoSuchFieldError: " + fieldName);
            }
            return Wrap<T>(field.GetValue(null));
        }
    }
}

namespace UnityEngine.StandIn
{
    // The stand-in device: the Java classes the game names, as small C# classes.
    public static class Device
    {
        public static string PackageName = Environment.GetEnvironmentVariable("ANDROID_PACKAGE_NAME") ?? "com.example.learninggame";
        public static string AppLabel = Environment.GetEnvironmentVariable("ANDROID_APP_LABEL") ?? "Learning Game";
        // Besides the game's own package.
        public static List<string> InstalledPackages = (Environment.GetEnvironmentVariable("ANDROID_INSTALLED_PACKAGES") ?? "")
            .Split(',', StringSplitOptions.RemoveEmptyEntries).ToList();

        internal static Type ClassOf(string className)
        {
            switch (className)
            {
                case "com.unity3d.player.UnityPlayer": return typeof(UnityPlayer);
                case "android.content.pm.PackageManager": return typeof(PackageManager);
                case "android.content.Intent": return typeof(Intent);
            }
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public sealed class UnityPlayer
        {
            public static Activity currentActivity = new Activity();
        }

        public sealed class Activity
        {
            public string getPackageName()
            {
                return PackageName;
            }

            public PackageManager getPackageManager()
            {
                return new PackageManager();
            }

            public void startActivity(Intent intent)
            {
                // Only prints the intent; unlike Android, nothing is launched.
                Engine.Print("[android] startActivity " + intent.action + " type " + intent.type
                    + string.Concat(intent.extras.Select(e => "; " + e.Key + "=" + e.Value)));
            }
        }

        public sealed class PackageManager
        {
            public static int GET_ACTIVITIES = 1;
            public static int GET_META_DATA = 128;

            public PackageInfo getPackageInfo(string packageName, int flags)
            {
                if (packageName != PackageName && !InstalledPackages.Contains(packageName))
                {
                    throw new Exception("android.content.pm.PackageManager$NameNotFoundException: " + packageName);
                }
                return new PackageInfo { applicationInfo = new ApplicationInfo { packageName = packageName } };
            }

            public CharSequence getApplicationLabel(ApplicationInfo info)
            {
                // Any other installed package is labelled with its package name, not with its own
                // app label as on Android.
                return new CharSequence(info.packageName == PackageName ? AppLabel : info.packageName);
            }
        }

        public sealed class PackageInfo
        {
            public ApplicationInfo applicationInfo;
        }

        public sealed class ApplicationInfo
        {
            public string packageName;
        }

        public sealed class CharSequence
        {
            readonly string text;

            public CharSequence(string text)
            {
                this.text = text;
            }

            public string toString()
            {
                return text;
            }
        }

        public sealed class Intent
        {
            public static string ACTION_SEND = "android.intent.action.SEND";
            public static string EXTRA_TITLE = "android.intent.extra.TITLE";
            public static string EXTRA_SUBJECT = "android.intent.extra.SUBJECT";
            public static string EXTRA_TEXT = "android.intent.extra.TEXT";
            internal string action;
            internal string type;
            internal readonly List<KeyValuePair<string, string>> extras = new List<KeyValuePair<string, string>>();

            public Intent setAction(string action)
            {
                this.action = action;
                return this;
            }

            public Intent setType(string type)
            {
                this.type = type;
                return this;
            }

            public Intent putExtra(string name, string value)
            {
                extras.Add(new KeyValuePair<string, string>(name, value));
                return this;
            }
        }
    }
}
